using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.ai;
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
            m_PlayerSymbol = Tile.TYPE_CIRCLE;
            m_AISymbol = BoardHelper.ReverseSymbol(m_PlayerSymbol);
            base.Init(initParams);
        }

        protected override void InitAI()
        {
            if (m_Difficuly != Difficulty.Tutorial)
            {
                base.InitAI();
            }
        }

        protected override System.Action NextStageListener()
        {
            return () => FadeScreen(ScreenIds.GetCampaingScreen());
        }

        protected override void ProcessWin(GameOverPopupParams gameOverParams)
        {
            GameModel.Instance._GameState._Statistics._CampainSinglePlayerWins++;
            GameModel.Instance._GameState._Statistics._PlayerWinStreak++;
            GameModel.Instance._GameState.Experience += m_RewardFromLevel;
            gameOverParams._ScoreWin = m_RewardFromLevel;
            gameOverParams._PlayerAdvanced = LeaderboardHelper.ProcessLeadearboard();
            gameOverParams._GameResult = GameResult.Win;
            gameOverParams._CanGoToNextLevel = true;

            SaveStatictics();
            StatisticsHelper.SaveSingleplayerDifficultyStatistics(m_Difficuly, new Vector2(m_h, m_w), m_symbolsToWin, GameResult.Win);
            PopupHelper.ProcessAchievements();
        }

        protected override void ProcessDraw(GameOverPopupParams gameOverParams)
        {
            GameModel.Instance._GameState._Statistics._PlayerWinStreak = 0;
            gameOverParams._GameResult = GameResult.Draw;
            StatisticsHelper.SaveSingleplayerDifficultyStatistics(m_Difficuly, new Vector2(m_h, m_w), m_symbolsToWin, GameResult.Draw);
        }

        protected override void ProcessLose(GameOverPopupParams gameOverParams)
        {
            GameModel.Instance._GameState._Statistics._PlayerWinStreak = 0;
            gameOverParams._GameResult = GameResult.Lose;
            StatisticsHelper.SaveSingleplayerDifficultyStatistics(m_Difficuly, new Vector2(m_h, m_w), m_symbolsToWin, GameResult.Lose);
        }

        protected override void ProcessAditionalParams(GameOverPopupParams gameOverParams, int win)
        {
            gameOverParams._NextLocked = gameOverParams._GameResult == GameResult.Win;
            gameOverParams._UseWinGraphic = gameOverParams._GameResult != GameResult.Draw;
            gameOverParams._WinGraphic = DynamicSpritesHolder._Instance.GetPlaySymbol(gameOverParams._GameResult != GameResult.Win ? m_AISymbol : m_PlayerSymbol);
        }
    }
}
