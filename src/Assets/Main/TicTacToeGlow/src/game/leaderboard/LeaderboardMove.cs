/*
 * League movement result (up, down or stay), with NotSpecified as the zero default.
 */
namespace Assets.Main.TicTacToeGlow.src.game.leaderboard {
    public enum LeaderboardMove {
        NotSpecified,

        Up,

        Down,

        Stay
    }
}
