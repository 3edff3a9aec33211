// Stand-in for LostPolygon Android Bluetooth Multiplayer: there is no Bluetooth here, so the plugin is never in a mode.
using UnityEngine.Networking;

namespace LostPolygon.AndroidBluetoothMultiplayer
{
    public enum BluetoothMultiplayerMode
    {
        None,
        Server,
        Client
    }

    public static class AndroidBluetoothMultiplayer
    {
        public static BluetoothMultiplayerMode GetCurrentMode()
        {
            return BluetoothMultiplayerMode.None;
        }
    }

    /// <summary>The plugin's NetworkManager over Bluetooth; here a plain NetworkManager.</summary>
    public class AndroidBluetoothNetworkManager : NetworkManager
    {
    }
}
