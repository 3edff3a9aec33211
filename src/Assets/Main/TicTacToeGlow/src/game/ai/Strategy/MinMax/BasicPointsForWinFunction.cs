/*
 * Scores a board for one symbol by checking, for each of that symbol's tiles, the horizontal,
 * vertical and both diagonal paths through it that BoardHelper builds, and keeping the best path
 * value. Diagonal values are scaled up by WIN_POINTS_MULTIPLIER. A best value that reaches
 * symbolsToWin becomes a flat win score, which MinMax compares against GetMaximumValue to decide
 * when to stop searching.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy.MinMax
{
    public class BasicPointsForWinFunction : IMinMaxEvaluationFunction
    {
        private const float WIN_POINTS = 100f;

        private const float WIN_POINTS_MULTIPLIER = 1.141f;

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
                // A tile already inside a path found earlier in this direction is skipped, so each
                // line of tiles is measured only once.
                if (!horizontalPath.Any(x => x._Positions.Contains(position)))
                {
                    horizontalPath.Add(BoardHelper.GetHorizontal(board, playerSymbol, position, symbolsToWin));
                }
                if (!verticalPath.Any(x => x._Positions.Contains(position)))
                {
                    verticalPath.Add(BoardHelper.GetVertical(board, playerSymbol, position, symbolsToWin));
                }
                if (!diagonalOnePath.Any(x => x._Positions.Contains(position)))
                {
                    diagonalOnePath.Add(BoardHelper.GetDiagonalOne(board, playerSymbol, position, symbolsToWin));
                }
                if (!diagonalTwoPath.Any(x => x._Positions.Contains(position)))
                {
                    diagonalTwoPath.Add(BoardHelper.GetDiagonalTwo(board, playerSymbol, position, symbolsToWin));
                }
            }

            // Only the best path per direction counts; the HashSet drops equal values, which does
            // not change the Max taken below.
            if (horizontalPath.Any())
            values.Add(horizontalPath.Max(x => x._Value));
          
            if (verticalPath.Any())
                values.Add(verticalPath.Max(x => x._Value));
            if (diagonalOnePath.Any())
                values.Add(diagonalOnePath.Max(x => x._Value) * WIN_POINTS_MULTIPLIER);
            if (diagonalTwoPath.Any())
                values.Add(diagonalTwoPath.Max(x => x._Value) * WIN_POINTS_MULTIPLIER);

            // A symbol with no tiles on the board scores 0.
            var sumValue = values.Any() ? values.Max() : 0;

            // Example with symbolsToWin 3: a horizontal value of 3 gives 3 % 3 = 0 and returns
            // 100; a diagonal value of 3 becomes 3.423, leaves 0.423 and returns 114.1; a
            // horizontal value of 2 stays below 3 and is returned as 2.
            return sumValue >= symbolsToWin ? (sumValue % symbolsToWin > 0 ? WIN_POINTS * WIN_POINTS_MULTIPLIER : WIN_POINTS) : sumValue;
        }
  
        /// <summary>
        /// Returns 100 whatever symbolsToWin is, so a diagonal win scoring 114.1 lies above this
        /// value.
        /// </summary>
        public float GetMaximumValue(int symbolsToWin)
        {
            return WIN_POINTS;
        }
    }
}
