/*
 * Kinds of multiplayer message sent over Bluetooth: Info, Quit or StartGame.
 */
namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer {
    public enum BluetoothMessageType {
        Info,

        Quit,

        StartGame
    }
}
