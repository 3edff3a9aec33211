/*
 * Scores a rectangular tic-tac-toe board for an AI and picks moves from it. Board owns a grid of
 * Position cells indexed [x, y]; other code fills each cell's cost and expansion fields, and the
 * query methods here read them. Every query starts from GetEmptyPositions, which yields cells in
 * row-major order, so the stable LINQ sorts keep that order among ties. The picker methods sort by
 * a score, keep the cells whose score is within 0.01 of the top one (IsEq), and choose among them
 * with RandomFromList, returning null when nothing qualifies.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.ai
{
    public class Board
    {
        /// <summary>
        /// Width and height of the grid; every loop treats _W as the x (first) index and _H as the
        /// y (second) index.
        /// </summary>
        public int _W, _H;
        private Position[,] m_States;

        /// <summary>
        /// Builds a w by h board of empty cells, each knowing its own coordinates and starting with
        /// a zero cost sum.
        /// </summary>
        public Board(int w, int h)
        {    
            _W = w;
            _H = h;
            States = new Position[w, h];

            // Rows are the outer loop, but the array is indexed [column, row], matching the [x, y]
            // indexer.
            for (int i = 0; i < h; i++)    
                for (int j = 0; j < w; j++)
                {
                    States[j, i] = new Position();
                    States[j, i]._X = j;
                    States[j, i]._Y = i;
                    States[j, i]._Type = (int)Tile.TYPE_NONE;
                    States[j, i]._CostSum = 0;
                }
        }

        /// <summary>
        /// Copies another board's size and fills a new array with each source cell's Clone(), so
        /// the copy gets its own cell objects rather than sharing the source's array.
        /// </summary>
        public Board(Board board)
        {
            this._W = board._W;
            this._H = board._H;
            States = new Position[_W, _H];

            for (int i = 0; i < _H; i++)
                for (int j = 0; j < _W; j++)
                    States[j, i] = board[j, i].Clone();
      
        }

        public Position[,] States
        {
            get { return m_States; }
            set { m_States = value; }
        }

        /// <summary>
        /// Combines two boards cell by cell using Position's + operator; both boards must have the
        /// same width and height, otherwise an InvalidEnumArgumentException is thrown.
        /// </summary>
        public static Board operator +(Board c1, Board c2)
        {
            if (c1._W == c2._W && c1._H == c2._H)
            {
                // A fresh board is built first so every slot exists before being replaced by the
                // combined cell.
                Board result = new Board(c1._W, c1._H);
                for (int i = 0; i < result._H; i++)
                    for (int j = 0; j < result._W; j++)
                        result[j, i] = c1[j, i] + c2[j, i];
                return result;
            }
            throw new InvalidEnumArgumentException("The Boards have different sizes");
        }

        /// <summary>
        /// Same shape check and cell-by-cell walk as operator +, but uses Position's - operator on
        /// each pair of cells.
        /// </summary>
        public static Board operator -(Board c1, Board c2)
        {
            if (c1._W == c2._W && c1._H == c2._H)
            {
                Board result = new Board(c1._W, c1._H);
                for (int i = 0; i < result._H; i++)
                    for (int j = 0; j < result._W; j++)
                        result[j, i] = c1[j, i] - c2[j, i];
                return result;
            }
            throw new InvalidEnumArgumentException("The Boards have different sizes");
        }

        /// <summary>
        /// Resets every cell to empty and zeroes all of its cost and expansion fields in place; _X
        /// and _Y are left as they are, so cells keep their coordinates.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < this._H; i++)
                for (int j = 0; j < this._W; j++)
                {
                    this.States[j, i]._Type = (int)Tile.TYPE_NONE;
                    this.States[j, i]._ExpandValue = 0;
                    this.States[j, i]._ExpandDiagLeftValue = 0;
                    this.States[j, i]._ExpandDiagRightValue = 0;
                    this.States[j, i]._ExpandHorizontalValue = 0;
                    this.States[j, i]._ExpandVerticalValue = 0;
                    this.States[j, i]._CostSum = 0;
                    this.States[j, i]._CostDiagLeft = 0;
                    this.States[j, i]._CostDiaglRight = 0;
                    this.States[j, i]._CostVertical = 0;
                    this.States[j, i]._CostHorizontal = 0;
                    this.States[j, i]._CostDiagLeftBasic = 0;
                    this.States[j, i]._CostDiagRightBasic = 0;
                    this.States[j, i]._ExpandDiagLeftWays = 0;
                    this.States[j, i]._ExpandDiagRightWays = 0;
                    this.States[j, i]._ExpandVerticalWays = 0;
                    this.States[j, i]._ExpandHorizontalWays = 0;
                    this.States[j, i]._ExpandWaysTotal = 0;
                    this.States[j, i]._SumExpandWaysAndCostSum = 0;
                }
        }

        /// <summary>
        /// Direct access to a cell by column x and row y; indices outside the grid throw
        /// IndexOutOfRangeException from the array.
        /// </summary>
        public Position this[int x, int y]
        {
            get
            {
                return States[x, y];
            }
            set { States[x, y] = value; }
        }


        /// <summary>
        /// Picks a cell from per-direction costs, preferring lines that can still grow two ways
        /// over one way. The four lists hold the same empty cells, each sorted by a different
        /// direction's cost, so index i visits four possibly different cells. A cell enters a
        /// candidate list once per direction whose cost is non-zero and whose ways count is 1 or 2.
        /// </summary>
        public Position GetPositionsByCostFiterOneWaySumRandom()
        {
            List<SortPositionHelper> twoWayExpansion = new List<SortPositionHelper>();
            List<SortPositionHelper> oneWayExpansion = new List<SortPositionHelper>();
            var positionsByCostDiagLeftBasic = GetPositionsByCostDiagLeftBasic();
            var positionsByCostDiagRightBasic = GetPositionsByCostDiagRightBasic();
            var positionsByCostVertical = GetPositionsByCostVertical();
            var positionsByCostHorizontal = GetPositionsByCostHorizontal();
            for (int i = 0; i < positionsByCostDiagLeftBasic.Count; i++)
            {
                var u = positionsByCostDiagLeftBasic[i];
                var v = positionsByCostDiagRightBasic[i];
                var w = positionsByCostVertical[i];
                var x = positionsByCostHorizontal[i];

                // Diagonal costs are weighted by 1.414, so a diagonal cost of 2 scores 2.828 and
                // outranks a vertical cost of 2.8 but not one of 3.
                if (u._CostDiagLeftBasic != 0)
                {
                    if (u._ExpandDiagLeftWays == 1)
                        oneWayExpansion.Add(new SortPositionHelper(u, u._CostDiagLeftBasic * 1.414f));
                    else if (u._ExpandDiagLeftWays == 2)
                        twoWayExpansion.Add(new SortPositionHelper(u, u._CostDiagLeftBasic * 1.414f));
                }

                if (v._CostDiagRightBasic != 0)
                {
                    if (v._ExpandDiagRightWays == 1)
                        oneWayExpansion.Add(new SortPositionHelper(v, v._CostDiagRightBasic * 1.414f));
                    else if (v._ExpandDiagRightWays == 2)
                        twoWayExpansion.Add(new SortPositionHelper(v, v._CostDiagRightBasic * 1.414f));
                }
                if (w._CostVertical != 0)
                {
                    if (w._ExpandVerticalWays == 1)
                        oneWayExpansion.Add(new SortPositionHelper(w, w._CostVertical));
                    else if (w._ExpandVerticalWays == 2)
                        twoWayExpansion.Add(new SortPositionHelper(w, w._CostVertical));
                }
                if (x._CostHorizontal != 0)
                {
                    if (x._ExpandHorizontalWays == 1)
                        oneWayExpansion.Add(new SortPositionHelper(x, x._CostHorizontal));
                    else if (x._ExpandHorizontalWays == 2)
                        twoWayExpansion.Add(new SortPositionHelper(x, x._CostHorizontal));
                }
            }

            // After sorting descending, only entries within 0.01 of the best sort value survive,
            // e.g. 3.0, 2.995, 2.5 keeps the first two.
            twoWayExpansion = twoWayExpansion.OrderByDescending(x => x._SortValue).ToList();
            twoWayExpansion = SortPositionHelper.SelectItemWithBestSameSortValue(twoWayExpansion);

            oneWayExpansion = oneWayExpansion.OrderByDescending(x => x._SortValue).ToList();
            oneWayExpansion = SortPositionHelper.SelectItemWithBestSameSortValue(oneWayExpansion);

            // Two-way candidates win whenever any exist; one-way ones are used only as a fallback,
            // and null means no direction had a non-zero cost with one or two ways.
            if (twoWayExpansion.Count == 0)
            {
                if (oneWayExpansion.Count == 0)
                    return null;
                Log.Debug("GetPositionsByCostFiterOneWaySumRandom", " random z one Way");
                // The one-way ties are narrowed again by each cell's _SumExpandWaysAndCostSum,
                // keeping those within 0.01 of the highest before the random pick.
                oneWayExpansion = new List<SortPositionHelper>(oneWayExpansion.OrderByDescending(x => x._Position._SumExpandWaysAndCostSum));
                oneWayExpansion = SortPositionHelper.SelectItemWithBestSameCostSum(oneWayExpansion);

                return oneWayExpansion.RandomFromList()._Position;
            }
            Log.Debug("GetPositionsByCostFiterOneWaySumRandom", " random z two Way");
            return twoWayExpansion.RandomFromList()._Position;
        }

        /// <summary>
        /// Returns a random empty cell among those whose _CostSum ties the highest, or null when
        /// the board has no empty cells.
        /// </summary>
        public Position GetPositionsByCostSumRandom()
        {
            var positions = GetPositionsByCostSum();
            if (positions.Count == 0)
                return null;

            var maxValue = positions[0]._CostSum;
            var bestPosition = new List<Position>();
            // The list is sorted descending, so the scan can stop at the first cell that no longer
            // ties the maximum.
            for (int i = 0; i < positions.Count; i++)
            {
                var position = positions[i];
                if (IsEq(position._CostSum, maxValue))
                    bestPosition.Add(position);
                else
                    break;
            }
            // The same tie set is computed a second way and compared, with any mismatch only
            // logged; the manually built list is the one used.
            var newList = SelectItemWithBestSameValue(positions, x => x._CostSum);

            CheckpositionsAreCorrect(bestPosition, newList, "GetPositionsByCostSumRandom()");

            return bestPosition.RandomFromList();
        }

        /// <summary>
        /// Like GetPositionsByCostSumRandom but ranks by _SumExpandWaysAndCostSum, and also returns
        /// null when the best score is within 0.01 of zero, so a board with no useful cell gives no
        /// move.
        /// </summary>
        public Position GetPositionsByExpansionSumRandom()
        {
            var positions = GetSumExpandWaysAndCostSumAdvanced();
            if (positions.Count == 0)
                return null;

            var maxValue = positions[0]._SumExpandWaysAndCostSum;
            if (IsEq(maxValue, 0))
                return null;
            var bestPosition = new List<Position>();
            for (int i = 0; i < positions.Count; i++)
            {
                var position = positions[i];
                if (IsEq(position._SumExpandWaysAndCostSum, maxValue))
                    bestPosition.Add(position);
                else
                    break;
            }
            var newList = SelectItemWithBestSameValue(positions, x => x._SumExpandWaysAndCostSum);

            CheckpositionsAreCorrect(bestPosition, newList, "GetPositionsByExpansionSumRandom()");
            return bestPosition.RandomFromList();
        }

        /// <summary>
        /// Returns the items whose value is within 0.01 of the first item's value; it only gives
        /// the top ties when the list is already sorted descending, and an empty list gives an
        /// empty result.
        /// </summary>
        public static List<Position> SelectItemWithBestSameValue(List<Position> items, System.Func<Position, float> comparsionValue)
        {
            if (items.Any() == false)
                return new List<Position>();
            var firstValue = comparsionValue(items[0]);

            return items.Where(x => IsEq(comparsionValue(x), firstValue)).ToList();
        }

        /// <summary>
        /// Empty cells sorted by _SumExpandWaysAndCostSum, optionally trimmed to the top maxDif
        /// distinct values and then to a leading fraction of the list. With the defaults nothing is
        /// removed.
        /// </summary>
        public List<Position> GetSumExpandWaysAndCostSumAdvanced(float removeFromPercentRange = 0, int maxDif = int.MaxValue)
        {
            List<Position> positions = GetEmptyPositions().OrderByDescending(x => x._SumExpandWaysAndCostSum).ToList();
            int level = 0;
            // The starting marker is a random number in [-1, 0], which the first cell's score
            // normally differs from, so the first cell opens level 1.
            float selectedValue = Random.value * (-1);
            for (int i = 0; i < positions.Count; i++)
            {
                var currentPosition = positions[i];
                // Levels count distinct exact values, not IsEq ties: scores 5, 5, 3, 2 get levels
                // 1, 1, 2, 3, and with maxDif 2 the cell scoring 2 is removed.
                if (selectedValue != currentPosition._SumExpandWaysAndCostSum)
                {
                    level++;
                    selectedValue = currentPosition._SumExpandWaysAndCostSum;
                }
                if (level > maxDif)
                    positions.RemoveAt(i--);
            }
            if (removeFromPercentRange > 0 && positions.Count > 0)
            {
                var maxPosition = positions[0];
                // Cuts the list from index (Count - 1) * fraction onward, e.g. 5 cells at 0.5
                // gives start 2 and keeps the top 2. A small fraction can give start 0 and empty
                // the list, so the top cell is put back.
                int start = (int)((positions.Count - 1) * removeFromPercentRange);
                positions.RemoveRange(start, positions.Count - start);
                if (positions.Count == 0)
                    positions.Add(maxPosition);
            }

            // The same filtering is recomputed through GetPositionsByLimitations and compared;
            // only a log line results if they differ.
            var ret = GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum, removeFromPercentRange, maxDif);
            CheckpositionsAreCorrect(positions, ret, $"GetSumExpandWaysAndCostSumAdvanced({removeFromPercentRange},{maxDif})");
            return positions;
        }


        /// <summary>
        /// Same level and fraction filtering as GetSumExpandWaysAndCostSumAdvanced, but ranked by
        /// _CostSum.
        /// </summary>
        public List<Position> GetPositionsByCostSumAdvanced(float removeFromPercentRange = 0, int maxDif = int.MaxValue)
        {
            List<Position> positions = GetEmptyPositions().OrderByDescending(x => x._CostSum).ToList();
            int level = 0;
            float selectedValue = Random.value * (-1);
            for (int i = 0; i < positions.Count; i++)
            {
                var currentPosition = positions[i];
                if (selectedValue != currentPosition._CostSum)
                {
                    level++;
                    selectedValue = currentPosition._CostSum;
                }
                if (level > maxDif)
                    positions.RemoveAt(i--);
            }
            if (removeFromPercentRange > 0 && positions.Count > 0)
            {
                var maxPosition = positions[0];
                int start = (int)((positions.Count - 1) * removeFromPercentRange);
                positions.RemoveRange(start, positions.Count - start);
                if (positions.Count == 0)
                    positions.Add(maxPosition);
            }

            var ret = GetPositionsByLimitations(x => x._CostSum, removeFromPercentRange, maxDif);
            CheckpositionsAreCorrect(positions, ret, $"GetPositionsByCostSumAdvanced({removeFromPercentRange},{maxDif})");
            return positions;
        }

        /// <summary>
        /// General form of the two Advanced methods for any float property: sort empty cells
        /// descending, keep cells up to maxDif distinct values, then apply the fraction cut.
        /// </summary>
        public List<Position> GetPositionsByLimitations(System.Func<Position, float> property, float removeStartingPercentRange = 0, int maxDif = int.MaxValue)
        {
            List<Position> positions = GetEmptyPositions().OrderByDescending(property).ToList();
            // Level filtering is skipped entirely for the default int.MaxValue, since no count of
            // levels could exceed it.
            if (maxDif != int.MaxValue)
            {
                List<Position> positionsToSort = new List<Position>();
                int level = 0;
                float selectedValue = Random.value * (-1);
                foreach (var position in positions)
                {
                    if (property(position) != selectedValue)
                    {
                        level++;
                        selectedValue = property(position);
                    }
                    // Because the list is sorted, the first cell past the level limit ends the
                    // scan; every later cell would also exceed it.
                    if (level > maxDif)
                        break;
                    positionsToSort.Add(position);
                }
                // Re-sorting an already sorted subset with a stable sort leaves its order
                // unchanged.
                positions = positionsToSort.OrderByDescending(property).ToList();
            }

            if (removeStartingPercentRange > 0 && positions.Any())
            {
                var maxPosition = positions[0];
                int start = (int)((positions.Count - 1) * removeStartingPercentRange);
                positions.RemoveRange(start, positions.Count - start);
                if (positions.Count == 0)
                    positions.Add(maxPosition);
            }


            return positions;
        }
        /// <summary>
        /// Logs a message naming the caller when the two lists differ in length or, position by
        /// position, in _SumExpandWaysAndCostSum; it never changes either list.
        /// </summary>
        private static void CheckpositionsAreCorrect(List<Position> posistons, List<Position> positionsNew, string method)
        {
            if (posistons.Count != positionsNew.Count)
            {
                Log.Debug("Positions are not equal!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!  "+ method);
                return;
            }
            for (int i = 0; i < posistons.Count; i++)
            {
                if (posistons[i]._SumExpandWaysAndCostSum != positionsNew[i]._SumExpandWaysAndCostSum)
                    Log.Debug("Positions are not equal!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!  "+ method);
            }
        }

        /// <summary>
        /// Each of these getters returns the empty cells sorted descending by one score field, with
        /// row-major order kept among equal scores.
        /// </summary>
        public List<Position> GetPositionsByCostSum()
        {
            return GetEmptyPositions().OrderByDescending(x => x._CostSum).ToList();
        }
        public List<Position> GetPositionsByCostVertical()
        {
            return GetEmptyPositions().OrderByDescending(x => x._CostVertical).ToList();
        }
        public List<Position> GetPositionsByCostHorizontal()
        {
            return GetEmptyPositions().OrderByDescending(x => x._CostHorizontal).ToList();
        }
        public List<Position> GetPositionsByCostDiagLeft()
        {
            return GetEmptyPositions().OrderByDescending(x => x._CostDiagLeft).ToList();
        }
        public List<Position> GetPositionsByCostDiagRight()
        {
            return GetEmptyPositions().OrderByDescending(x => x._CostDiaglRight).ToList();
        }
        public List<Position> GetPositionsByCostDiagLeftBasic()
        {
            return GetEmptyPositions().OrderByDescending(x => x._CostDiagLeftBasic).ToList();
        }
        public List<Position> GetPositionsByCostDiagRightBasic()
        {
            return GetEmptyPositions().OrderByDescending(x => x._CostDiagRightBasic).ToList();
        }

        public List<Position> GetPositionsByExpand()
        {
            return GetEmptyPositions().OrderByDescending(x => x._ExpandValue).ToList();
        }

        /// <summary>
        /// Collects empty cells whose left or right diagonal cost reaches a threshold: open applies
        /// when the line can grow both ways, block when it can grow one way. Each diagonal is
        /// checked separately, so one cell can appear twice.
        /// </summary>
        public List<Position> GetCriticalDiagPosition(float block, float open)
        {
            var ret = new List<Position>();

            var allPos = GetEmptyPositions();

            for (int i = 0; i < allPos.Count; i++)
            {
                var p = allPos[i];
                // Thresholds use IsFirstEqOrBigger, so a cost of 2.995 still meets a threshold of
                // 3.
                if (p._ExpandDiagLeftWays == 2 && IsFirstEqOrBigger(p._CostDiagLeft, open))
                    ret.Add(p);
                else if (p._ExpandDiagLeftWays == 1 && IsFirstEqOrBigger(p._CostDiagLeft, block))
                    ret.Add(p);

                if (p._ExpandDiagRightWays == 2 && IsFirstEqOrBigger(p._CostDiaglRight, open))
                    ret.Add(p);
                else if (p._ExpandDiagRightWays == 1 && IsFirstEqOrBigger(p._CostDiaglRight, block))
                    ret.Add(p);
            }

            return ret;
        }

        /// <summary>
        /// Same rule as GetCriticalDiagPosition for the vertical and horizontal lines through each
        /// empty cell, again possibly listing a cell twice.
        /// </summary>
        public List<Position> GetCriticalVHPosition(float block, float open)
        {
            var ret = new List<Position>();

            var allPos = GetEmptyPositions();

            for (int i = 0; i < allPos.Count; i++)
            {
                var p = allPos[i];

                if (p._ExpandVerticalWays == 2 && IsFirstEqOrBigger(p._CostVertical, open))
                    ret.Add(p);
                else if (p._ExpandVerticalWays == 1 && IsFirstEqOrBigger(p._CostVertical, block))
                    ret.Add(p);

                if (p._ExpandHorizontalWays == 2 && IsFirstEqOrBigger(p._CostHorizontal, open))
                    ret.Add(p);
                else if (p._ExpandHorizontalWays == 1 && IsFirstEqOrBigger(p._CostHorizontal, block))
                    ret.Add(p);
            }

            return ret;
        }
        /// <summary>
        /// Scans rows top to bottom and columns left to right; this order decides tie order in all
        /// the stable sorts above.
        /// </summary>
        public List<Position> GetEmptyPositions()
        {
            var ret = new List<Position>();

            for (int i = 0; i < _H; i++)
            {
                for (int j = 0; j < _W; j++)
                {
                    if (m_States[j, i]._Type == Tile.TYPE_NONE)
                        ret.Add(m_States[j, i]);
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the cells whose _Type equals playerType, in the same row-major order.
        /// </summary>
        public List<Position> GetPlayerPositions(int playerType)
        {
            var ret = new List<Position>();

            for (int i = 0; i < _H; i++)
            {
                for (int j = 0; j < _W; j++)
                {
                    if (m_States[j, i]._Type == playerType)
                        ret.Add(m_States[j, i]);
                }
            }
            return ret;
        }

        /// <summary>
        /// Pairs a cell with the score it was ranked by, so one cell can carry different scores for
        /// different directions.
        /// </summary>
        public class SortPositionHelper
        {
            public Position _Position;
            public float _SortValue;

            public SortPositionHelper(Position position, float sortValue)
            {
                _Position = position;
                _SortValue = sortValue;
            }

            /// <summary>
            /// Keeps the items whose cell _SumExpandWaysAndCostSum is within 0.01 of the first
            /// item's, meant for a list already sorted by that field.
            /// </summary>
            public static List<SortPositionHelper> SelectItemWithBestSameCostSum(List<SortPositionHelper> items)
            {
                if (items.Count == 0)
                    return new List<SortPositionHelper>();
                var positionsNew = SelectItemWithBestSameValue(items, x => x._Position._SumExpandWaysAndCostSum);


                return positionsNew;
            }

            /// <summary>
            /// Keeps the items whose _SortValue ties the first item's within 0.01, so it needs a
            /// list sorted descending by _SortValue.
            /// </summary>
            public static List<SortPositionHelper> SelectItemWithBestSameSortValue(List<SortPositionHelper> items)
            {
                if (items.Count == 0)
                    return new List<SortPositionHelper>();
                var positionsNew = SelectItemWithBestSameValue(items, x => x._SortValue);
                return positionsNew;
            }

            public static List<SortPositionHelper> SelectItemWithBestSameValue(List<SortPositionHelper> items, System.Func<SortPositionHelper, float> comparsionValue)
            {
                if (items.Any() == false)
                    return new List<SortPositionHelper>();
                var firstValue = comparsionValue(items[0]);

                return items.Where(x => IsEq(comparsionValue(x), firstValue)).ToList();
            }
        }

        /// <summary>
        /// Floats within 0.01 count as equal, e.g. 1.004 and 1.01 match but 1.0 and 1.02 do not.
        /// </summary>
        public static bool IsEq(float a, float b)
        {
            return Mathf.Abs(a - b) <= 0.01f;
        }

        /// <summary>
        /// Tolerant greater-or-equal: true when a exceeds b or lies within 0.01 of it.
        /// </summary>
        public bool IsFirstEqOrBigger(float a, float b)
        {
            return (a > b || IsEq(a, b));
        }

        /// <summary>
        /// Text picture of the board, one line per row, cells joined by "|": _Type 0 prints "_", 1
        /// prints "X", and any other value prints "O".
        /// </summary>
        public string Visualize()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < _H; i++)
            {
                for (int j = 0; j < _W; j++)
                {
                    sb.Append(States[j, i]._Type == 0 ? "_" : (States[j, i]._Type == 1 ? "X" : "O"));
                    if (j < _W - 1)
                        sb.Append("|");
                }
                sb.AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Same picture as Visualize, with the given prefix at the start of every row.
        /// </summary>
        public string Visualize(string before)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < _H; i++)
            {
                sb.Append(before);
                for (int j = 0; j < _W; j++)
                {
                    sb.Append(States[j, i]._Type == 0 ? "_" : (States[j, i]._Type == 1 ? "X" : "O"));
                    if (j < _W - 1)
                        sb.Append("|");
                }
                sb.AppendLine();
            }

            return sb.ToString();
        }


        /// <summary>
        /// Shows each empty cell's _SumExpandWaysAndCostSum in 00.000 format, e.g. 3.5 prints
        /// 03.500, six characters wide to match the "__X___" and "__O___" markers of filled cells.
        /// </summary>
        public string VisualizeSums()
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < _H; i++)
            {
                for (int j = 0; j < _W; j++)
                {
                    sb.Append(States[j, i]._Type == 0 ? ($"{(States[j, i]._SumExpandWaysAndCostSum):00.000}") : (States[j, i]._Type == 1 ? "__X___" : "__O___"));
                    if (j < _W - 1)
                        sb.Append("|");
                }
                sb.AppendLine();
            }

            return sb.ToString();
        }
    }


}
