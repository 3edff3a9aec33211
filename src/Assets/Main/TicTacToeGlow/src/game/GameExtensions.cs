/*
 * Clamps a win length so that it never exceeds either side of the board.
 */
using UnityEngine;

using Assets.Main.TicTacToeGlow.src.game.def;

namespace Assets.Main.TicTacToeGlow.src.game
{
    public static class GameExtensions
    {
        /// <summary>
        /// The result is min(symbolToWin, width, height). For example, 5 on a 4x3 board returns 3,
        /// and 3 on a 4x3 board stays 3.
        /// </summary>
        public static int TrimSymbolsToWin(int symbolToWin, int width, int height)
        {
            if (symbolToWin > width)
            {
                if (symbolToWin > height)
                    return System.Math.Min(width, height);
                else
                    return width;
            }
            else
            {
                if (symbolToWin > height)
                    return height;
                else
                    return symbolToWin;
            }
        }
    }
}
