/*
 * Runs the Bluetooth multiplayer link on top of the UNet network manager and turns its events into
 * status-label lines and signals. On the server, each of the four custom message ids is relayed to
 * every other connection. On the client, the same ids become opponent fields, label lines or
 * signal dispatches. In the handshake, a remote client announces itself from OnClientConnect, and
 * the server relays that to its other connections. The server also sends its own identity to later
 * connections from OnServerConnect.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using LostPolygon.AndroidBluetoothMultiplayer;
using Assets.Main.TicTacToeGlow.src.app.model;
using LostPolygon.Examples.Tanks;
using strange.extensions.signal.impl;
using I2.Loc;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer
{
    public class TicTacToeBluetoothNetworkManager : AndroidBluetoothNetworkManager
    {
        /// <summary>
        /// Status log for the user. The callbacks only ever append lines to it and never replace
        /// it.
        /// </summary>
        public Text _MultiLabel;
        /// <summary>
        /// Opponent identity, filled in by OnClientBluetoothConnectHandler from the peer's
        /// ConnectBluetoothMessage. OnStopHost also clears _OponentConnected.
        /// </summary>
        public bool _OponentConnected;
        public string _OponentUsername;
        public int _OponentIcon;

        /// <summary>
        /// OPONENT_MOVE and OPONENT_START fire from the client handlers, OPONENT_QUIT fires from
        /// either disconnect callback, and DROP_CONNECTION fires from OnStopHost.
        /// </summary>
        public Signal<PlayerMove> OPONENT_MOVE_LISTENER = new Signal<PlayerMove>();
        public Signal<TicTacToeBluetoothStarGameMessage> OPONENT_START_LISTENER = new Signal<TicTacToeBluetoothStarGameMessage>();
        public Signal OPONENT_QUIT_LISTENER = new Signal();
        public Signal PLAYER_QUIT_LISTENER = new Signal();
        public Signal DROP_CONNECTION_LISTENER = new Signal();

        /// <summary>
        /// Counts connections as seen by this device. It is raised in OnServerConnect and in the
        /// remote-client branch of OnClientConnect, lowered in OnServerDisconnect, and reset to 0
        /// in OnStopHost.
        /// </summary>
        public int m_clientsConnected;

        //========================SERVER==============================

        public override void OnStartServer()
        {
            base.OnStartServer();
            // These handlers are registered when the server starts, so messages relayed between
            // clients have a handler before any client connects.
            NetworkServer.RegisterHandler(TicTacToeBluetoothMessage.MeassgeId, OnServerBluetoothMessageHandler);
            NetworkServer.RegisterHandler(ConnectBluetoothMessage.MeassgeId, OnServerBluetoothConnectHandler);
            NetworkServer.RegisterHandler(TicTacToeBluetoothClickMessage.MeassgeId, OnServerBluetoothClickHandler);
            NetworkServer.RegisterHandler(TicTacToeBluetoothStarGameMessage.MeassgeId, OnServerBluetoothStarGameHandler);

            _MultiLabel.text += "\n" + GameModel.Instance._GameState._PlayerName + " " + ScriptLocalization.Get("ServerCreated");
        }

        public override void OnStartClient(NetworkClient client)
        {
            base.OnStartClient(client);
            // The client registers the same four ids, so whatever the server relays reaches this
            // device's handlers.
            client.RegisterHandler(TicTacToeBluetoothMessage.MeassgeId, OnClientBluetoothMessageHandler);
            client.RegisterHandler(ConnectBluetoothMessage.MeassgeId, OnClientBluetoothConnectHandler);
            client.RegisterHandler(TicTacToeBluetoothClickMessage.MeassgeId, OnClientBluetoothClickHandler);
            client.RegisterHandler(TicTacToeBluetoothStarGameMessage.MeassgeId, OnClientBluetoothStarGameClickHandler);
            _MultiLabel.text += "\n" + ScriptLocalization.Get("WaitingForConnect");           
        }

        public override void OnServerConnect(NetworkConnection conn)
        {
            base.OnServerConnect(conn);
            m_clientsConnected++;
            // The first connection counted gets no greeting. From the second connection on, the
            // server sends its own icon and name with _Server set to true, and the receiving
            // client uses that flag to word its status line.
            if (m_clientsConnected > 1)
            {
                conn.Send(ConnectBluetoothMessage.MeassgeId, new ConnectBluetoothMessage() { _Conected = true, _Icon = GameModel.Instance._GameState._PlayerIcon, _Username = GameModel.Instance._GameState._PlayerName, _Server = true });
            }
        }

        public override void OnStopHost()
        {
            base.OnStopHost();
            // A disconnect is logged only if someone had connected. The counter and the flag are
            // then reset, so the next session starts from zero.
            if (m_clientsConnected > 0)
            {
                _MultiLabel.text += "\n" + ScriptLocalization.Get("Disconnected");
            }
            m_clientsConnected = 0;
            _OponentConnected = false;
            Debug.Log("On Stop Host");
            DROP_CONNECTION_LISTENER.Dispatch();
        }

        //========================Client==============================

        public override void OnClientDisconnect(NetworkConnection conn)
        {
            Debug.Log("On client Disconect");
            base.OnClientDisconnect(conn);
            // Listeners learn that the link to the opponent is gone. OnServerDisconnect dispatches
            // the same signal.
            OPONENT_QUIT_LISTENER.Dispatch();
        }

        public override void OnServerDisconnect(NetworkConnection conn)
        {
            Debug.Log("On Server Disconnect");
            base.OnServerDisconnect(conn);
            m_clientsConnected--;            
            OPONENT_QUIT_LISTENER.Dispatch();
        }

        public override void OnClientNotReady(NetworkConnection conn)
        {
            base.OnClientNotReady(conn);
            Debug.Log("On Client not ready");
        }

        public override void OnClientConnect(NetworkConnection conn)
        {
            base.OnClientConnect(conn);
            conn.logNetworkMessages = true;
            // This branch runs when the device joined a remote host as a pure client with no local
            // server running. Any other client connection goes to the else branch.
            if (AndroidBluetoothMultiplayer.GetCurrentMode() == BluetoothMultiplayerMode.Client
                && !NetworkServer.active)
            {
                // This is the case when a device connects to remote device in Client mode and
                // the remote device does not have hosted network.
                Debug.Log("Remote Client connected");
                m_clientsConnected++;
                NetworkConnection newConn = NetworkManager.singleton.client.connection;
                newConn.logNetworkMessages = true;
                Debug.Log("Connection: " + newConn.connectionId + " host: " + newConn.hostId + " " + newConn.ToString());

                // Announces this player to the host. _Server stays false, so the receiving side
                // uses the ClientConnected wording.
                NetworkManager.singleton.client.Send(ConnectBluetoothMessage.MeassgeId, new ConnectBluetoothMessage() { _Conected = true, _Icon = GameModel.Instance._GameState._PlayerIcon, _Username = GameModel.Instance._GameState._PlayerName });
            }
            else
            {
                Debug.Log("Local client connected");
            }
        }

        private void OnServerBluetoothConnectHandler(NetworkMessage netMsg)
        {
            var msg = netMsg.ReadMessage<ConnectBluetoothMessage>();
            
            foreach (NetworkConnection conn in NetworkServer.connections)
            {
                // Null slots in NetworkServer.connections are skipped, and so is the sender, so a
                // message is never echoed back to where it came from. The three relay handlers
                // below follow the same pattern.
                if (conn == null
                    || conn == netMsg.conn)
                {
                    continue;
                }
                conn.Send(ConnectBluetoothMessage.MeassgeId, msg);
            }
        }

        private void OnServerBluetoothMessageHandler(NetworkMessage netMsg)
        {
            var msg = netMsg.ReadMessage<TicTacToeBluetoothMessage>();

            foreach (NetworkConnection conn in NetworkServer.connections)
            {
                if (conn == null
                    || conn == netMsg.conn)
                {
                    continue;
                }
                conn.Send(TicTacToeBluetoothMessage.MeassgeId, msg);
            }
        }

        private void OnServerBluetoothClickHandler(NetworkMessage netMsg)
        {
            var msg = netMsg.ReadMessage<TicTacToeBluetoothClickMessage>();

            foreach (NetworkConnection conn in NetworkServer.connections)
            {
                if (conn == null
                    || conn == netMsg.conn)
                {
                    continue;
                }
                conn.Send(TicTacToeBluetoothClickMessage.MeassgeId, msg);
            }
        }

        private void OnServerBluetoothStarGameHandler(NetworkMessage netMsg)
        {
            var msg = netMsg.ReadMessage<TicTacToeBluetoothStarGameMessage>();

            foreach (NetworkConnection conn in NetworkServer.connections)
            {
                if (conn == null
                    || conn == netMsg.conn)
                {
                    continue;
                }
                conn.Send(TicTacToeBluetoothStarGameMessage.MeassgeId, msg);
            }
        }

        private void OnClientBluetoothMessageHandler(NetworkMessage netMsg)
        {
            var msg = netMsg.ReadMessage<TicTacToeBluetoothMessage>();
            // Only StartGame and Quit produce output here. Any other value is read and then
            // ignored.
            if (msg._Message == BluetoothMessageType.StartGame)
            {
                _MultiLabel.text += "Message recieved Connections " + NetworkServer.connections + "\n";
            }

            if(msg._Message == BluetoothMessageType.Quit)
            {
                Debug.Log("Quit request recieved");
                _MultiLabel.text += "\n" + ScriptLocalization.Get("Disconnected");
            }
           
        }

        private void OnClientBluetoothConnectHandler(NetworkMessage netMsg)
        {
            var msg = netMsg.ReadMessage<ConnectBluetoothMessage>();
            // Stores the peer's identity for the match screen. _Server chooses between
            // "ServerConnected" followed by the name and the name followed by "ClientConnected".
            _OponentIcon = msg._Icon;
            _OponentConnected = msg._Conected;
            _OponentUsername = msg._Username;
            _MultiLabel.text += "\n" + (msg._Server ? ScriptLocalization.Get("ServerConnected") + " " + msg._Username : msg._Username + " " + ScriptLocalization.Get("ClientConnected"));
        }

        private void OnClientBluetoothClickHandler(NetworkMessage netMsg)
        {
            var msg = netMsg.ReadMessage<TicTacToeBluetoothClickMessage>();
            // Copies the wire fields into a PlayerMove, so listeners receive a PlayerMove rather
            // than the network message.
            OPONENT_MOVE_LISTENER.Dispatch(new PlayerMove() { _Type = msg._Type, _X = msg._X, _Y = msg._Y });            
        }

        private void OnClientBluetoothStarGameClickHandler(NetworkMessage netMsg)
        {
            var msg = netMsg.ReadMessage<TicTacToeBluetoothStarGameMessage>();
            // Forwarded unchanged, so listeners get the setup exactly as the opponent sent it.
            OPONENT_START_LISTENER.Dispatch(msg);
        }
    }

}
