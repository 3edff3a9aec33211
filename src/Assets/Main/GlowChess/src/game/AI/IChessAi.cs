/*
 * Chess AI contract: pick a piece from the board grid, then that piece's move as a Vector2.
 */
using Assets.Main.GlowChess.src.game.Models;
using UnityEngine;

namespace Assets.Main.GlowChess.src.game.AI
{
    public interface IChessAi
    {
        ChessPiece GetNextPieceToMove(ChessPiece[,] board);

        Vector2 GetNextMove(ChessPiece piece, ChessPiece[,] board);
    }
}
