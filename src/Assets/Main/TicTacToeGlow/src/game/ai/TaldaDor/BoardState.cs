/*
 * Outcome of a board: tie, AI win, player win, or still active.
 */
namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor {
    public enum BoardState {
        tie,
        AIWin,
        playerWin,
        active
    }
}
