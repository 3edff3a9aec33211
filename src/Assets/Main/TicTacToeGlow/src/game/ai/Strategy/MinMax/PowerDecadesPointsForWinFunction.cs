/*
 * Scores a board for one symbol on an exponential scale. Every path through the symbol's tiles in
 * the four directions has its value v replaced by 10^v, and the highest of these is returned.
 * Because each extra step multiplies the score by ten, one longer line outweighs several shorter
 * ones. GetMaximumValue returns 10^symbolsToWin as the level at which MinMax stops searching.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy.MinMax
{
    public class PowerDecadesPointsForWinFunction: IMinMaxEvaluationFunction
    {
        public float Evaluate(Board board, int symbolsToWin, int playerSymbol)
        {

            var playerPositions = board.GetPlayerPositions(playerSymbol);

            HashSet<float> values = new HashSet<float>();

            List<Path> horizontalPath = new List<Path>();
            List<Path> verticalPath = new List<Path>();
            List<Path> diagonalOnePath = new List<Path>();
            List<Path> diagonalTwoPath = new List<Path>();

            foreach (var position in playerPositions)
            {
                // A tile already covered by a path in this direction is skipped, so each line is
                // converted only once.
                if (!horizontalPath.Any(x => x._Positions.Contains(position)))
                {
                    var value = BoardHelper.GetHorizontal(board, playerSymbol, position, symbolsToWin);
                    // For example, a path value of 2 becomes 100 and a value of 3 becomes 1000;
                    // the Path object itself is changed.
                    value._Value = (float)Math.Pow(10, value._Value);
                    horizontalPath.Add(value);
                }
                if (!verticalPath.Any(x => x._Positions.Contains(position)))
                {
                    var value =  BoardHelper.GetVertical(board, playerSymbol, position, symbolsToWin);
                    value._Value = (float)Math.Pow(10, value._Value);
                    verticalPath.Add(value);
                }
                if (!diagonalOnePath.Any(x => x._Positions.Contains(position)))
                {
                    var value = BoardHelper.GetDiagonalOne(board, playerSymbol, position, symbolsToWin);
                    value._Value = (float)Math.Pow(10, value._Value);
                    diagonalOnePath.Add(value);
                }
                if (!diagonalTwoPath.Any(x => x._Positions.Contains(position)))
                {
                    var value =  BoardHelper.GetDiagonalTwo(board, playerSymbol, position, symbolsToWin);
                    value._Value = (float)Math.Pow(10, value._Value);
                    diagonalTwoPath.Add(value);
                }
            }

            // Diagonals get no extra multiplier here, unlike in BasicPointsForWinFunction.
            if (horizontalPath.Any())
              values.Add(horizontalPath.Max(x => x._Value));

            if (verticalPath.Any())
                values.Add(verticalPath.Max(x => x._Value));
            if (diagonalOnePath.Any())
                values.Add(diagonalOnePath.Max(x => x._Value));
            if (diagonalTwoPath.Any())
                values.Add(diagonalTwoPath.Max(x => x._Value));

            // With no tiles on the board, the result is 0, not 10^0 = 1.
            var sumValue = values.Any() ? values.Max() : 0;

            return sumValue ;
        }

        /// <summary>
        /// For symbolsToWin 3 this is 1000, so MinMax stops once both sides' scores add up to at
        /// least 1000.
        /// </summary>
        public float GetMaximumValue(int symbolsToWin)
        {
            return (float)Math.Pow(10, symbolsToWin); 
        }
    }
}
