/*
 * Carries the match setup under id 1237: board width and height, the number of symbols in a row
 * needed to win, a player symbol, a first-move flag and an opponent-initiated flag. The receiver
 * reads four packed ints and then two bools, strictly in write order. A new field must therefore
 * go at the same position in both methods.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer
{
    public class TicTacToeBluetoothStarGameMessage : MessageBase
    {
        public const short MeassgeId = 1237;
        
        public int _BoardDimensionX;
        public int _BoardDimensionY;
        public int _SymbolsToWin;
        public int _PlayerSymbol;
        public bool _PlayerStart;
        public bool _OponentInitiated;

        public override void Serialize(NetworkWriter writer)
        {
            writer.WritePackedUInt32((uint)_BoardDimensionX);
            writer.WritePackedUInt32((uint)_BoardDimensionY);
            writer.WritePackedUInt32((uint)_SymbolsToWin);
            writer.WritePackedUInt32((uint)_PlayerSymbol);
            writer.Write(_PlayerStart);
            writer.Write(_OponentInitiated);
        }

        public override void Deserialize(NetworkReader reader)
        {
            _BoardDimensionX = (int)reader.ReadPackedUInt32();
            _BoardDimensionY = (int)reader.ReadPackedUInt32();
            _SymbolsToWin = (int)reader.ReadPackedUInt32();
            _PlayerSymbol = (int)reader.ReadPackedUInt32();
            _PlayerStart = reader.ReadBoolean();
            _OponentInitiated = reader.ReadBoolean();
        }
    }
}
