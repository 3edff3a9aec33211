/*
 * Kinds of boost a player can use: Rewind, Inspector and BlackOut.
 */
namespace Assets.Main.TicTacToeGlow.src.app.ui.Boosts {
    public enum BoostType {
        Rewind,

        Inspector,

        BlackOut
    }
}
