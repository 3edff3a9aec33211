/*
 * Scores a board for one symbol by building lines through that symbol's positions in four
 * directions and adding up their values. For each position and direction, BoardHelper builds a
 * path only when no path already collected for that direction contains the position, so a line is
 * counted once. Diagonal sums are weighted by 1.141. If any path's value is within 0.01 of
 * symbolsToWin, the fixed maximum of 1000 is returned instead of the sum.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy.MinMax
{
    public class AllPosibilitiesForWin : IMinMaxEvaluationFunction
    {
        public float Evaluate(Board board, int symbolsToWin, int playerSymbol)
        {
            var playerPos = board.GetPlayerPositions(playerSymbol);
            

            var horPaths = new List<Path>();
            var vertPaths = new List<Path>();
            var diag1Paths = new List<Path>();
            var diag2Paths = new List<Path>();
            foreach (var position in playerPos)
            {
                // Contains uses Position.Equals, so a match needs the same coordinates and type.
                if (!horPaths.Any(x => x._Positions.Contains(position)))
                    horPaths.Add(BoardHelper.GetHorizontal(board, playerSymbol, position, symbolsToWin));


                if (!vertPaths.Any(x => x._Positions.Contains(position)))
                    vertPaths.Add(BoardHelper.GetVertical(board, playerSymbol, position, symbolsToWin));


                if (!diag1Paths.Any(x => x._Positions.Contains(position)))
                    diag1Paths.Add(BoardHelper.GetDiagonalOne(board, playerSymbol, position, symbolsToWin));



                if (!diag2Paths.Any(x => x._Positions.Contains(position)))
                    diag2Paths.Add(BoardHelper.GetDiagonalTwo(board, playerSymbol, position, symbolsToWin));
            }

            // An empty list sums to 0, so a symbol with no positions scores 0.
            var sumHor = (float)horPaths.Sum(x => x._Value);
            var sumVert = (float)vertPaths.Sum(x => x._Value);
            var sumDiag1 = (float)diag1Paths.Sum(x => x._Value) * 1.141;
            var sumDiag2 = (float)diag2Paths.Sum(x => x._Value) * 1.141;

            // Example: with symbolsToWin 3, a path valued 2.995 counts as complete and 2.98 does
            // not.
            var Horpath = horPaths.Any(x => Math.Abs(symbolsToWin - x._Value) <= 0.01);
            var Vertpath = vertPaths.Any(x => Math.Abs(symbolsToWin - x._Value) <= 0.01);
            var Diag1path = diag1Paths.Any(x => Math.Abs(symbolsToWin - x._Value) <= 0.01);
            var Diag2path = diag2Paths.Any(x => Math.Abs(symbolsToWin - x._Value) <= 0.01);

            

            if (Horpath || Vertpath || Diag1path || Diag2path)
            {
                
                return GetMaximumValue(symbolsToWin);
            }


            // Example: horizontal 2, vertical 1, first diagonal 1 and second diagonal 0 give 2 + 1
            // + 1.141 + 0 = 4.141.
            var sumValue = (float)(sumHor + sumVert + sumDiag1 + sumDiag2);

            return sumValue;
        }


        /// <summary>
        /// symbolsToWin is ignored; the cap is always 1000.
        /// </summary>
        public float GetMaximumValue(int symbolsToWin)
        {
            return 1000;
        }
    }
}
