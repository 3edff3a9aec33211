/*
 * League tiers, with NotSpecified at 0, then Starting up through Diamond and Final.
 */
namespace Assets.Main.TicTacToeGlow.src.game.leaderboard {
    public enum LeaderboardLeague {
        NotSpecified,

        Starting,

        Bronze,

        Silver,

        Gold,

        Platinum,

        Diamond,

        Final,

        Unknown
    }
}
