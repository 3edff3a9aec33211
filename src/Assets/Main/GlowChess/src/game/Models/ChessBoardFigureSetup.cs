/*
 * Serializable pair of maps giving, for the player and for the opponent, a count for each piece
 * type.
 */
using System;
using System.Collections.Generic;
using Assets.Main.Common.src.GameModels;
using GameDataEditor;

namespace Assets.Main.GlowChess.src.game.Models
{
    [Serializable]
    public class ChessBoardFigureSetup
    {
        public Dictionary<ChessPieceType, int> _PlayerPiecesSetup;
        public Dictionary<ChessPieceType, int> _OponentPiecesSetup;
    }
}
