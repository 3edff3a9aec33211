// Stand-in for UnityEngine.Networking (UNET): types the Bluetooth multiplayer code compiles against. There is no
// network: no server runs, no client connects, sends fail. NetworkWriter/NetworkReader really round-trip messages.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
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

    public class NetworkConnection
    {
        public int hostId = -1;
        public int connectionId = -1;
        public bool logNetworkMessages;

        // Not connected: nothing is sent.
        public virtual bool Send(short msgType, MessageBase msg) => false;

        public override string ToString() => string.Format("hostId: {0} connectionId: {1}", hostId, connectionId);
    }

    public class NetworkClient
    {
        private readonly Dictionary<short, NetworkMessageDelegate> m_Handlers = new Dictionary<short, NetworkMessageDelegate>();

        public NetworkConnection connection { get; } = new NetworkConnection();
        public bool isConnected => false;

        public void RegisterHandler(short msgType, NetworkMessageDelegate handler) => m_Handlers[msgType] = handler;
        public bool Send(short msgType, MessageBase msg) => connection.Send(msgType, msg);
    }

    public static class NetworkServer
    {
        private static readonly Dictionary<short, NetworkMessageDelegate> s_Handlers = new Dictionary<short, NetworkMessageDelegate>();
        private static readonly List<NetworkConnection> s_Connections = new List<NetworkConnection>();

        public static bool active => false;
        public static ReadOnlyCollection<NetworkConnection> connections => s_Connections.AsReadOnly();

        public static void RegisterHandler(short msgType, NetworkMessageDelegate handler) => s_Handlers[msgType] = handler;
    }

    public class NetworkManager : MonoBehaviour
    {
        private static NetworkManager s_Singleton;

        public NetworkClient client;

        // The live NetworkManager.
        public static NetworkManager singleton
        {
            get
            {
                if (s_Singleton == null) s_Singleton = FindObjectOfType<NetworkManager>();
                return s_Singleton;
            }
        }

        public virtual void OnStartServer() { }
        public virtual void OnStartClient(NetworkClient client) { }
        public virtual void OnStopHost() { }
        public virtual void OnServerConnect(NetworkConnection conn) { }
        public virtual void OnServerDisconnect(NetworkConnection conn) { }
        public virtual void OnClientConnect(NetworkConnection conn) { }
        public virtual void OnClientDisconnect(NetworkConnection conn) { }
        public virtual void OnClientNotReady(NetworkConnection conn) { }
    }
}
