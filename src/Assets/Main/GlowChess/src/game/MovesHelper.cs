/*
 * Works out where a piece may go on a board array: GetPossibleMoves asks GetMoves for offsets,
 * GetMoves turns the step counts from GetMove into one X Y offset per direction, and each offset
 * is added to the piece position. The result is kept if it lies inside the board and the target
 * square is free or capturable. Every call builds new lists and move objects; nothing is cached.
 */
using System.Collections.Generic;
using Assets.Main.GlowChess.src.game.Models;
using UnityEngine;

namespace Assets.Main.GlowChess.src.game
{
    public static class MovesHelper
    {

        /// <summary>
        /// Defines the possible moves for a piece
        /// </summary>
        /// <param name="piece"></param>
        /// <returns></returns>
        
        public static ChessMove GetMove(ChessPiece piece) {
            // Every piece gets the same pattern: one step up, down, left or right, and no diagonal
            // steps since the byte fields start at zero.
            ChessMove move = new ChessMove();
            move.Up = 1;
            move.Down = 1;
            move.Left = 1;
            move.Right = 1;
            return move;
        }

        public static List<BoardMove> GetMoves(ChessPiece piece) {
            // List out all the possible moves as a series of X Y coordinates
            // List out all the directions that a piece can move in
            List<BoardMove> boardMoves = new List<BoardMove>();
            ChessMove move = MovesHelper.GetMove(piece);
            
            // Each direction adds one offset of its full step count, not the squares in between;
            // an Up of 2 would give only (0, 2). Up and right are positive, down and left
            // negative.
            if (move.Up >= 1) {
                boardMoves.Add(new BoardMove {
                    XMove = 0,
                    YMove = move.Up
                });
            }
            if (move.Down >= 1) {
                boardMoves.Add(new BoardMove {
                    XMove = 0,
                    YMove = -move.Down
                });
            }
            if (move.Left >= 1) {
                boardMoves.Add(new BoardMove {
                    XMove = -move.Left,
                    YMove = 0
                });
            }
            if (move.Right >= 1) {
                boardMoves.Add(new BoardMove {
                    XMove = move.Right,
                    YMove = 0
                });
            }
            if (move.DiagonalUpLeft >= 1) {
                boardMoves.Add(new BoardMove {
                    XMove = -move.DiagonalUpLeft,
                    YMove = move.DiagonalUpLeft
                });
            }
            if (move.DiagonalUpRight >= 1) {
                boardMoves.Add(new BoardMove {
                    XMove = move.DiagonalUpRight,
                    YMove = move.DiagonalUpRight
                });
            }
            if (move.DiagonalDownLeft >= 1) {
                boardMoves.Add(new BoardMove {
                    XMove = -move.DiagonalDownLeft,
                    YMove = -move.DiagonalDownLeft
                });
            }
            if (move.DiagonalDownRight >= 1) {
                boardMoves.Add(new BoardMove {
                    XMove = move.DiagonalDownRight,
                    YMove = -move.DiagonalDownRight
                });
            }
            return boardMoves;
        }

        ///*** This section is for the calculations of the possible movement displays ***///

        public static List<Vector2> GetPossibleMoves(ChessPiece piece, ChessPiece[,] board) {
            List<Vector2> possibleMoves = new List<Vector2>();

            foreach (BoardMove move in MovesHelper.GetMoves(piece)) {
                float x = (piece._Position.x + move.XMove);
                float y = (piece._Position.y + move.YMove);
                // to prevent wraparound, check for out of bounds alignments
                if ((x < board.GetLength(0)) && x >= 0 && y >= 0 && y < board.GetLength(1)) {
                    ChessPiece targetPiece = board[(int) x, (int) y];
                    // A filled square is taken only when its piece is uncovered, on the other
                    // side, and either no higher in enum value than the mover, except that a king
                    // cannot take a pawn, or is a king attacked by a pawn. A covered or friendly
                    // piece always blocks.
                    if (targetPiece == null || 
                        (targetPiece.Uncovered() &&
                        piece._IsPlayer != targetPiece._IsPlayer &&
                        (targetPiece._Type <= piece._Type && !(targetPiece._Type == ChessPieceType.Pawn && piece._Type == ChessPieceType.King) ||
                            (targetPiece._Type == ChessPieceType.King && piece._Type == ChessPieceType.Pawn)))) {
                        possibleMoves.Add(new Vector2(x, y));
                    }
                }
            }
            return possibleMoves;
        }

       
    }
}
