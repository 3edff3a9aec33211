/*
 * Contract shared by GlowChessBoard2D and GlowChessBoard3D: the game sets the grid size, places,
 * moves and captures pieces, passes clicks to HarvestSelection, and then reads the chosen column
 * and row, which are -1 when nothing was hit.
 */
using System;
using Assets.Main.GlowChess.src.game.Models;
using UnityEngine;

namespace Assets.Main.GlowChess.src.ui
{
    public interface IGlowChessBoard
    {
        
        int _SelectionX { get; }
        
        int _SelectionY { get; }

        /// <summary>
        /// True while a move or selection tween runs.
        /// </summary>
        bool _Animating { get; }

        void Init(int numberFoRows, int numberOfColumns);

        void DisplayPiece(ChessPiece piece,float x, float y);

        void MovePiece(ChessPiece piece, float x, float y);

        void DisplayPossibleMove(ChessPiece piece, float x, float y);

        void MarkPieceForDeath(ChessPiece piece);

        void UnMarkPieceForDeath(ChessPiece piece);

        void SelectPiece(ChessPiece piece);

        void UnSelectPiece(ChessPiece piece, Action onCompleteAnimation);

        /// <summary>
        /// This overload lays out captured pieces from running counts; the other overload hands
        /// them to a score board.
        /// </summary>
        void CapturePiece(ChessPiece piece, int playerPieces,int oponentPieces);
        
        void CapturePiece(ChessPiece piece, GameScoreBoard scoreBoard);

        void DisplayCapturedPiece(ChessPiece piece, int index);
        
        void Clear();

        void UncoverPiece(ChessPiece piece);

        void Disable();

        void Enable();

        void HarvestSelection(Vector3 position);

    }
}
