// Stand-in for LostPolygon Android Bluetooth Multiplayer. There is no Bluetooth here: the link between the two
// devices is a TCP socket on this machine (127.0.0.1) at the port that the setting GAME_BLUETOOTH_PORT names
// (default 7777). The plugin's NetworkManager starts the link in server or client mode and points UNET at it.
using System;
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
        internal static BluetoothMultiplayerMode s_Mode;

        public static BluetoothMultiplayerMode GetCurrentMode()
        {
            return s_Mode;
        }
    }

    /// <summary>The plugin's NetworkManager: UNET over the Bluetooth link (here the local socket).</summary>
    public class AndroidBluetoothNetworkManager : NetworkManager
    {
        public override NetworkClient StartHost()
        {
            Link(BluetoothMultiplayerMode.Server);
            NetworkClient started = base.StartHost();
            if (started == null)
                AndroidBluetoothMultiplayer.s_Mode = BluetoothMultiplayerMode.None;
            return started;
        }

        public override NetworkClient StartClient()
        {
            Link(BluetoothMultiplayerMode.Client);
            return base.StartClient();
        }

        public override void StopClient()
        {
            base.StopClient();
            AndroidBluetoothMultiplayer.s_Mode = BluetoothMultiplayerMode.None;
        }

        private void Link(BluetoothMultiplayerMode mode)
        {
            AndroidBluetoothMultiplayer.s_Mode = mode;
            networkAddress = "127.0.0.1";
            networkPort = int.Parse(Environment.GetEnvironmentVariable("GAME_BLUETOOTH_PORT") ?? "7777");
        }
    }
}
