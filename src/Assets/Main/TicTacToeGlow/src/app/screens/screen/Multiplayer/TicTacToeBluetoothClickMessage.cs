/*
 * Carries one board click under id 1236: X, Y and symbol type. Each int is cast to uint for packed
 * encoding and cast back on read, in the same X, Y, Type order on both sides.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer
{
    public class TicTacToeBluetoothClickMessage : MessageBase
    {
        public const short MeassgeId = 1236;

        public int _X;
        public int _Y;
        public int _Type;

        public override void Serialize(NetworkWriter writer)
        {
            writer.WritePackedUInt32((uint)_X);
            writer.WritePackedUInt32((uint)_Y);
            writer.WritePackedUInt32((uint)_Type);
        }

        public override void Deserialize(NetworkReader reader)
        {
            _X = (int)reader.ReadPackedUInt32();
            _Y = (int)reader.ReadPackedUInt32();
            _Type = (int)reader.ReadPackedUInt32();
        }
    }
}
