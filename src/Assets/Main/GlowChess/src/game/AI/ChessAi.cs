/*
 * Drives a simple computer opponent: GetNextPieceToMove chooses which piece acts and GetNextMove
 * chooses where it goes, both relying on MovesHelper.GetPossibleMoves.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.GlowChess.src.game.Models;
using Assets.Main.GlowChess.src.ui;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;

namespace Assets.Main.GlowChess.src.game.AI {
    public class ChessAi : IChessAi {

        public ChessPiece GetNextPieceToMove(ChessPiece[,] board)
        {
            var available = new List<ChessPiece>();
            var backups = new List<ChessPiece>();
            // Collects non-player uncovered pieces that can move, and separately every covered
            // piece of either side. Movable pieces win, covered ones are the fallback, and null
            // means neither exists.
            foreach (var cp in board)
            {
                if (cp == null) continue;

                if (cp.Uncovered() && !cp._IsPlayer && MovesHelper.GetPossibleMoves(cp, board).Any())
                {
                    available.Add(cp);
                }

                if (!cp.Uncovered())
                {
                    backups.Add(cp);
                }
            }

            if (available.Any())
            {
                return available.RandomFromList();
            }

            if (backups.Any())
            {
                return backups.RandomFromList();
            }

            return null;
        }

        public Vector2 GetNextMove(ChessPiece piece, ChessPiece[,] board)
        {
            var moves = MovesHelper.GetPossibleMoves(piece, board);
            // Starts from a random move; the loop then overwrites it with each move onto a player
            // piece in ascending _Type order. The capture with the highest _Type is kept, so
            // targets with values 1 and 4 give 4.
            var decidedMove = moves.RandomFromList();
            foreach (var move in moves.Where(move => board[(int) move.x, (int) move.y] != null && board[(int) move.x, (int) move.y]._IsPlayer).OrderBy(x => board[(int) x.x, (int) x.y]._Type))
            {
                decidedMove = move;
            }
            return decidedMove;
        }
    }
}
