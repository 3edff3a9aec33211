/*
 * Kinds of multiplayer message sent over Bluetooth, either Info or Quit.
 */
namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer {
    public enum BluetoothMessageType {
        Info,

        Quit,

        StartGame
    }
}
