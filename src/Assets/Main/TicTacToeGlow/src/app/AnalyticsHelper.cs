/*
 * Sends analytics events to Firebase and turns raw numbers into coarse band labels so that events
 * group into a small set of values. Every public logger ends in LogEvent, which drops the event
 * while MainContext reports analytics as not ready. Score and count loggers pick a "chiev:" band
 * before sending. Unique events are recorded in the saved game state so that each label is sent
 * once per install. The multiplayer statistics method sends the stored win, lose and draw records
 * and then clears them.
 */
using UnityEngine;
using Assets.Main.TicTacToeGlow.src.app.model;
using System.Collections.Generic;
using Nordedor.Framework.Utils.Extensions;


namespace Assets.Main.TicTacToeGlow.src.app
{
    public static class AnalyticsHelper
    {
        /// <summary>
        /// Files the score under its band as the event type and leaves the value empty.
        /// </summary>
        public static void LogScore(string caption, int score)
        {
            string scoreId = GetScoreChiev(score);
            LogEvent(caption, scoreId, string.Empty);
        }

        /// <summary>
        /// Keeps subCaption as the event type and sends the score band as the value.
        /// </summary>
        public static void LogScore(string caption, string subCaption, int score)
        {
            string scoreId = GetScoreChiev(score);
            LogEvent(caption, subCaption, scoreId);
        }

        /// <summary>
        /// Events sent before MainContext.Instance.AnalyticsReady turns true are dropped, not
        /// queued. Omitted arguments are sent as the literal text "empty".
        /// </summary>
        public static void LogEvent(string name, string type = "empty", string value = "empty")
        {

            if (!MainContext.Instance.AnalyticsReady) return;
            Firebase.Analytics.FirebaseAnalytics.LogEvent(name, type, value);
        }

        /// <summary>
        /// The "99_" prefix groups these events apart from the "97_BS_" events sent further down.
        /// </summary>
        public static void LogTTTEvent(string eventLabel, string caption = "", string subCaption = "")
        {
            LogEvent("99_" + eventLabel, caption, subCaption);
        }

        /// <summary>
        /// The name of the sent event includes the player's user group, so one label is reported
        /// under that group's name. The label is then added to the persisted _UniqueEvents list and
        /// saved, so it is sent at most once.
        /// </summary>
        public static void LogUniqueEvent(string eventLabel)
        {
            if (!GameModel.Instance._GameState._UniqueEvents.Contains(eventLabel))
            {
                LogEvent("UniqueEvents_" + GameModel.Instance._GameState.UserGrop, eventLabel, string.Empty);
                GameModel.Instance._GameState._UniqueEvents.Add(eventLabel);
                GameModel.Instance.Save();
            }
        }

        public static void LogException(System.Exception ex)
        {
        }
        public static void LogException(string description, bool isFatal)
        {
        }

        /// <summary>
        /// Works like the one-argument form, but the caller chooses the event name. Uniqueness is
        /// still keyed only on eventLabel, so the same eventLabel under a different label is not
        /// sent again.
        /// </summary>
        public static void LogUniqueEvent(string label, string eventLabel)
        {
            if (!GameModel.Instance._GameState._UniqueEvents.Contains(eventLabel))
            {
                LogEvent(label, eventLabel, string.Empty);
                GameModel.Instance._GameState._UniqueEvents.Add(eventLabel);
                GameModel.Instance.Save();
            }
        }

        /// <summary>
        /// Tests fixed bands in ascending order and takes the first that matches. For example, 420
        /// fails the tests up to 251-400 and then matches 401-600, giving "chiev:401-600". Anything
        /// above the last band falls through to "6000+".
        /// </summary>
        private static string GetScoreChiev(int score)
        {

            string chievST = "chiev:";
            if (MathHelper.IsRange(score, 0, 50))
            {
                chievST += "0-50";
            }
            else if (MathHelper.IsRange(score, 51, 100))
            {
                chievST += "51-100";
            }
            else if (MathHelper.IsRange(score, 101, 150))
            {
                chievST += "101-150";
            }
            else if (MathHelper.IsRange(score, 151, 250))
            {
                chievST += "151-250";
            }
            else if (MathHelper.IsRange(score, 251, 400))
            {
                chievST += "251-400";
            }
            else if (MathHelper.IsRange(score, 401, 600))
            {
                chievST += "401-600";
            }
            else if (MathHelper.IsRange(score, 601, 1000))
            {
                chievST += "601-1000";
            }
            else if (MathHelper.IsRange(score, 1001, 1500))
            {
                chievST += "1001-1500";
            }
            else if (MathHelper.IsRange(score, 1501, 3000))
            {
                chievST += "1501-3000";
            }
            else if (MathHelper.IsRange(score, 3001, 6000))
            {
                chievST += "3001-6000";
            }
            else
            {
                chievST += "6000+";
            }
            return chievST;
        }

        /// <summary>
        /// Counts 1 to 5 get their own label and larger counts are grouped. For example, 14 gives
        /// "chiev:11-20". A count of zero or below matches no branch and returns just "chiev:".
        /// </summary>
        private static string GetCountChiev(int count)
        {
            string chievST = "chiev:";
            if (count == 1)
            {
                chievST += "1";
            }
            else if (count == 2)
            {
                chievST += "2";
            }
            else if (count == 3)
            {
                chievST += "3";
            }
            else if (count == 4)
            {
                chievST += "4";
            }
            else if (count == 5)
            {
                chievST += "5";
            }
            else if (MathHelper.IsRange(count, 6, 10))
            {
                chievST += "6-10";
            }
            else if (MathHelper.IsRange(count, 11, 20))
            {
                chievST += "11-20";
            }
            else if (MathHelper.IsRange(count, 21, 50))
            {
                chievST += "21-50";
            }
            else if (count >= 51)
            {
                chievST += "51+";
            }
            return chievST;
        }

