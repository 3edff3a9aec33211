using System;
using Assets.Main.Common.src.GameModels;
using GameDataEditor;

namespace Assets.Main.GlowChess.src.game.Models
{
    [Serializable]
    public class ChessLevelDefinition : LevelDefBaseVo
    {
        public ChessBoardFigureSetup _BoardFigureSetup;     
    }
}
