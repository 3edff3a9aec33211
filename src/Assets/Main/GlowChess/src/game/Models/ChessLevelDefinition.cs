using System;
using Assets.Main.Common.src.GameModels;
using GameDataEditor;

namespace Assets.Main.GlowChess.src.game.Models
{
    [Serializable]
    public class ChessLevelDefinition : LevelDefBaseVo
    {
        public ChessBoardFigureSetup _BoardFigureSetup;     

        public FigureType _FigureType;

        public ChessLevelDefinition()
        {
        }

        public ChessLevelDefinition(int levelId, DifficultyRange difficulty, FigureType figureType)
        {
            _LevelId = levelId;
            _Difficulty = difficulty;
            _FigureType = figureType;
        }
    }
}
