/*
 * Board modifiers: random blocked tiles, first-move removal, a combined mode, and clockwise grid
 * turns.
 */
namespace Assets.Main.TicTacToeGlow.src.game.mechanics.mods {
    public enum GameModType {
        RandomBlockedTiles,

        RemoveFirstMove,

        StartBlockedAndRemoving,

        TurnGridClockwise
    }
}
