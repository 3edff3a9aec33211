// Stand-in for UnityEngine.Networking (UNET), for the Bluetooth multiplayer code: a NetworkManager that hosts a game
// or joins one, and carries the messages between two running copies of the game over a TCP socket on this machine
// (the LostPolygon stand-in points it there, in place of the Bluetooth link). NetworkWriter/NetworkReader really
// round-trip messages.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace UnityEngine.Networking
{
    public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

    public abstract class MessageBase
    {
        public virtual void Deserialize(NetworkReader reader) { }
        public virtual void Serialize(NetworkWriter writer) { }
    }

    public class NetworkWriter
    {
        private readonly MemoryStream m_Stream = new MemoryStream();

        public void Write(bool value) => m_Stream.WriteByte(value ? (byte)1 : (byte)0);
        public void Write(int value) => m_Stream.Write(BitConverter.GetBytes(value), 0, 4);

        // UTF-8 bytes after a 16-bit byte count; null is written as "".
        public void Write(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? "");
            m_Stream.Write(BitConverter.GetBytes((ushort)bytes.Length), 0, 2);
            m_Stream.Write(bytes, 0, bytes.Length);
        }

        // Variable length: small values take one byte.
        public void WritePackedUInt32(uint value)
        {
            // Seven bits go in each byte, low bits first, and a set top bit means another byte
            // follows, so 300 becomes 0xAC 0x02; UNET packs differently (up to 240 in one byte),
            // so these bytes don't match a UNET stream.
            while (value >= 0x80)
            {
                m_Stream.WriteByte((byte)(value | 0x80));
                value >>= 7;
            }
            m_Stream.WriteByte((byte)value);
        }

        public byte[] ToArray() => m_Stream.ToArray();
    }

    public class NetworkReader
    {
        private readonly byte[] m_Buffer;
        private int m_Pos;

        public NetworkReader(byte[] buffer) { m_Buffer = buffer ?? new byte[0]; }
        public NetworkReader(NetworkWriter writer) : this(writer.ToArray()) { }

        private byte Next()
        {
            if (m_Pos >= m_Buffer.Length) throw new IndexOutOfRangeException("NetworkReader: read past the end");
            return m_Buffer[m_Pos++];
        }

        public bool ReadBoolean() => Next() != 0;

        public int ReadInt32()
        {
            if (m_Pos + 4 > m_Buffer.Length) throw new IndexOutOfRangeException("NetworkReader: read past the end");
            int v = BitConverter.ToInt32(m_Buffer, m_Pos);
            m_Pos += 4;
            return v;
        }

        public string ReadString()
        {
            if (m_Pos + 2 > m_Buffer.Length) throw new IndexOutOfRangeException("NetworkReader: read past the end");
            int n = BitConverter.ToUInt16(m_Buffer, m_Pos);
            m_Pos += 2;
            if (m_Pos + n > m_Buffer.Length) throw new IndexOutOfRangeException("NetworkReader: read past the end");
            string s = Encoding.UTF8.GetString(m_Buffer, m_Pos, n);
            m_Pos += n;
            return s;
        }

        public uint ReadPackedUInt32()
        {
            uint value = 0;
            for (int shift = 0; shift < 35; shift += 7)
            {
                byte b = Next();
                value |= (uint)(b & 0x7F) << shift;
                if ((b & 0x80) == 0) return value;
            }
            throw new FormatException("NetworkReader: bad packed uint");
        }
    }

    public class NetworkMessage
    {
        public short msgType;
        public NetworkConnection conn;
        public NetworkReader reader;

        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
        {
            var msg = new TMsg();
            msg.Deserialize(reader);
            return msg;
        }
    }

    // One end of a connection: over the socket to the other copy of the game, or (the host's own client) to its
    // peer in this process. Messages received on it go to the handlers of its side (server or client).
    public class NetworkConnection
    {
        public int hostId = -1;
        public int connectionId = -1;
        public bool logNetworkMessages;

        internal TcpClient m_Socket;
        internal NetworkConnection m_Peer;
        internal Dictionary<short, NetworkMessageDelegate> m_Handlers;
        private readonly List<byte> m_Received = new List<byte>();

        // Each message goes as its type and length (two 16-bit values) and its bytes.
        public virtual bool Send(short msgType, MessageBase msg)
        {
            var writer = new NetworkWriter();
            msg.Serialize(writer);
            byte[] body = writer.ToArray();
            if (m_Peer != null)
            {
                m_Peer.Handle(msgType, body);
                return true;
            }
            if (m_Socket == null)
                return false;
            // The frame is the type and then the length, each two bytes in the machine's byte
            // order; UNET's own header puts the length first and goes through its transport layer,
            // not a plain TCP socket.
            var frame = new List<byte>(BitConverter.GetBytes(msgType));
            frame.AddRange(BitConverter.GetBytes((ushort)body.Length));
            frame.AddRange(body);
            try
            {
                m_Socket.Client.Send(frame.ToArray());
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private void Handle(short msgType, byte[] body)
        {
            NetworkMessageDelegate handler;
            // A message type with no handler is dropped silently, where UNET logs an unknown
            // message ID.
            if (m_Handlers != null && m_Handlers.TryGetValue(msgType, out handler))
                handler(new NetworkMessage { msgType = msgType, conn = this, reader = new NetworkReader(body) });
        }

        // Hands on the messages that arrived; false when the other end has just closed.
        internal bool Receive()
        {
            if (m_Socket == null)
                return true;
            bool closed;
            try
            {
                var socket = m_Socket.Client;
                while (socket.Available > 0)
                {
                    var buffer = new byte[socket.Available];
                    m_Received.AddRange(buffer.Take(socket.Receive(buffer)));
                }
                // A socket that polls readable with nothing to read has been closed by the other
                // end.
                closed = socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0;
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                closed = true;
            }

            // Only whole frames are handed on; a partial frame waits in m_Received for the next
            // call.
            while (m_Received.Count >= 4 && m_Received.Count >= 4 + BitConverter.ToUInt16(m_Received.ToArray(), 2))
            {
                byte[] head = m_Received.Take(4).ToArray();
                int length = BitConverter.ToUInt16(head, 2);
                byte[] body = m_Received.Skip(4).Take(length).ToArray();
                m_Received.RemoveRange(0, 4 + length);
                Handle(BitConverter.ToInt16(head, 0), body);
            }

            if (closed)
                Disconnect();
            return !closed;
        }

        public void Disconnect()
        {
            if (m_Socket != null)
                m_Socket.Close();
            m_Socket = null;
            m_Peer = null;
        }

        public override string ToString() => string.Format("hostId: {0} connectionId: {1}", hostId, connectionId);
    }

    public class NetworkClient
    {
        internal readonly Dictionary<short, NetworkMessageDelegate> m_Handlers = new Dictionary<short, NetworkMessageDelegate>();

        public NetworkConnection connection { get; internal set; }

        public void RegisterHandler(short msgType, NetworkMessageDelegate handler) => m_Handlers[msgType] = handler;
        public bool Send(short msgType, MessageBase msg) => connection != null && connection.Send(msgType, msg);
    }

    // The server of the host: its listening socket on this machine and the connections of the clients (the
    // first is the host's own client).
    public static class NetworkServer
    {
        internal static readonly Dictionary<short, NetworkMessageDelegate> s_Handlers = new Dictionary<short, NetworkMessageDelegate>();
        internal static readonly List<NetworkConnection> s_Connections = new List<NetworkConnection>();
        internal static TcpListener s_Listener;

        public static bool active => s_Listener != null;
        public static ReadOnlyCollection<NetworkConnection> connections => s_Connections.AsReadOnly();

        public static void RegisterHandler(short msgType, NetworkMessageDelegate handler) => s_Handlers[msgType] = handler;

        internal static void Shutdown()
        {
            s_Connections.ForEach(c => c.Disconnect());
            s_Connections.Clear();
            s_Handlers.Clear();
            if (s_Listener != null)
                s_Listener.Stop();
            s_Listener = null;
        }
    }

    // Hosts a game (a server and its own client) or joins one as a client, at networkAddress:networkPort; each
    // frame it takes the new connections and the messages that arrived, calling its overrides as UNET does.
    public class NetworkManager : MonoBehaviour
    {
        private static NetworkManager s_Singleton;

        public string networkAddress = "localhost";
        public int networkPort = 7777;
        public NetworkClient client;

        // The live NetworkManager.
        public static NetworkManager singleton
        {
            get
            {
                // Found and cached on first use; UNET sets it when the manager wakes.
                if (s_Singleton == null) s_Singleton = FindObjectOfType<NetworkManager>();
                return s_Singleton;
            }
        }

        public virtual NetworkClient StartHost()
        {
            try
            {
                // Listens only on the first address networkAddress resolves to; on failure it logs
                // and returns null, as UNET's StartHost does.
                NetworkServer.s_Listener = new TcpListener(Dns.GetHostAddresses(networkAddress)[0], networkPort);
                NetworkServer.s_Listener.Start();
            }
            catch (SocketException e)
            {
                NetworkServer.s_Listener = null;
                Debug.LogError("StartHost: " + e.Message);
                return null;
            }
            OnStartServer();

            client = new NetworkClient();
            var toClient = new NetworkConnection { connectionId = 0, m_Handlers = NetworkServer.s_Handlers };
            client.connection = new NetworkConnection { connectionId = 0, m_Handlers = client.m_Handlers, m_Peer = toClient };
            toClient.m_Peer = client.connection;
            NetworkServer.s_Connections.Add(toClient);
            OnStartClient(client);
            OnServerConnect(toClient);
            OnClientConnect(client.connection);
            return client;
        }

        public virtual NetworkClient StartClient()
        {
            client = new NetworkClient();
            client.connection = new NetworkConnection { hostId = 0, connectionId = 1, m_Handlers = client.m_Handlers };
            OnStartClient(client);
            try
            {
                // Connects synchronously, blocking this frame until the socket opens or fails;
                // UNET connects in the background and calls OnClientConnect later.
                client.connection.m_Socket = new TcpClient(networkAddress, networkPort);
            }
            catch (SocketException e)
            {
                Debug.Log("StartClient: " + e.Message);
                OnClientDisconnect(client.connection);
                // The failed connection keeps no socket, so its Send returns false and Update
                // never reports it closed.
                return client;
            }
            OnClientConnect(client.connection);
            return client;
        }

        public virtual void StopHost()
        {
            OnStopHost();
            NetworkServer.Shutdown();
            StopClient();
        }

        public virtual void StopClient()
        {
            if (client != null && client.connection != null)
                client.connection.Disconnect();
            client = null;
        }

        private void Update()
        {
            if (NetworkServer.active)
            {
                while (NetworkServer.s_Listener.Pending())
                {
                    var conn = new NetworkConnection { hostId = 0, connectionId = NetworkServer.s_Connections.Count, m_Handlers = NetworkServer.s_Handlers };
                    conn.m_Socket = NetworkServer.s_Listener.AcceptTcpClient();
                    NetworkServer.s_Connections.Add(conn);
                    OnServerConnect(conn);
                }
                foreach (var conn in NetworkServer.s_Connections.ToArray())
                {
                    if (!conn.Receive() && NetworkServer.s_Connections.Remove(conn))
                        OnServerDisconnect(conn);
                }
            }
            if (client != null && client.connection != null && !client.connection.Receive())
                OnClientDisconnect(client.connection);
        }

        private void OnDestroy()
        {
            NetworkServer.Shutdown();
            StopClient();
        }

        public virtual void OnStartServer() { }
        public virtual void OnStartClient(NetworkClient client) { }
        public virtual void OnStopHost() { }
        public virtual void OnServerConnect(NetworkConnection conn) { }
        public virtual void OnServerDisconnect(NetworkConnection conn) { }
        public virtual void OnClientConnect(NetworkConnection conn) { }
        public virtual void OnClientDisconnect(NetworkConnection conn) { }
        /// <summary>
        /// Never called here; UNET calls it when the server sets the client not ready.
        /// </summary>
        public virtual void OnClientNotReady(NetworkConnection conn) { }
    }
}