        /// <summary>
        /// Each record produces three "AIDifficulty Sum" events. For example, a record with _Win =
        /// 15 on a 3x3 board needing 3 symbols yields type "11-30_&lt;difficulty&gt;" and value
        /// "3x3(3)_Win".
        /// </summary>
        public static void LogMultiplayerDifficultyStatistics()
        {
            foreach (var diffculty in GameModel.Instance._GameState._Statistics._MultiplayerDifficultyRecord.Keys)
            {
                foreach (var winRecord in GameModel.Instance._GameState._Statistics._MultiplayerDifficultyRecord[diffculty])
                {
                    LogEvent("AIDifficulty Sum", string.Format("{0}_{1}", GetDifficultyChiev(winRecord._Win), diffculty), string.Format("{0}x{1}({2})_Win", winRecord._Board.x, winRecord._Board.y, winRecord._SymblsToWin));
                    LogEvent("AIDifficulty Sum", string.Format("{0}_{1}", GetDifficultyChiev(winRecord._Lose), diffculty), string.Format("{0}x{1}({2})_Lose", winRecord._Board.x, winRecord._Board.y, winRecord._SymblsToWin));
                    LogEvent("AIDifficulty Sum", string.Format("{0}_{1}", GetDifficultyChiev(winRecord._Draw), diffculty), string.Format("{0}x{1}({2})_Draw", winRecord._Board.x, winRecord._Board.y, winRecord._SymblsToWin));
                }
            }
            // Replacing the dictionary after sending keeps the same records from being reported
            // again on the next call.
            GameModel.Instance._GameState._Statistics._MultiplayerDifficultyRecord = new Dictionary<global::Assets.Main.TicTacToeGlow.src.game.ai.Difficulty, WinRecordCollection>();
        }

        public static void LogMultiplayerGameStatistics(int gamesCount, global::Assets.Main.TicTacToeGlow.src.game.ai.Difficulty difficulty, Vector2 board, global::Assets.Main.Common.src.GameModels.Enums.GameResult result)
        {
            LogEvent("AIDifficulty", string.Format("{0}_{1}", GetDifficultyChiev(gamesCount), difficulty), string.Format("{0}x{1}x_{2}", board.x, board.y, result));
        }

        /// <summary>
        /// The band bounds are written as inclusive pairs. The upper bound short.MaxValue marks the
        /// last band as open-ended.
        /// </summary>
        private static string GetDifficultyChiev(int count)
        {
            int counts = count;
            List<Vector2> ranges = new List<Vector2>();

            ranges.Add(new Vector2(0, 10));
            ranges.Add(new Vector2(11, 30));
            ranges.Add(new Vector2(31, 60));
            ranges.Add(new Vector2(61, short.MaxValue));

            return GetChiev(counts, ranges);
        }

        /// <summary>
        /// The loop does not stop at a match, so a later matching range overwrites an earlier one.
        /// If no range matches, the result is an empty string. For example, with the difficulty
        /// ranges 45 gives "31-60" and 100 gives "61+", because the upper bound short.MaxValue
        /// switches to the "X+" format.
        /// </summary>
        private static string GetChiev(int count, List<Vector2> ranges)
        {
            string chievST = string.Empty;
            foreach (var range in ranges)
            {
                if (MathHelper.IsRange(count, range.X(), range.Y()))
                {
                    chievST = range.Y() >= short.MaxValue ? string.Format("{0}+", range.X()) : string.Format("{0}-{1}", range.X(), range.Y());
                }
            }
            return chievST;
        }

        public static void LogCount(string caption, string subCaption, int count)
        {
            string chiev = GetCountChiev(count);
            LogEvent(caption, subCaption, chiev);
        }

        public static void LogCount(string caption, int count)
        {
            string chiev = GetCountChiev(count);
            LogEvent(caption, chiev, string.Empty);
        }

        public static void BubbleLevelCompleted(int level, int stars)
        {
            // The "d5" format pads the level to five digits, for example 7 becomes "Level_00007",
            // so labels sort in order.
            LogEvent("97_BS_Completed", string.Format("Level_{0:d5}", level), string.Format("Star_{0:d1}", stars));
        }

        public static void BubbleLevelStart(int level, int stars)
        {
            // The funnel entry is sent once per level through the unique-event store, while the
            // "97_BS_Started" event is sent on every start.
            LogUniqueEvent("97_BS_Funnel", string.Format("Level_{0:d5}", level));
            LogEvent("97_BS_Started", string.Format("Level_{0:d5}", level));
        }

        public static void BubbleInfiniteStart(int stage)
        {
            // The "d3" format pads the stage to three digits, for example 12 becomes "Stage_012".
            LogEvent("97_BS_Infinite_Started", string.Format("Stage_{0:d3}", stage));
        }
        public static void BubbleInfiniteFinish(int stage)
        {
            LogEvent("97_BS_Infinite_Finished", string.Format("Stage_{0:d3}", stage));
        }

        public static void BubbleStartGameMode(string gameMode)
        {
            LogEvent("97_BS_GameMode",gameMode);
        }

        public static void BubleScreen(string screen)
        {
            LogEvent("ScreenOpened", screen);
        }

    }
}
