/*
 * Updates the statistics held in GameModel.Instance._GameState._Statistics after a game ends.
 * SaveLevelStatictics keeps the best time, the fewest moves and the win count in a list keyed by
 * board X and symbols to win. The two Save...DifficultyStatistics methods find or create a
 * WinRecordCollection for a difficulty. ProcessRecord then finds or creates the WinRecord for that
 * exact board and symbol count, and LogResult bumps one of its counters. GetDifficulty and
 * GetPlayerDifficultyScore read the singleplayer records back to adjust the AI. Every method
 * changes the shared state in place.
 */
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game;
using System;
using System.Linq;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.model
{
    public static class StatisticsHelper
    {
        public static void SaveLevelStatictics(Vector2 board, int symbolsToWin, int playerSymbol, DateTime startTime)
        {
            // The span is measured against DateTime.UtcNow, so startTime must also be UTC; a local
            // time would skew the span by the time-zone offset.
            TimeSpan span = DateTime.UtcNow - startTime;
            int movesCount = InGameCore.Instace.GetMovesCount(playerSymbol);
            WinStatistics winStatistics;

            // Only board.X() is compared here, so two boards with the same X share one entry.
            if (GameModel.Instance._GameState._Statistics._WinStatistics.Any(x => x._BoardDimension == board.X() &&
                                                                                 x._SymbolsToWin == symbolsToWin))
            {
                winStatistics = (from x in GameModel.Instance._GameState._Statistics._WinStatistics
                                 where x._BoardDimension == board.X()
                                 where x._SymbolsToWin == symbolsToWin
                                 select x).First<WinStatistics>();
            }
            else
            {
                // A new entry is seeded with 1000 days and int.MaxValue, so the first win always
                // replaces both values below.
                winStatistics = new WinStatistics
                {
                    _BoardDimension = board.X(),
                    _SymbolsToWin = symbolsToWin,
                    _BestTime = TimeSpan.FromDays(1000),
                    _LowestTurnsToVictory = int.MaxValue
                };
                GameModel.Instance._GameState._Statistics._WinStatistics.Add(winStatistics);
            }
            // The comparisons are strict, so an equal time or move count keeps the stored value.
            if (winStatistics._BestTime > span)
            {
                winStatistics._BestTime = span;
            }
            if (winStatistics._LowestTurnsToVictory > movesCount)
            {
                winStatistics._LowestTurnsToVictory = movesCount;
            }
            // The win count goes up on every call, whether or not a record improved.
            winStatistics._Wins++;
        }

        public static Assets.Main.TicTacToeGlow.src.game.ai.Difficulty GetDifficulty(Assets.Main.TicTacToeGlow.src.game.ai.Difficulty diff)
        {
            if (GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord.ContainsKey(diff))
            {
                var difficulty = GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord[diff];
                // Example: a difficulty with underlying value 3 and a shift of -2 gives 1. A value
                // of 6 with a shift of +2 gives 8, which is clamped to 7, and a negative sum is
                // clamped to 0. _DifficultyShift is drawn at random on each read, so repeated
                // calls can return different results.
                var shifted = (int)diff + difficulty._DifficultyShift;
                return (Assets.Main.TicTacToeGlow.src.game.ai.Difficulty)(shifted >= 0 ? shifted <= 7 ? shifted : 7 : 0);
            }

            // With no record for diff, the requested difficulty is returned unchanged.
            return diff;
        }

        public static int GetPlayerDifficultyScore(Assets.Main.TicTacToeGlow.src.game.ai.Difficulty diff)
        {
            // The score is 2·wins − 4·losses − 2·draws over every board in the record; it is 0
            // when the difficulty has no record.
            if (GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord.ContainsKey(diff))
            {
                var difficulty = GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord[diff];
                return difficulty._PlayerScore;
            }

            return 0;
        }

        public static void SaveMultiplayerDifficultyStatistics(
            Assets.Main.TicTacToeGlow.src.game.ai.Difficulty difficulty,
            Vector2 board, int symbolsToWin,
            Assets.Main.Common.src.GameModels.Enums.GameResult result)
        {
            WinRecordCollection record = null;
            if (GameModel.Instance._GameState._Statistics._MultiplayerDifficultyRecord.ContainsKey(difficulty))
            {
                record = GameModel.Instance._GameState._Statistics._MultiplayerDifficultyRecord[difficulty];
            }
            else
            {
                // The new collection is added to the dictionary before processing, so the counter
                // lands in the stored record.
                record = new WinRecordCollection();
                GameModel.Instance._GameState._Statistics._MultiplayerDifficultyRecord.Add(difficulty, record);
            }

            if (record != null)
            {
                ProcessRecord(board, symbolsToWin, result, record);
            }
        }

        /// <summary>
        /// This works like the multiplayer version but writes to the singleplayer dictionary, which
        /// is the one GetDifficulty and GetPlayerDifficultyScore read.
        /// </summary>
        public static void SaveSingleplayerDifficultyStatistics(
            Assets.Main.TicTacToeGlow.src.game.ai.Difficulty difficulty,
            Vector2 board, int symbolsToWin,
            Assets.Main.Common.src.GameModels.Enums.GameResult result)
        {
            WinRecordCollection record = null;
            if (GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord.ContainsKey(difficulty))
            {
                record = GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord[difficulty];
            }
            else
            {
                record = new WinRecordCollection();
                GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord.Add(difficulty, record);
            }

            if (record != null)
            {
                ProcessRecord(board, symbolsToWin, result, record);
            }
        }

        private static void ProcessRecord(Vector2 board, int symbolsToWin,
            Assets.Main.Common.src.GameModels.Enums.GameResult result, WinRecordCollection record)
        {
            WinRecord r = null;
            // The whole board Vector2 is matched here, unlike SaveLevelStatictics, which compares
            // only X.
            if (record.Any(x => x._Board == board && x._SymblsToWin == symbolsToWin))
            {
                r = record.First(x => x._Board == board && x._SymblsToWin == symbolsToWin);
            }
            else
            {
                r = new WinRecord()
                {
                    _Board = board,
                    _SymblsToWin = symbolsToWin,
                };
                record.Add(r);
            }

            if (r != null)
                LogResult(r, result);
        }

        private static void LogResult(WinRecord rec, Assets.Main.Common.src.GameModels.Enums.GameResult res)
        {
            // Any other GameResult value leaves all three counters unchanged.
            switch (res)
            {
                case Assets.Main.Common.src.GameModels.Enums.GameResult.Win:
                    {
                        rec._Win++;
                        break;
                    }
                case Assets.Main.Common.src.GameModels.Enums.GameResult.Lose:
                    {
                        rec._Lose++;
                        break;
                    }
                case Assets.Main.Common.src.GameModels.Enums.GameResult.Draw:
                    {
                        rec._Draw++;
                        break;
                    }
            }
        }
    }
}
