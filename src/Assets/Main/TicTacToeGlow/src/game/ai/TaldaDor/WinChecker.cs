/*
 * Decides whether the move just placed completes a line of symbolsToWin marks for the AI or the
 * player. CheckAIWin and CheckPlayerWin pass their figure to CheckWin. It examines only the row,
 * the column and the two diagonals through lastMove, and returns at the first one that holds a
 * long enough run.
 */
using System;
using System.Linq;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
    class WinChecker
    {
        private int symbolsToWin;

        public WinChecker(int symbolsToWin)
        {
            this.symbolsToWin = symbolsToWin;
        }

        private Boolean CheckWin(Board board, Figure figure, Tile lastMove)
        {
            // Without a last move there is no line to examine, so the result is false.
            if (lastMove == null)
            {
                return false;
            }
            int width = board.Width;
            int height = board.Height;
            String seachValue = string.Empty;
            // The target pattern is symbolsToWin copies of X for the AI, or of O for any other
            // figure, for example OOO when three are needed.
            for (int i = 0; i < symbolsToWin; i++)
            {
                if (figure == Figure.AI)
                {
                    seachValue += "X";
                }
                else
                {
                    seachValue += "O";
                }
            }

            //check horizontal
            String combinedString = String.Empty;
            int x = lastMove.X;
            int y = lastMove.Y;
            // The row, and then the column, is tested by joining each cell's string form and
            // searching for the pattern, so any contiguous run in that line counts.
            for (int i = 0; i < width; i++)
            {
                combinedString += board[i, y];
            }
            if (combinedString.Contains(seachValue))
            {
                return true;
            }
            //check vertical
            combinedString = String.Empty;
            for (int i = 0; i < height; i++)
            {
                combinedString += board[x, i];
            }
            if (combinedString.Contains(seachValue))
            {
                return true;
            }

            //check top left to bottom right diagonal
            int cntXup = 0;
            int cnt = 0;
            // Diagonal runs are counted cell by cell outward from lastMove, stepping only while
            // the next cell stays on the board.
            while(board[x+cntXup, y+cntXup].Type == figure)
            {
                cnt++;
                if ((x + cntXup + 1 < width) && (y + cntXup + 1 < height))
                {
                    cntXup++;
                }
                else
                {
                    break;
                }
            }
            cntXup = 0;
            // Both walks count lastMove, so one is removed here. For example, with lastMove (2,2)
            // and matches at (3,3) and (1,1), the first walk gives 2, this makes 1, and the second
            // walk brings it to 3.
            cnt--;
            while (board[x - cntXup, y - cntXup].Type == figure)
            {
                cnt++;
                if ((x - cntXup > 0) && (y - cntXup > 0))
                {
                    cntXup++;
                }
                else
                {
                    break;
                }
            }
            if (cnt >= symbolsToWin)
            {
                return true;
            }

           
            //check bottom left to top right diagonal
            int cntXdown = 0;
            cnt = 0;
            // The same two-way count runs along the other diagonal: x falling as y rises, then x
            // rising as y falls.
            while (board[x-cntXdown, y+cntXdown].Type == figure)
            {
                cnt++;
                if ((x - cntXdown > 0) && (y + cntXdown + 1 < height))
                {
                    cntXdown++;
                }
                else
                {
                    break;
                }
            }
            cntXdown = 0;
            cnt--;
            while (board[x + cntXdown, y - cntXdown].Type == figure)
            {
                cnt++;
                if ((x + cntXdown + 1 < width) && (y - cntXdown > 0))
                {
                    cntXdown++;
                }
                else
                {
                    break;
                }
            }
            if (cnt >= symbolsToWin)
            {
                return true;
            }


            return false;
        }

        public Boolean CheckAIWin(Board board, Tile lastMove)
        {
            return CheckWin(board, Figure.AI, lastMove);
        }

        public Boolean CheckPlayerWin(Board board, Tile lastMove)
        {
            return CheckWin(board, Figure.player, lastMove);
        }

    }
}
