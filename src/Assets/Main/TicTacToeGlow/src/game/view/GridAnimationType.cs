/*
 * Kinds of grid animation for starting, refreshing and restarting a board.
 */
namespace Assets.Main.TicTacToeGlow.src.game.view {
    public enum GridAnimationType {
        StartFromRight,

        RefreshToLeft,

        RestartToRight
    }
}
