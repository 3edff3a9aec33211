using Assets.Ads.Models.Enums;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Nordedor.Framework.Utils.TimeManazment;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen
{
    // The league leaderboard: the player among the bots of the league; bot scores move on with the leaderboard timer.
    // A league round lasts as long as the league timer: once it has run out, the round ends here and the next starts.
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

            if (!TimeManager.Instance.IsExist(LeaderboardConstants.LEADERBOARD_LEAGUE_TIMMER_KEY))
                TimeManager.Instance.CreateTimer(LeaderboardConstants.LEADERBOARD_LEAGUE_TIMMER_KEY, LeaderboardConstants.LEADERBOARD_LEAGUE_TIMMER_VALUE);
            else if (TimeManager.Instance.IsExpired(LeaderboardConstants.LEADERBOARD_LEAGUE_TIMMER_KEY))
                EndLeagueRound(leaderboard);

            _PlayerInfo.SetLeague(leaderboard._League);
            _PlayerInfo.SetEndTime(TimeManager.Instance.GetTimerInfo(LeaderboardConstants.LEADERBOARD_LEAGUE_TIMMER_KEY)._ExpirateDateTime);
            _PlayerInfo.SetWinStreak(GameModel.Instance._GameState._Statistics._PlayerWinStreak);

            bool animate = initParams.Length > 1 && initParams[1] is bool && (bool) initParams[1];
            _Board.RedrawBoard(false, animate);
        }

        // The top three move up a league and the bottom three down; the player gets the league's achievement and the
        // promotion popup, and the next round starts.
        private void EndLeagueRound(LeaderboardVO leaderboard)
        {
            var move = leaderboard.AdvanceLeague();
            LeaderboardHelper.ProcessLeagueAchievements(leaderboard._League);
            TimeManager.Instance.CreateTimer(LeaderboardConstants.LEADERBOARD_LEAGUE_TIMMER_KEY, LeaderboardConstants.LEADERBOARD_LEAGUE_TIMMER_VALUE);
            GameModel.Instance.SaveLeaderboard();
            ScreenHolder.Instance.ShowScreen(ScreenIds.LeaguePromotionPopup, leaderboard._League, move);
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
