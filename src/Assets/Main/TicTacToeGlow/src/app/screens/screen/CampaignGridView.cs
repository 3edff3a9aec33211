/*
 * Runs a single campaign level against the AI, with the player always on circle. Init unlocks the
 * level's boost and fixes the symbols before the shared setup in base.Init. A Tutorial level skips
 * the AI setup and shows the tutorial handler after that setup. Each result handler records the
 * result for the level through GameModel and saves the per-difficulty statistics. A win also adds
 * the level's experience reward, updates the leaderboard, saves the general statistics and checks
 * achievements. NextStageListener decides whether the map returns to the same mission or opens the
 * next one.
 */
using System.Linq;
using Assets.Main.Common.src;
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
    /// <summary>
    /// A campaign level against the AI (opened by the level popup). A level of the Tutorial difficulty
    /// has no AI: its tutorial script plays the opponent's moves.
    /// </summary>
    public class CampaignGridView : BaseGridView
    {
        protected override ScreenItem GetScreenName()
        {
            return ScreenIds.CampaignGridScreen;
        }

        public override ScreenItem GetBackScreen()
        {
            return ScreenIds.GetCampaingScreen();
        }

        public override void Init(object[] initParams)
        {
            // Only circle is played by the human in a campaign level; the AI gets the reverse
            // symbol.
            m_PlayerSymbol = Tile.TYPE_CIRCLE;
            m_AISymbol = BoardHelper.ReverseSymbol(m_PlayerSymbol);
            // This runs before base.Init, so a boost unlocked by this level is already in the
            // saved game state during the base setup.
            UnlockLevelBoost();
            base.Init(initParams);
            // The Tutorial check runs after base.Init; the tutorial handler on the same object
            // drives the opponent side.
            if (m_Difficuly == Difficulty.Tutorial)
            {
                GetComponent<Tutorial.TutorialHandler>().Show();
            }
        }

        // A level may bring a boost type into play (GameSettings._UnlockedBoostTypes, by the level's number).
        private static void UnlockLevelBoost()
        {
            BoostType boost;
            var state = GameModel.Instance._GameState._TicTacToeGameState;
            // The game is saved only when a level is being played, its number maps to a boost, and
            // Add returns true because the boost is new. Example: the first play of an unlocking
            // level saves; a replay fails the Add and does not save again.
            if (state._PlayLevel != null && GameSettings._UnlockedBoostTypes.TryGetValue(state._PlayLevel.GetLevelNumber(), out boost)
                && state._BoostTypesUnlocked.Add(boost))
            {
                GameModel.Instance.Save();
            }
        }

        protected override void InitAI()
        {
            // For Tutorial the base AI setup is skipped entirely.
            if (m_Difficuly != Difficulty.Tutorial)
            {
                base.InitAI();
            }
        }

        // Back to the map: the next mission opens when this one is done, else the map shows the progress.
        protected override System.Action NextStageListener()
        {
            // missionDone is computed when the listener is built, not when it runs. First throws
            // if no mission stats carry this ID. Example: with every level of mission 2 completed
            // the map opens mission 3; otherwise it opens mission 2 with the extra true argument.
            int mission = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel._Mission;
            bool missionDone = GameModel.Instance._GameState._TicTacToeGameState._MissionStats
                .First(x => x._ID == mission)._Levels.All(x => x._Completed);
            return () =>
            {
                if (missionDone)
                    FadeScreen(ScreenIds.GetCampaingScreen(), mission + 1);
                else
                    FadeScreen(ScreenIds.GetCampaingScreen(), mission, true);
            };
        }

        // Counts the result for the level played; the level's stars once it is completed.
        private void ProcessLevelResult(GameOverPopupParams gameOverParams, GameResult result)
        {
            var playLevel = GameModel.Instance._GameState._TicTacToeGameState._PlayLevel;
            // GameModel records the result and returns the level's stats. Stars are read from the
            // mission stats only once the level counts as completed; otherwise they are left
            // unset.
            m_LevelStats = GameModel.Instance.ProcessLevelResult(playLevel, result);
            gameOverParams._LevelStats = m_LevelStats;
            if (m_LevelStats._Completed)
            {
                gameOverParams._Stars = GameModel.Instance._GameState._TicTacToeGameState._MissionStats
                    .GetLevelStats(playLevel._Mission, playLevel._LevelDefinition._LevelId)._Stars;
            }
        }

        protected override void ProcessWin(GameOverPopupParams gameOverParams)
        {
            GameModel.Instance._GameState._Statistics._CampainSinglePlayerWins++;
            GameModel.Instance._GameState._Statistics._PlayerWinStreak++;
            // The same reward is added to experience and shown as the popup's win score.
            GameModel.Instance._GameState.Experience += m_RewardFromLevel;
            gameOverParams._ScoreWin = m_RewardFromLevel;
            gameOverParams._PlayerAdvanced = LeaderboardHelper.ProcessLeadearboard();
            gameOverParams._GameResult = GameResult.Win;
            // Only a win offers the next level; draws and losses leave this flag unset.
            gameOverParams._CanGoToNextLevel = true;
            ProcessLevelResult(gameOverParams, GameResult.Win);

            // Only a win saves the general statistics and checks achievements; draws and losses
            // just reset the streak and save the per-difficulty result.
            SaveStatictics();
            StatisticsHelper.SaveSingleplayerDifficultyStatistics(m_Difficuly, new Vector2(m_h, m_w), m_symbolsToWin, GameResult.Win);
            PopupHelper.ProcessAchievements();
        }

        protected override void ProcessDraw(GameOverPopupParams gameOverParams)
        {
            // The win streak resets on a draw as well as on a loss.
            GameModel.Instance._GameState._Statistics._PlayerWinStreak = 0;
            gameOverParams._GameResult = GameResult.Draw;
            ProcessLevelResult(gameOverParams, GameResult.Draw);
            StatisticsHelper.SaveSingleplayerDifficultyStatistics(m_Difficuly, new Vector2(m_h, m_w), m_symbolsToWin, GameResult.Draw);
        }

        protected override void ProcessLose(GameOverPopupParams gameOverParams)
        {
            GameModel.Instance._GameState._Statistics._PlayerWinStreak = 0;
            gameOverParams._GameResult = GameResult.Lose;
            ProcessLevelResult(gameOverParams, GameResult.Lose);
            StatisticsHelper.SaveSingleplayerDifficultyStatistics(m_Difficuly, new Vector2(m_h, m_w), m_symbolsToWin, GameResult.Lose);
        }

        protected override void ProcessAditionalParams(GameOverPopupParams gameOverParams, int win)
        {
            // _NextLocked is true exactly on a win.
            gameOverParams._NextLocked = gameOverParams._GameResult == GameResult.Win;
            gameOverParams._UseWinGraphic = gameOverParams._GameResult != GameResult.Draw;
            // No win graphic is used on a draw. On a loss the AI's symbol is shown, and on a win
            // the player's symbol.
            gameOverParams._WinGraphic = DynamicSpritesHolder._Instance.GetPlaySymbol(gameOverParams._GameResult != GameResult.Win ? m_AISymbol : m_PlayerSymbol);
        }
    }
}
