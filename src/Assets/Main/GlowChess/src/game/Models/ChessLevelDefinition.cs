using System;
using System.Linq;
using Assets.Main.Common.src.GameModels;
using GameDataEditor;
using UnityEngine;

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

            // The board grows with the strongest figure of the level: 3x3 for pawns, 4x4 up to knights, 5x5 up to rooks;
            // the two-player setup of that board keeps only the figures up to that strength.
            int size = 3 + (int)figureType;
            _BoardDimension = new Vector2(size, size);
            _BoardFigureSetup = ChessHelper.GetTwoPlayerFigureSetup(size, size);
            ChessPieceType strongest = figureType == FigureType.Pawn ? ChessPieceType.Pawn : figureType == FigureType.Knight ? ChessPieceType.Kinght : ChessPieceType.Rook;
            _BoardFigureSetup._PlayerPiecesSetup = _BoardFigureSetup._PlayerPiecesSetup.Where(x => x.Key <= strongest).ToDictionary(x => x.Key, x => x.Value);
            _BoardFigureSetup._OponentPiecesSetup = _BoardFigureSetup._OponentPiecesSetup.Where(x => x.Key <= strongest).ToDictionary(x => x.Key, x => x.Value);
        }
    }
}
