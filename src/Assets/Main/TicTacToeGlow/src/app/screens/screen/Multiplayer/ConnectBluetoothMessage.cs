/*
 * Carries one player's identity between devices under id 1235: a connected flag, an icon index, a
 * username and whether the sender is the host. Deserialize must read the fields in exactly
 * Serialize's order, or every later field is misread.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer
{
    public class ConnectBluetoothMessage : MessageBase
    {
        public const short MeassgeId = 1235;

        public bool _Conected;
        public int _Icon;
        public string _Username;
        public bool _Server;

        public override void Serialize(NetworkWriter writer)
        {
            writer.Write(_Conected);
            writer.WritePackedUInt32((uint)_Icon);
            writer.Write(_Username);
            writer.Write(_Server);
        }

        public override void Deserialize(NetworkReader reader)
        {
            _Conected = reader.ReadBoolean();
            _Icon = (int)reader.ReadPackedUInt32();
            _Username = reader.ReadString();
            _Server = reader.ReadBoolean();
        }
    }
}
