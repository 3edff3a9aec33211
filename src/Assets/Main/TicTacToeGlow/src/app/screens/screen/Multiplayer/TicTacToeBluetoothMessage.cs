/*
 * Carries one BluetoothMessageType command under id 1234, written as a plain int and cast back to
 * the enum when read.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer
{
    public class TicTacToeBluetoothMessage : MessageBase
    {
        public const short MeassgeId = 1234;

        public BluetoothMessageType _Message;

        public override void Serialize(NetworkWriter writer)
        {            
            writer.Write((int)_Message);

        }

        public override void Deserialize(NetworkReader reader)
        {
            _Message = (BluetoothMessageType)reader.ReadInt32();
        }
    }
}
