/*
 * Four line directions on the grid: horizontal, vertical, and both diagonals.
 */
namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor {
    public enum Direction {
        horizontal,
        vertical,
        diagonal,
        antiDiagonal
    }
}
