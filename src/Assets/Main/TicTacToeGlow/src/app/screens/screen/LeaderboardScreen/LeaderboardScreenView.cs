using Assets.Ads.Models.Enums;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen
{
    // The league leaderboard: the player among the bots of the league; bot scores move on with the leaderboard timer.
    // Init params: [0] the screen Back returns to, [1] whether the player's row animates to its place.
    public class LeaderboardScreenView : FadeableGenericBackScreenView
    {
        public LeaderboardplayerScore _Board;
        public PlayerInfoScript _PlayerInfo;

        public override void Init(params object[] initParams)
        {
            base.Init(initParams);

            bool refreshed;
            var leaderboard = LeaderboardBotScoreCalculations.RefreshLeaderbordBasedOnTimer(GameModel.Instance._LeaderboardState, 0, out refreshed);
            if (refreshed)
            {
                GameModel.Instance._LeaderboardState = leaderboard;
                GameModel.Instance.SaveLeaderboard();
            }

            _PlayerInfo.SetLeague(leaderboard._League);
            _PlayerInfo.SetWinStreak(GameModel.Instance._GameState._Statistics._PlayerWinStreak);

            bool animate = initParams.Length > 1 && initParams[1] is bool && (bool) initParams[1];
            _Board.RedrawBoard(false, animate);
        }

        public LeaderboardVO GetLeaderboard()
        {
            return GameModel.Instance._LeaderboardState;
        }

        public override void Back()
        {
            AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic);
            NavigateBack();
        }
    }
}
