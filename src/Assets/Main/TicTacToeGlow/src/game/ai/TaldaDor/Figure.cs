/*
 * Contents of a grid cell: empty, AI, player or inactive.
 */
namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor {
    public enum Figure {
        empty,
        AI,
        player,
        inactive
    }
}
