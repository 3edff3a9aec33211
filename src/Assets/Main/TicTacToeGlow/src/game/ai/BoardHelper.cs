/*
 * Scores board cells for a game AI in which a player needs symbolsToWin of their symbol in a line.
 * ExpandBoard and SumBoard each take a list of tiles. For each tile they walk up to symbolsToWin-1
 * cells in both directions along the horizontal, the vertical and both diagonals, stopping at the
 * board edge or the opposing symbol, and write counts and weights into the Position entries of the
 * Board. ExpandBoard marks expansion ways and a winning flag on the tile's own cell, then merges
 * them per cell with the direction cost fields that, in this code, only SumBoard writes. Those
 * costs reach the merged total only if SumBoard ran earlier on the same board. The Get* path
 * methods measure runs of one player's symbol, and IsWinPosition and GetPositionValue build on
 * them to detect a win and to score a position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Assets.Main.TicTacToeGlow.src.game.ai
{
    /// <summary>
    /// Stateless helpers: every method is static and works only on the Board and tiles passed in,
    /// mutating the board's Position entries in place.
    /// </summary>
    public class BoardHelper
    {
        #region ExpandValue
        /// <summary>
        /// Runs the four directional expansions for every requested tile, then recomputes the
        /// merged per-cell totals over the whole board. tileType is the side being evaluated; its
        /// opposite, from ReverseSymbol, is what blocks a line.
        /// </summary>
        public static void ExpandBoard(List<Tile> requestTiles, Board resaultBoard, int tileType, int symbolToWin)
        {

            // Each expansion writes its own per-direction value and ways fields, but all four add
            // to the shared _ExpandValue and OR into _WinningPosition, so a tile's totals collect
            // contributions from every direction that has enough room.
            ExpandVertical(tileType, resaultBoard, requestTiles, symbolToWin);
            ExpandHorizontal(tileType, resaultBoard, requestTiles, symbolToWin);
            ExpandDiagonalLeft(tileType, resaultBoard, requestTiles, symbolToWin);
            ExpandDiagonalRight(tileType, resaultBoard, requestTiles, symbolToWin);

            // Must come after all four expansions, because it reads the four per-direction ways
            // fields they set and sums them for every cell, not only for the requested tiles.
            MergeExpanedWaysAndCost(resaultBoard);
        }
        #endregion

        #region SumValue
        /// <summary>
        /// Spreads weights from each given tile onto the empty cells along its four lines. A
        /// direction that cannot fit symbolsToWin cells before an edge or an opposing symbol leaves
        /// the board unchanged for that tile.
        /// </summary>
        public static void SumBoard(int type, Board resaultBoard, List<Tile> positons, int symbolToWin)
        {
            SetSumHorizontal(type, resaultBoard, positons, symbolToWin);
            SetSumVertical(type, resaultBoard, positons, symbolToWin);
            SetSumDiagonalRight(type, resaultBoard, positons, symbolToWin);
            SetSumDiagonalLeft(type, resaultBoard, positons, symbolToWin);
        }
        #endregion

        /// <summary>
        /// Copies each tile's _Type onto the board cell at the tile's _X/_Y, so later scans see
        /// those tiles as placed; cells not in the list keep their current type.
        /// </summary>
        public static void SetTiles(List<Tile> tiles, Board board)
        {
            for (int i = 0; i < tiles.Count; i++)
            {
                Tile t = tiles[i];
                Position p = board.States[t._X, t._Y];
                p._Type = t._Type;
            }
        }

        #region Sum Values

        /// <summary>
        /// Scans the anti-diagonal through each tile, first toward larger X and smaller Y, then the
        /// reverse. For each empty cell it meets it adds a weight to the cell's sum and
        /// diagonal-left costs; the weights start at (symbolsToWin-1)*1.414 and drop by 1.414 per
        /// empty cell. Same-type cells raise symbolsCount, and that count is added to every
        /// weighted cell. Nothing is written unless the tile plus the cells passed reach
        /// symbolsToWin.
        /// </summary>
        private static Board SetSumDiagonalLeft(int type, Board board, List<Tile> positons, int symbolsToWin)
        {
            // Only this symbol stops a scan; any other non-empty value that is not the scanned
            // type is skipped without counting.
            int revSymbol = ReverseSymbol(type);

            // One list is reused across tiles and cleared per tile, so it holds only the cells
            // reached from the current tile.
            List<Position> tempPoss = new List<Position>();

            for (int i = 0; i < positons.Count; i++)
            {
                Tile t = positons[i];
                tempPoss.Clear();

                // Starts at 1 to count the tile's own cell as part of the potential line, whatever
                // its current type.
                int winningSysmblCount = 1;
                int expandWaysCount = 0;
                int symbolsCount = 0;
                // The first empty cell met gets the largest weight. The counter drops per empty
                // cell found, not per step, so a same-type cell in between does not lower the next
                // empty cell's weight.
                float costSumCounter = (symbolsToWin - 1) * 1.414f;
                float costDiaglRightBasicCounter = symbolsToWin - 1;

                // diagonal left
                for (int index = 1; index < symbolsToWin; index++)
                {
                    // Moves toward larger X and smaller Y; the bounds test below covers both
                    // coordinates because they move in opposite directions.
                    int x = t._X + index;
                    int y = t._Y - index;

                    if (x < board._W && y >= 0)
                    {
                        Position p = board.States[x, y];
                        // Works on a clone so the added weights stay tentative. They reach the
                        // board only if the whole line proves long enough below; otherwise the
                        // clones are dropped with the list.
                        Position tempPos = p.Clone();

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            tempPos._CostSum += costSumCounter;
                            tempPos._CostDiagLeft += costSumCounter;
                            tempPos._CostDiagLeftBasic += costDiaglRightBasicCounter;
                            costSumCounter -= 1.414f;
                            costDiaglRightBasicCounter--;
                            tempPoss.Add(tempPos);

                            // Empty cells count toward the possible line length as well as toward
                            // the expansion ways.
                            winningSysmblCount++;
                            expandWaysCount++;

                        }
                        else if (p._Type == type)
                        {
                            winningSysmblCount++;
                            symbolsCount++;
                        }
                        else if (p._Type == revSymbol)
                        {
                            // An opposing symbol ends this direction, but the opposite direction
                            // is still scanned with its own fresh weights.
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // Each direction restarts at the highest weight, so the two empty cells next to
                // the tile on either side get the same weight.
                costSumCounter = (symbolsToWin - 1) * 1.414f;
                costDiaglRightBasicCounter = symbolsToWin - 1;

                for (int index = 1; index < symbolsToWin; index++)
                {
                    // Moves toward smaller X and larger Y, the mirror of the first loop.
                    int x = t._X - index;
                    int y = t._Y + index;

                    if (y < board._H && x >= 0)
                    {
                        Position p = board.States[x, y];
                        Position expandPos = p.Clone();

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            expandPos._CostSum += costSumCounter;
                            expandPos._CostDiagLeft += costSumCounter;
                            expandPos._CostDiagLeftBasic += costDiaglRightBasicCounter;

                            winningSysmblCount++;
                            expandWaysCount++;

                            costSumCounter -= 1.414f;
                            costDiaglRightBasicCounter--;
                            tempPoss.Add(expandPos);
                        }
                        else if (p._Type == type)
                        {
                            winningSysmblCount++;
                            symbolsCount++;
                        }
                        else if (p._Type == revSymbol)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // Example with symbolsToWin 3: a tile with one empty cell on each side gives 1+1+1
                // = 3, which passes. With an opposing symbol on one side and one empty cell on the
                // other it gives 2, and the tile changes nothing.
                if (winningSysmblCount >= symbolsToWin)
                {
                    for (int j = 0; j < tempPoss.Count; j++)
                    {
                        Position p = tempPoss[j];
                        // Writes back to the live board cell at the clone's coordinates. Because
                        // each tile writes before the next tile is scanned, a later tile clones
                        // the updated values, so weights from several tiles add up on shared
                        // cells.
                        Position pos = board.States[p._X, p._Y];

                        // The clone's cost is the cell's earlier value plus this tile's weight;
                        // symbolsCount then adds one per same-type cell seen on this line from the
                        // tile.
                        pos._CostSum = p._CostSum;
                        pos._CostSum += symbolsCount;

                        pos._CostDiagLeft = p._CostDiagLeft;
                        pos._CostDiagLeft += symbolsCount;

                        pos._CostDiagLeftBasic = p._CostDiagLeftBasic;
                        pos._CostDiagLeftBasic += symbolsCount;

                        // Added to the live value rather than copied from the clone, since the
                        // clone never changed _ExpandValue; each weighted cell gains the number of
                        // empty cells found from this tile.
                        pos._ExpandValue += expandWaysCount;
                    }
                }
            }
            return board;
        }
        /// <summary>
        /// Same procedure as SetSumDiagonalLeft on the main diagonal, first toward larger X and Y,
        /// then toward smaller X and Y. It writes the sum, diagonal-right and diagonal-right basic
        /// costs, and the basic cost uses the unscaled counter.
        /// </summary>
        private static Board SetSumDiagonalRight(int type, Board board, List<Tile> positons, int symbolsToWin)
        {
            int revSymbol = ReverseSymbol(type);

            List<Position> tempPoss = new List<Position>();

            for (int i = 0; i < positons.Count; i++)
            {
                Tile t = positons[i];
                tempPoss.Clear();

                int winningSysmblCount = 1;
                int expandWaysCount = 0;
                int symbolsCount = 0;
                // Diagonal weights are the straight-line weights scaled by 1.414f; with
                // symbolsToWin 4 the first empty cell gets 3*1.414 = 4.242 and the next 2.828.
                float costSumCounter = ((symbolsToWin - 1) * 1.414f);
                float costDiagRightBasicCounter = symbolsToWin - 1;

                // diaggonal right
                for (int index = 1; index < symbolsToWin; index++)
                {
                    // Both coordinates grow here, so both are checked against the upper bounds.
                    int x = t._X + index;
                    int y = t._Y + index;

                    if (x < board._W && y < board._H)
                    {
                        Position p = board.States[x, y];
                        Position tempPos = p.Clone();

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            tempPos._CostSum += costSumCounter;
                            tempPos._CostDiaglRight += costSumCounter;
                            tempPos._CostDiagRightBasic += costDiagRightBasicCounter;
                            costSumCounter -= 1.414f;
                            costDiagRightBasicCounter--;

                            expandWaysCount++;
                            tempPoss.Add(tempPos);

                            winningSysmblCount++;
                        }
                        else if (p._Type == type)
                        {
                            winningSysmblCount++;
                            symbolsCount++;
                        }
                        else if (p._Type == revSymbol)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                costSumCounter = (symbolsToWin - 1) * 1.414f;
                costDiagRightBasicCounter = symbolsToWin - 1;

                for (int index = 1; index < symbolsToWin; index++)
                {
                    // Both coordinates shrink here, so both are checked against zero.
                    int x = t._X - index;
                    int y = t._Y - index;

                    if (y >= 0 && x >= 0)
                    {
                        Position p = board.States[x, y];
                        Position expandPos = p.Clone();

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            expandPos._CostSum += costSumCounter;
                            expandPos._CostDiaglRight += costSumCounter;
                            expandPos._CostDiagRightBasic += costDiagRightBasicCounter;

                            winningSysmblCount++;
                            expandWaysCount++;

                            costSumCounter -= 1.414f;
                            costDiagRightBasicCounter--;
                            tempPoss.Add(expandPos);
                        }
                        else if (p._Type == type)
                        {
                            winningSysmblCount++;
                            symbolsCount++;
                        }
                        else if (p._Type == revSymbol)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // Writes only when the tile, the empty cells and the same-type cells reached on
                // both sides add up to at least symbolsToWin.
                if (winningSysmblCount >= symbolsToWin)
                {
                    for (int j = 0; j < tempPoss.Count; j++)
                    {
                        Position p = tempPoss[j];
                        Position pos = board.States[p._X, p._Y];

                        // Overwrites with the clone's value plus the same-type count, so the live
                        // cell ends as its earlier cost plus this tile's weight plus symbolsCount.
                        pos._CostSum = p._CostSum;
                        pos._CostSum += symbolsCount;

                        pos._CostDiaglRight = p._CostDiaglRight;
                        pos._CostDiaglRight += symbolsCount;

                        pos._CostDiagRightBasic = p._CostDiagRightBasic;
                        pos._CostDiagRightBasic += symbolsCount;

                        pos._ExpandValue += expandWaysCount;
                    }
                }
            }
            return board;
        }
        /// <summary>
        /// Same procedure along the tile's column, toward larger Y and then smaller Y, writing the
        /// sum and vertical costs with unscaled weights from symbolsToWin-1 down.
        /// </summary>
        private static Board SetSumVertical(int type, Board board, List<Tile> positons, int symbolsToWin)
        {
            int revSymbol = ReverseSymbol(type);
            // Declared as List<Position>, so the list is used here only through List<Position>
            // members.
            List<Position> tempPoss = new PositionList();

            for (int i = 0; i < positons.Count; i++)
            {
                Tile t = positons[i];
                tempPoss.Clear();

                int winningSymbolCount = 1;
                int symbolsCount = 0;
                int expandWaysCount = 0;
                // Straight lines use plain integer weights: with symbolsToWin 3 the first empty
                // cell gets 2 and the second 1.
                float costSumCounter = symbolsToWin - 1;

                for (int index = 1; index < symbolsToWin; index++)
                {
                    // Only Y moves in a vertical scan, so only the height bound applies.
                    int sum = t._Y + index;
                    if (sum < board._H)
                    {
                        Position p = board.States[t._X, sum];
                        Position pos = p.Clone();

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            pos._CostSum += costSumCounter;
                            pos._CostVertical += costSumCounter;
                            costSumCounter--;

                            tempPoss.Add(pos);

                            winningSymbolCount++;
                            expandWaysCount++;

                        }
                        else if (p._Type == type)
                        {
                            winningSymbolCount++;
                            symbolsCount++;
                        }
                        else if (p._Type == revSymbol)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // Reset so the other side of the tile also starts from the highest weight.
                costSumCounter = symbolsToWin - 1;

                for (int index = 1; index < symbolsToWin; index++)
                {
                    int sum = t._Y - index;

                    if (sum >= 0)
                    {
                        Position p = board.States[t._X, sum];
                        Position pos = p.Clone();

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            pos._CostSum += costSumCounter;
                            pos._CostVertical += costSumCounter;

                            winningSymbolCount++;
                            expandWaysCount++;
                            costSumCounter--;

                            tempPoss.Add(pos);
                        }
                        else if (p._Type == type)
                        {
                            winningSymbolCount++;
                            symbolsCount++;
                        }
                        else if (p._Type == revSymbol)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // Applies the tentative clone values only when the column through the tile has
                // room for symbolsToWin cells.
                if (winningSymbolCount >= symbolsToWin)
                {
                    for (int j = 0; j < tempPoss.Count; j++)
                    {
                        Position tp = tempPoss[j];
                        Position pos = board.States[tp._X, tp._Y];
                        // Each direction's cost and the shared sum get the same same-type bonus.
                        pos._CostVertical = tp._CostVertical;
                        pos._CostVertical += symbolsCount;

                        pos._CostSum = tp._CostSum;
                        pos._CostSum += symbolsCount;

                        pos._ExpandValue += expandWaysCount;
                    }
                }
            }
            return board;
        }
        /// <summary>
        /// Same procedure along the tile's row. Example with symbolsToWin 3, row width 4, tile at
        /// x=1 and the other three cells empty: rightward x=2 gets weight 2 and x=3 gets 1;
        /// leftward x=0 gets 2, then x=-1 stops the scan. The count is 4, which is at least 3, so
        /// those cells gain those costs plus 0 same-type, and each gains 3 expand value.
        /// </summary>
        private static Board SetSumHorizontal(int type, Board board, List<Tile> positons, int symbolsToWin)
        {
            int revSymbol = ReverseSymbol(type);
            List<Position> tempPoss = new PositionList();

            for (int i = 0; i < positons.Count; i++)
            {
                Tile t = positons[i];
                tempPoss.Clear();

                int winningSymbolCount = 1;
                int symbolsCount = 0;
                int expandWaysCount = 0;
                float costSumCounter = symbolsToWin - 1;

                for (int index = 1; index < symbolsToWin; index++)
                {
                    // Only X moves in a horizontal scan, so only the width bound applies.
                    int sum = t._X + index;
                    if (sum < board._W)
                    {
                        Position p = board.States[sum, t._Y];
                        Position pos = p.Clone();

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            pos._CostSum += costSumCounter;
                            pos._CostHorizontal += costSumCounter;
                            costSumCounter--;

                            tempPoss.Add(pos);

                            winningSymbolCount++;
                            expandWaysCount++;
                        }
                        else if (p._Type == type)
                        {

                            winningSymbolCount++;
                            symbolsCount++;
                        }
                        else if (p._Type == revSymbol)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // Reset for the leftward pass, so x-1 gets the same top weight as x+1.
                costSumCounter = symbolsToWin - 1;

                for (int index = 1; index < symbolsToWin; index++)
                {
                    int sum = t._X - index;

                    if (sum >= 0)
                    {
                        Position p = board.States[sum, t._Y];
                        Position pos = p.Clone();

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            pos._CostSum += costSumCounter;
                            pos._CostHorizontal += costSumCounter;

                            expandWaysCount++;
                            winningSymbolCount++;

                            costSumCounter--;

                            tempPoss.Add(pos);
                        }
                        else if (p._Type == type)
                        {
                            winningSymbolCount++;
                            symbolsCount++;
                        }
                        else if (p._Type == revSymbol)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // If the row is blocked on both sides before enough cells are found, the weights
                // computed above are discarded.
                if (winningSymbolCount >= symbolsToWin)
                {
                    for (int j = 0; j < tempPoss.Count; j++)
                    {
                        Position tp = tempPoss[j];
                        Position pos = board.States[tp._X, tp._Y];

                        // The clone holds the earlier cost plus this tile's weight; the live cell
                        // now takes that value plus the same-type count.
                        pos._CostSum = tp._CostSum;
                        pos._CostSum += symbolsCount;

                        pos._CostHorizontal = tp._CostHorizontal;
                        pos._CostHorizontal += symbolsCount;

                        pos._ExpandValue += expandWaysCount;
                    }
                }
            }
            return board;
        }
        /// <summary>
        /// Walks every cell, including cells no tile touched, and recomputes two totals from fields
        /// set earlier by the expansion and sum passes.
        /// </summary>
        private static void MergeExpanedWaysAndCost(Board resaultBoard)
        {
            for (int y = 0; y < resaultBoard._H; y++)
            {
                for (int x = 0; x < resaultBoard._W; x++)
                {
                    // Adds the four direction ways. Each is 1 or 2 after a passing expansion for
                    // that cell; otherwise it keeps whatever the cell already held.
                    resaultBoard[x, y]._ExpandWaysTotal =

                        resaultBoard[x, y]._ExpandDiagLeftWays
                        + resaultBoard[x, y]._ExpandDiagRightWays
                        + resaultBoard[x, y]._ExpandHorizontalWays
                        + resaultBoard[x, y]._ExpandVerticalWays;

                    // Adds the ways total to the four direction costs and a flat 100 for a flagged
                    // winning position. Example: ways total 4, costs 2+3+0+0 and a winning flag
                    // give 109.
                    resaultBoard[x, y]._SumExpandWaysAndCostSum =
                           resaultBoard[x, y]._ExpandWaysTotal
                        + resaultBoard[x, y]._CostDiagLeft
                        + resaultBoard[x, y]._CostDiaglRight
                        + resaultBoard[x, y]._CostHorizontal
                        + resaultBoard[x, y]._CostVertical
                        + (resaultBoard[x, y]._WinningPosition ? 100 : 0);
                }
            }
        }
        #endregion

        #region expand value

        /// <summary>
        /// Looks up and down the tile's column. Cells of the tile's type and empty cells both count
        /// toward a possible line, and an opposing symbol or the edge ends each side. If the line
        /// can reach symbolsToWin, the tile's own cell gets the empty-cell count, the vertical ways
        /// and possibly the winning flag.
        /// </summary>
        private static Board ExpandVertical(int type, Board board, List<Tile> positons, int m_SymbolsToWin)
        {
            int revSymbol = ReverseSymbol(type);

            for (int i = 0; i < positons.Count; i++)
            {
                Tile t = positons[i];
                int winningSymbolCount = 1;
                // Counts the tile plus same-type cells reached on each side before the first empty
                // cell, which is the unbroken run through the tile.
                int winningPosCount = 1;
                // Turned off at the first empty cell so same-type cells beyond a gap do not count
                // toward the unbroken run.
                bool checkPos = true;
                int expandWaysCount = 0;
                bool expandPosUp = false;
                bool expandPosDown = false;

                //vertical check upwards
                for (int index = 1; index < m_SymbolsToWin; index++)
                {
                    //if out of bounds break
                    int sum = t._Y + index;
                    // Going past the top edge ends this side; the downward side is still scanned.
                    if (sum < board._H)
                    {
                        Position p = board.States[t._X, sum];

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            winningSymbolCount++;
                            expandWaysCount++;
                            expandPosUp = true;
                            checkPos = false;
                        }
                        else if (p._Type == type)
                        {
                            winningSymbolCount++;

                            // Example with symbolsToWin 3: a tile with a same-type cell on each
                            // side reaches 3 here; with the pattern tile, empty, same-type it
                            // stays at 1.
                            if (checkPos)
                                winningPosCount++;
                        }
                        else if (p._Type == revSymbol) //if revsymb found no winning is possible
                        {
                            break;
                        }
                    }
                    else   //if out of bounds break
                    {
                        break;
                    }
                }

                // Reset so the downward side gets its own unbroken run counted from the tile.
                checkPos = true;

                //vertical check downwards
                for (int index = 1; index < m_SymbolsToWin; index++)
                {
                    //if out of bounds break
                    int sum = t._Y - index;
                    if (sum >= 0)
                    {
                        Position p = board.States[t._X, sum];

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            expandPosDown = true;
                            winningSymbolCount++;
                            expandWaysCount++;
                            checkPos = false;
                        }
                        else if (p._Type == type)
                        {
                            winningSymbolCount++;

                            if (checkPos)
                                winningPosCount++;
                        }
                        else if (p._Type == revSymbol) //if revsymb found no winning is possible
                        {
                            break;
                        }
                    }
                    else   //if out of bounds break
                    {
                        break;
                    }
                }

                // Counts everything reachable on both sides, so one long open side can pass on its
                // own.
                if (winningSymbolCount >= m_SymbolsToWin)
                {
                    board.States[t._X, t._Y]._ExpandValue += expandWaysCount;
                    // Sets the flag when the unbroken run through the tile equals symbolsToWin
                    // exactly and never clears it, so the flag holds if any direction sets it.
                    board.States[t._X, t._Y]._WinningPosition = board.States[t._X, t._Y]._WinningPosition || winningPosCount == m_SymbolsToWin;

                    board.States[t._X, t._Y]._ExpandVerticalValue += expandWaysCount;
                    // 0, 1 or 2 depending on how many sides had at least one empty cell.
                    board.States[t._X, t._Y]._ExpandVerticalWays = Convert.ToInt32(expandPosUp) + Convert.ToInt32(expandPosDown);

                    // A passing line with no empty cell on either side still counts as one way, so
                    // the value is never 0 once the line passes.
                    if (board.States[t._X, t._Y]._ExpandVerticalWays == 0)
                    {
                        board.States[t._X, t._Y]._ExpandVerticalWays = 1;
                    }
                }
            }

            return board;
        }
        /// <summary>
        /// Same procedure as ExpandVertical along the tile's row, scanning toward larger X first,
        /// then smaller X, and writing the horizontal value and ways.
        /// </summary>
        private static Board ExpandHorizontal(int type, Board board, List<Tile> positons, int m_SymbolsToWin)
        {
            int revSymbol = ReverseSymbol(type);

            for (int i = 0; i < positons.Count; i++)
            {
                Tile t = positons[i];

                int winningSymbolCount = 1;
                int winningPosCount = 1;
                bool checkPos = true;
                int expandWaysCount = 0;
                bool expandPosRight = false;
                bool expandPosLeft = false;

                //horizontal check rightwards
                for (int index = 1; index < m_SymbolsToWin; index++)
                {
                    //if out of bounds break
                    int sum = t._X + index;
                    if (sum < board._W)
                    {
                        Position p = board.States[sum, t._Y];

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            winningSymbolCount++;
                            expandWaysCount++;
                            expandPosRight = true;
                            checkPos = false;
                        }
                        else if (p._Type == type)
                        {
                            winningSymbolCount++;

                            if (checkPos)
                                winningPosCount++;
                        }
                        else if (p._Type == revSymbol)  //if revsymb found no winning is possible
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;    //if out of bounds break
                    }
                }

                // Reset so the leftward side counts its own unbroken run from the tile.
                checkPos = true;

                for (int index = 1; index < m_SymbolsToWin; index++)
                {
                    //if out of bounds break
                    int sum = t._X - index;
                    if (sum >= 0)
                    {
                        Position p = board.States[sum, t._Y];

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            winningSymbolCount++;
                            expandWaysCount++;
                            expandPosLeft = true;
                            checkPos = false;
                        }
                        else if (p._Type == type)
                        {
                            winningSymbolCount++;

                            if (checkPos)
                                winningPosCount++;
                        }
                        else if (p._Type == revSymbol)  //if revsymb found no winning is possible
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;   //if out of bounds break
                    }
                }

                // The tile cell only gains values when the row through it can hold symbolsToWin of
                // the tile's type.
                if (winningSymbolCount >= m_SymbolsToWin)
                {
                    board.States[t._X, t._Y]._ExpandValue += expandWaysCount;
                    // An exact unbroken run on this row also sets the flag that the merge step
                    // turns into a bonus of 100.
                    board.States[t._X, t._Y]._WinningPosition = board.States[t._X, t._Y]._WinningPosition || winningPosCount == m_SymbolsToWin;

                    board.States[t._X, t._Y]._ExpandHorizontalValue += expandWaysCount;
                    board.States[t._X, t._Y]._ExpandHorizontalWays = Convert.ToInt32(expandPosLeft) + Convert.ToInt32(expandPosRight);

                    if (board.States[t._X, t._Y]._ExpandHorizontalWays == 0)
                    {
                        board.States[t._X, t._Y]._ExpandHorizontalWays = 1;
                    }

                }
            }

            return board;
        }
        /// <summary>
        /// Same procedure on the anti-diagonal, toward larger X and smaller Y and then the reverse,
        /// writing the diagonal-left value and ways.
        /// </summary>
        private static Board ExpandDiagonalLeft(int type, Board board, List<Tile> positons, int m_SymbolsToWin)
        {
            int revSymbol = ReverseSymbol(type);

            for (int i = 0; i < positons.Count; i++)
            {
                Tile t = positons[i];

                int winningSymbolCount = 1;
                int expandWaysCount = 0;
                int winningPosCount = 1;
                bool checkPos = true;
                bool expandPosTopLeft = false;
                bool expandPosBottonRight = false;

                for (int index = 1; index < m_SymbolsToWin; index++)
                {
                    //if out of bounds break
                    int x = t._X + index;
                    int y = t._Y - index;

                    // X grows and Y shrinks, so each coordinate is checked against its own bound.
                    if (x < board._W && y >= 0)
                    {
                        Position p = board.States[x, y];

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            winningSymbolCount++;
                            expandWaysCount++;
                            expandPosTopLeft = true;
                            checkPos = false;

                        }
                        else if (p._Type == type)
                        {
                            winningSymbolCount++;
                            if (checkPos)
                                winningPosCount++;
                        }
                        else if (p._Type == revSymbol)  //if revsymb found no winning is possible
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;   //if out of bounds break
                    }
                }

                // Reset so the opposite diagonal side starts a fresh unbroken run count.
                checkPos = true;

                for (int index = 1; index < m_SymbolsToWin; index++)
                {
                    //if out of bounds break
                    int x = t._X - index;
                    int y = t._Y + index;

                    if (y < board._H && x >= 0)
                    {
                        Position p = board.States[x, y];

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            winningSymbolCount++;
                            expandWaysCount++;

                            checkPos = false;
                            expandPosBottonRight = true;
                        }
                        else if (p._Type == type)
                        {
                            winningSymbolCount++;

                            if (checkPos)
                                winningPosCount++;
                        }
                        else if (p._Type == revSymbol)  //if revsymb found no winning is possible
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;   //if out of bounds break
                    }
                }

                // The diagonal-left ways are set only here, so a diagonal that is blocked too
                // early leaves the cell's earlier ways value in place.
                if (winningSymbolCount >= m_SymbolsToWin)
                {
                    board.States[t._X, t._Y]._ExpandValue += expandWaysCount;
                    board.States[t._X, t._Y]._WinningPosition = board.States[t._X, t._Y]._WinningPosition || winningPosCount == m_SymbolsToWin;

                    board.States[t._X, t._Y]._ExpandDiagLeftValue += expandWaysCount;
                    // Adds one for each side that had an empty cell; the branch below turns 0 into
                    // 1.
                    board.States[t._X, t._Y]._ExpandDiagLeftWays = Convert.ToInt32(expandPosBottonRight) + Convert.ToInt32(expandPosTopLeft);

                    if (board.States[t._X, t._Y]._ExpandDiagLeftWays == 0)
                    {
                        board.States[t._X, t._Y]._ExpandDiagLeftWays = 1;
                    }

                }
            }

            return board;
        }
        /// <summary>
        /// Same procedure on the main diagonal, toward larger X and Y and then smaller X and Y,
        /// writing the diagonal-right value and ways.
        /// </summary>
        private static Board ExpandDiagonalRight(int type, Board board, List<Tile> positons, int m_SymbolsToWin)
        {
            int revSymbol = ReverseSymbol(type);

            for (int i = 0; i < positons.Count; i++)
            {
                Tile t = positons[i];

                int winningSymbolCount = 1;
                int expandWaysCount = 0;
                int winningPosCount = 1;
                bool checkPos = true;
                bool expandPosTopRight = false;
                bool expandPosBottomLeft = false;

                //diagonal right upwards check
                for (int index = 1; index < m_SymbolsToWin; index++)
                {
                    //if out of bounds break
                    int x = t._X + index;
                    int y = t._Y + index;

                    // Both coordinates grow, so both upper bounds apply.
                    if (x < board._W && y < board._H)
                    {
                        Position p = board.States[x, y];

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            expandWaysCount++;
                            winningSymbolCount++;

                            checkPos = false;
                            expandPosTopRight = true;
                        }
                        else if (p._Type == type)
                        {
                            winningSymbolCount++;

                            if (checkPos)
                                winningPosCount++;
                        }
                        else if (p._Type == revSymbol)  //if revsymb found no winning is possible
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;   //if out of bounds break
                    }

                }

                // Reset so the run toward smaller coordinates is counted from the tile again.
                checkPos = true;

                //diagonal right downtwards check
                for (int index = 1; index < m_SymbolsToWin; index++)
                {
                    //if out of bounds break
                    int x = t._X - index;
                    int y = t._Y - index;

                    if (y >= 0 && x >= 0)
                    {
                        Position p = board.States[x, y];

                        if (p._Type == Tile.TYPE_NONE)
                        {
                            winningSymbolCount++;
                            expandWaysCount++;

                            expandPosBottomLeft = true;
                            checkPos = false;
                        }
                        else if (p._Type == type)
                        {
                            winningSymbolCount++;

                            if (checkPos)
                                winningPosCount++;
                        }
                        else if (p._Type == revSymbol)  //if revsymb found no winning is possible
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;   //if out of bounds break
                    }
                }

                // Adds this direction's empty-cell count to the shared expand value and sets the
                // diagonal-right fields only when the diagonal has room for a line.
                if (winningSymbolCount >= m_SymbolsToWin)
                {
                    board.States[t._X, t._Y]._ExpandValue += expandWaysCount;
                    board.States[t._X, t._Y]._WinningPosition = board.States[t._X, t._Y]._WinningPosition || winningPosCount == m_SymbolsToWin;

                    board.States[t._X, t._Y]._ExpandDiagRightValue += expandWaysCount;
                    board.States[t._X, t._Y]._ExpandDiagRightWays = Convert.ToInt32(expandPosBottomLeft) + Convert.ToInt32(expandPosTopRight);

                    if (board.States[t._X, t._Y]._ExpandDiagRightWays == 0)
                    {
                        board.States[t._X, t._Y]._ExpandDiagRightWays = 1;
                    }
                }
            }
            return board;
        }
        #endregion
        
        /// <summary>
        /// Returns true as soon as any cell of playerSymbol has a path of value at least
        /// sysmbolstoWin in any of the four directions, and false if none does or the player has no
        /// cells. The gap-filling step of each Get* method adds at least one miss before it can add
        /// a symbol, so only an unbroken run of sysmbolstoWin or more reaches the threshold.
        /// </summary>
        public static bool IsWinPosition(Board board, int sysmbolstoWin, int playerSymbol)
        {
            // Checks every one of the player's cells, so a run is found from whichever of its
            // cells comes first.
            List<Position> pps = board.GetPlayerPositions(playerSymbol);

            foreach (Position pos in pps)
            {
                Path tempPath = GetVertical(board, playerSymbol, pos, sysmbolstoWin);

                if (tempPath._Value >= sysmbolstoWin)
                    return true;

                tempPath = GetHorizontal(board, playerSymbol, pos, sysmbolstoWin);

                if (tempPath._Value >= sysmbolstoWin)
                    return true;

                tempPath = GetDiagonalOne(board, playerSymbol, pos, sysmbolstoWin);

                if (tempPath._Value >= sysmbolstoWin)
                    return true;

                tempPath = GetDiagonalTwo(board, playerSymbol, pos, sysmbolstoWin);

                if (tempPath._Value >= sysmbolstoWin)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Scores how close playerSymbol is to a line. It takes the best path value in each of the
        /// four directions, scales the two diagonals by 1.141f and keeps the largest. Any score
        /// that reaches sysmbolstoWin becomes a fixed 100 or 114.1.
        /// </summary>
        public static float GetPositionValue(Board board, int sysmbolstoWin, int playerSymbol)
        {
            List<Position> ppOuter = board.GetPlayerPositions(playerSymbol);
            // Holds at most one maximum per direction; equal maxima collapse into one entry, which
            // does not change the final Max.
            HashSet<float> hash = new HashSet<float>();


            List<Path> checkedHor = new List<Path>();

            List<Path> checkedVert = new List<Path>();

            List<Path> checkedDiag1 = new List<Path>();

            List<Path> checkedDiag2 = new List<Path>();

            foreach (Position pp in ppOuter)
            {
                // Skips a cell already in a path found for this direction, including cells added
                // across gaps, so each run is scored once per direction.
                if (!checkedHor.Any(x => x._Positions.Contains(pp)))
                    checkedHor.Add(GetHorizontal(board, playerSymbol, pp, sysmbolstoWin));

                if (!checkedVert.Any(x => x._Positions.Contains(pp)))
                    checkedVert.Add(GetVertical(board, playerSymbol, pp, sysmbolstoWin));

                if (!checkedDiag1.Any(x => x._Positions.Contains(pp)))
                    checkedDiag1.Add(GetDiagonalOne(board, playerSymbol, pp, sysmbolstoWin));

                if (!checkedDiag2.Any(x => x._Positions.Contains(pp)))
                    checkedDiag2.Add(GetDiagonalTwo(board, playerSymbol, pp, sysmbolstoWin));
            }

            if (checkedHor.Any())
                hash.Add(checkedHor.Max(x => x._Value));

            if (checkedVert.Any())
                hash.Add(checkedVert.Max(x => x._Value));

            // Diagonal maxima are scaled up, so a diagonal of the same length outranks a straight
            // line; 2 in a diagonal gives 2.282.
            if (checkedDiag1.Any())
                hash.Add(checkedDiag1.Max(x => x._Value) * 1.141f);

            if (checkedDiag2.Any())
                hash.Add(checkedDiag2.Max(x => x._Value) * 1.141f);

            // A player with no cells gives no entries and a score of 0.
            float maxVal = !hash.Any() ? 0 : hash.Max();

            // The remainder separates the cases. With sysmbolstoWin 3, a straight run of 3 gives 3
            // % 3 = 0 and returns 100. A diagonal run of 3 gives 3.423 % 3 = 0.423 and returns
            // 114.1, as does a straight run of 4. A best value of 2.282 is below 3 and is returned
            // as is.
            return maxVal >= sysmbolstoWin ? (maxVal % sysmbolstoWin > 0 ? 114.1f : 100f) : maxVal;

        }

        /// <summary>
        /// Swaps cross and circle; any other value, including the empty type, comes back unchanged.
        /// </summary>
        public static int ReverseSymbol(int symbol)
        {
            if (symbol == Tile.TYPE_CROSS)
                symbol = Tile.TYPE_CIRCLE;
            else if (symbol == Tile.TYPE_CIRCLE)
                symbol = Tile.TYPE_CROSS;

            return symbol;
        }

        /// <summary>
        /// Measures the player's run on the anti-diagonal through position. It counts the unbroken
        /// run first, sorts it by X, and then reaches past the smaller-X end toward larger Y,
        /// counting player cells and treating other cells as misses. Misses are allowed while fewer
        /// than symbolsToWin minus the current count. Only if that end hits an edge or opponent
        /// does it continue from the larger-X end, keeping the misses already used. Both ends
        /// blocked returns value 0.
        /// </summary>
        public static Path GetDiagonalOne(Board board, int playerSymbol, Position position, int symbolsToWin)
        {
            int val = 1;

            int x = position._X + 1;
            int y = position._Y - 1;
            Path path = new Path();
            path._Positions.Add(position);

            // Extends the unbroken run toward larger X and smaller Y; the position itself was
            // already counted as 1.
            while (x < board._W && y >= 0 && board[x, y]._Type == playerSymbol)
            {
                val++;
                path._Positions.Add(board[x, y]);
                ++x;
                --y;
            }

            // Then extends the same run toward smaller X and larger Y.
            x = position._X - 1;
            y = position._Y + 1;

            while (x >= 0 && y < board._H && board[x, y]._Type == playerSymbol)
            {
                val++;
                path._Positions.Add(board[x, y]);
                --x;
                ++y;
            }

            if (path._Positions.Count > 0)
            {
                // Sorting by X makes First the end with the smallest X, which the gap-filling pass
                // starts beyond.
                path._Positions = path._Positions.OrderBy(p => p._X).ToList();

                int missCounter = 0;
                bool exceedUp = false;
                bool exceedDown = false;

                x = path._Positions.First()._X - 1;
                y = path._Positions.First()._Y + 1;

                // Once the run is at least symbolsToWin long this bound is zero or negative, so
                // the loop does not run and neither end is marked blocked.
                while (missCounter < symbolsToWin - val)
                {
                    if (y >= board._H || x < 0 || board[x, y]._Type == ReverseSymbol(playerSymbol))
                    {
                        // Marks the smaller-X end as blocked; only then is the other end examined.
                        exceedUp = true;
                        break;
                    }

                    if (board[x, y]._Type == playerSymbol)
                    {
                        val++;
                        path._Positions.Add(board[x, y]);
                    }
                    else
                        missCounter++;

                    --x;
                    ++y;

                }

                if (exceedUp)
                {
                    // Sorted again because cells added by the first pass were appended out of
                    // order; the largest X is still the far end of the original run.
                    x = path._Positions.OrderBy(p => p._X).Last()._X + 1;
                    y = path._Positions.OrderBy(p => p._X).Last()._Y - 1;

                    while (missCounter < symbolsToWin - val)
                    {
                        if (y < 0 || x >= board._W || board[x, y]._Type == ReverseSymbol(playerSymbol))
                        {
                            exceedDown = true;
                            break;
                        }

                        if (board[x, y]._Type == playerSymbol)
                        {
                            val++;

                            path._Positions.Add(board[x, y]);
                        }
                        else
                            missCounter++;

                        ++x;
                        --y;

                    }
                }

                // Zero means both ends hit an edge or an opposing symbol before the miss budget
                // ran out.
                if (exceedUp)
                {
                    if (exceedDown)
                    {
                        val = 0;
                    }
                }
            }

            path._Value = val;

            return path;
        }

        /// <summary>
        /// Same procedure as GetDiagonalOne on the main diagonal: it counts the unbroken run
        /// through position, then reaches past the smaller-X end toward smaller X and Y. If that
        /// end is blocked it continues past the larger-X end toward larger X and Y, and it returns
        /// 0 when both ends are blocked.
        /// </summary>
        public static Path GetDiagonalTwo(Board board, int playerSymbol, Position position, int symbolsToWin)
        {
            int val = 1;

            int x = position._X + 1;
            int y = position._Y + 1;
            Path path = new Path();
            path._Positions.Add(position);

            // Extends toward larger X and Y while the cells hold playerSymbol.
            while (x < board._W && y < board._H && board[x, y]._Type == playerSymbol)
            {
                val++;
                path._Positions.Add(board[x, y]);
                ++x; ++y;
            }

            x = position._X - 1;
            y = position._Y - 1;

            while (x >= 0 && y >= 0 && board[x, y]._Type == playerSymbol)
            {
                ++val;
                path._Positions.Add(board[x, y]);
                --x; --y;
            }

            if (path._Positions.Count > 0)
            {
                path._Positions = path._Positions.OrderBy(p => p._X).ToList();

                int missCounter = 0;
                bool exceedUp = false;
                bool exceedDown = false;

                // Starts one step beyond the smallest-X end of the run, moving further toward
                // smaller X and Y.
                x = path._Positions.First()._X - 1;
                y = path._Positions.First()._Y - 1;

                // Each empty cell uses one miss and each player cell raises val, which tightens
                // the bound; the loop ends when misses reach symbolsToWin minus val.
                while (missCounter < symbolsToWin - val)
                {
                    if (y < 0 || x < 0 || board[x, y]._Type == ReverseSymbol(playerSymbol))
                    {
                        exceedUp = true;
                        break;
                    }

                    if (board[x, y]._Type == playerSymbol)
                    {
                        val++;
                        path._Positions.Add(board[x, y]);
                    }
                    else
                        missCounter++;

                    --x;
                    --y;

                }

                if (exceedUp)
                {
                    // Re-sorted because cells appended in the first pass break the earlier order.
                    x = path._Positions.OrderBy(p => p._X).Last()._X + 1;
                    y = path._Positions.OrderBy(p => p._X).Last()._Y + 1;

                    while (missCounter < symbolsToWin - val)
                    {
                        if (y >= board._H || x >= board._W || board[x, y]._Type == ReverseSymbol(playerSymbol))
                        {
                            exceedDown = true;
                            break;
                        }

                        if (board[x, y]._Type == playerSymbol)
                        {
                            val++;

                            path._Positions.Add(board[x, y]);
                        }
                        else
                            missCounter++;

                        ++x;
                        ++y;

                    }
                }

                // Both ends blocked gives 0, so GetPositionValue ignores this diagonal unless
                // another path is better.
                if (exceedUp)
                {
                    if (exceedDown)
                    {
                        val = 0;
                    }
                }

            }

            path._Value = val;
            return path;
        }

        /// <summary>
        /// Measures the player's run in position's column. It counts the unbroken run, then reaches
        /// past the smallest-Y end toward smaller Y, treating non-player cells as misses. If that
        /// end hits the edge or an opponent before the miss budget is used, it continues past the
        /// largest-Y end. Value is 0 when both ends are blocked.
        /// </summary>
        public static Path GetVertical(Board board, int playerSymbol, Position position, int sysmbolstoWin)
        {
            int val = 1;

            Path path = new Path();

            path._Positions.Add(position);

            // Counts consecutive player cells toward larger Y, stopping at the first other cell or
            // the edge.
            for (int i = position._Y + 1; i < board._H; i++)
            {
                if (board[position._X, i]._Type == playerSymbol)
                {
                    val++;
                    path._Positions.Add(board[position._X, i]);
                }
                else
                    break;
            }

            for (int i = position._Y - 1; i >= 0; i--)
            {
                if (board[position._X, i]._Type == playerSymbol)
                {
                    val++;
                    path._Positions.Add(board[position._X, i]);
                }
                else
                    break;
            }

            if (path._Positions.Count > 0)
            {
                // Sorting by Y makes First the smallest-Y end of the run, where the gap-filling
                // pass starts.
                path._Positions = path._Positions.OrderBy(x => x._Y).ToList();

                int symbolsMiss = 0;
                // Starts as blocked when the run already touches row 0 and is shorter than needed;
                // the loop below would set it anyway on its first check.
                bool wall = path._Positions.First()._Y - 1 < 0 && sysmbolstoWin - val > 0;
                bool wall2 = false;
                int yUp = path._Positions.First()._Y - 1;
                // Example with sysmbolstoWin 4, player cells at y=2 and y=3 and an empty cell at
                // y=1: val is 2, the y=1 miss makes the count 1, and the bound 1 < 2 lets it look
                // at y=0; a player cell there raises val to 3 and stops the loop.
                while (symbolsMiss < (sysmbolstoWin - val))
                {
                    if (yUp < 0 || board[position._X, yUp]._Type == ReverseSymbol(playerSymbol))
                    {
                        wall = true;
                        break;
                    }

                    if (board[position._X, yUp]._Type == playerSymbol)
                    {
                        ++val;
                        path._Positions.Add(board[position._X, yUp]);
                    }
                    else
                        symbolsMiss++;

                    yUp--;
                }

                // Only a blocked smaller-Y end makes the larger-Y end get examined; otherwise the
                // value stands with what was found.
                if (wall)
                {
                    // Starts as blocked when the run's top cell is on the last row and misses
                    // remain.
                    wall2 = path._Positions.OrderBy(x => x._Y).Last()._Y + 1 >= board._H && symbolsMiss < (sysmbolstoWin - val);
                    int yDown = path._Positions.OrderBy(x => x._Y).Last()._Y + 1;
                    // The miss count carries over from the first pass, so both sides together
                    // share one budget of sysmbolstoWin minus val.
                    while (symbolsMiss < (sysmbolstoWin - val))
                    {
                        if (yDown >= board._H || board[position._X, yDown]._Type == ReverseSymbol(playerSymbol))
                        {
                            wall2 = true;
                            break;
                        }

                        if (board[position._X, yDown]._Type == playerSymbol)
                        {
                            ++val;
                            path._Positions.Add(board[position._X, yDown]);
                        }
                        else
                            symbolsMiss++;

                        yDown++;
                    }
                }

                // Both ends blocked before the budget was used gives 0.
                if (wall)
                {
                    if (wall2)
                    {
                        val = 0;
                    }
                }
            }

            path._Value = val;

            return path;
        }

        /// <summary>
        /// Measures the player's run in position's row the same way as GetVertical, first beyond
        /// the smallest-X end and then, only if that end is blocked, beyond the largest-X end.
        /// Example with sysmbolstoWin 4, width 5, row O, empty, X, X, O and position at x=2: val is
        /// 2, x=1 uses a miss, x=0 is an O, and x=4 is an O, so both ends are blocked and the value
        /// is 0.
        /// </summary>
        public static Path GetHorizontal(Board board, int playerSymbol, Position position, int sysmbolstoWin)
        {
            int val = 1;

            Path path = new Path();

            path._Positions.Add(position);

            // Counts consecutive player cells to the right of position, stopping at the first
            // other cell or the edge.
            for (int i = position._X + 1; i < board._W; i++)
            {
                if (board[i, position._Y]._Type == playerSymbol)
                {
                    val++;
                    path._Positions.Add(board[i, position._Y]);
                }
                else
                    break;
            }

            for (int i = position._X - 1; i >= 0; i--)
            {
                if (board[i, position._Y]._Type == playerSymbol)
                {
                    val++;
                    path._Positions.Add(board[i, position._Y]);
                }
                else
                    break;
            }

            if (path._Positions.Count > 0)
            {
                // After sorting, First is the leftmost cell of the run.
                path._Positions = path._Positions.OrderBy(x => x._X).ToList();

                int symbolsMiss = 0;
                bool wall = false;
                bool wall2 = false;

                int xLeft = path._Positions.First()._X - 1;
                // Moves left from the run, counting player cells into val and other non-opponent
                // cells as misses, until the misses reach sysmbolstoWin minus val.
                while (symbolsMiss < (sysmbolstoWin - val))
                {
                    if (xLeft < 0 || board[xLeft, position._Y]._Type == ReverseSymbol(playerSymbol))
                    {
                        wall = true;
                        break;
                    }

                    if (board[xLeft, position._Y]._Type == playerSymbol)
                    {
                        val++;
                        path._Positions.Add(board[xLeft, position._Y]);
                    }
                    else
                        symbolsMiss++;

                    xLeft--;
                }

                // The right side is examined only if the left side hit the edge or an opponent
                // first.
                if (wall)
                {
                    // Re-sorts because left-side cells were appended; the largest X is the right
                    // end of the original run.
                    int xRight = path._Positions.OrderBy(x => x._X).Last()._X + 1;
                    while (symbolsMiss < (sysmbolstoWin - val))
                    {
                        if (xRight >= board._W || board[xRight, position._Y]._Type == ReverseSymbol(playerSymbol))
                        {
                            wall2 = true;
                            break;
                        }

                        if (board[xRight, position._Y]._Type == playerSymbol)
                        {
                            val++;
                            path._Positions.Add(board[xRight, position._Y]);
                        }
                        else
                            symbolsMiss++;

                        xRight++;
                    }
                }

                // Zero means the row was blocked on both sides before the miss budget ran out.
                if (wall)
                {
                    if (wall2)
                    {
                        val = 0;
                    }
                }
            }

            path._Value = val;

            return path;
        }
    }
}
