/*
 * The AI's view of a grid: SmartTiles, the Lines of each side and tactical queries.
 *
 * A Line of a side is a maximal run of cells in one Direction that holds only that side's stones
 * and empty cells (the other side's stones, inactive cells and the edge end it), is at least
 * SymbolsToWin long, and holds at least one stone of the side.
 *
 * Terms used by the queries, for a figure f:
 *  - winning tile: an empty tile that completes SymbolsToWin in a row for f;
 *  - four: a move after which f has a winning tile, so the other side must answer it there;
 *  - forced win: f to move wins by a move that leaves two winning tiles (an open run of
 *    SymbolsToWin - 1, or two fours at once), or by a short chain of fours that ends in one;
 *  - critical tiles of f: the first moves of f's forced wins; with block, the tiles where the
 *    other side takes f's forced wins away (found by trying each move and looking again), and of
 *    those the ones that leave f the fewest forks;
 *  - fork: a move that makes threats (a four, or a run that one more move turns into two winning
 *    tiles) in two directions at once, or one threat after which f has a forced win that no
 *    answer takes away.
 * Each look-ahead may visit a limited number of positions (fewer on big boards), so a move stays
 * quick; when the limit is hit, the search reports no forced win and an untested answer does not
 * count as a defence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
    public class LineBoard
    {
        // Work allowed to one look-ahead, in positions times cells, so big boards search fewer
        // positions and every query stays short.
        private const int SearchWork = 200000;
        // How many fours in a row a forced win may use, and how many counter-fours are followed.
        private const int ForcedDepth = 4;
        private const int CounterDepth = 2;

        // Unit steps in the order of the Direction enum: horizontal, vertical, diagonal, antiDiagonal.
        private static readonly int[] stepX = { 1, 0, 1, 1 };
        private static readonly int[] stepY = { 0, 1, 1, -1 };

        public SmartTile[,] board;
        public List<Line> AILines;
        public List<Line> PlayerLines;

        // Working copy of the figures, changed and restored while looking ahead.
        private Figure[,] cells;

        private List<int>[] attackCache;
        private List<int>[] defenceCache;
        // Positions the running look-ahead may still visit; exhausted once it ran out.
        private int budget;
        private bool exhausted;

        /// <summary>
        /// Empty board.
        /// </summary>
        public LineBoard(int width, int height, int symbolsToWin)
            : this(width, height, symbolsToWin, null)
        {
        }

        /// <summary>
        /// Empty board where the tiles at the positions of inactiveTiles are inactive.
        /// </summary>
        public LineBoard(int width, int height, int symbolsToWin, List<Tile> inactiveTiles)
        {
            Width = width;
            Height = height;
            SymbolsToWin = symbolsToWin;
            board = new SmartTile[width, height];
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    board[x, y] = new SmartTile(x, y, Figure.empty);
                }
            }
            if (inactiveTiles != null)
            {
                foreach (var tile in inactiveTiles)
                {
                    if (IsInside(tile.X, tile.Y))
                        board[tile.X, tile.Y].SetType(Figure.inactive);
                }
            }
            Refresh();
        }

        private LineBoard(SmartTile[,] grid, int symbolsToWin)
        {
            Width = grid.GetLength(0);
            Height = grid.GetLength(1);
            SymbolsToWin = symbolsToWin;
            board = new SmartTile[Width, Height];
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    Figure type = grid[x, y] == null ? Figure.empty : grid[x, y].Type;
                    board[x, y] = new SmartTile(x, y, type);
                }
            }
            Refresh();
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public int SymbolsToWin { get; private set; }

        /// <summary>
        /// Threat level of the player: 3 has a winning tile, 2 has a forced win, 1 can make a four,
        /// 0 none.
        /// </summary>
        public int PlayerDanger
        {
            get { return Danger(Figure.player); }
        }

        /// <summary>
        /// Threat level of the AI, on the same scale as PlayerDanger.
        /// </summary>
        public int AIDanger
        {
            get { return Danger(Figure.AI); }
        }

        /// <summary>
        /// AIWin or playerWin when that side has SymbolsToWin in a row; tie when neither side can
        /// still complete a row (every window of SymbolsToWin cells holds a stone of the other
        /// side or an inactive tile, or the board is full); active otherwise.
        /// </summary>
        public BoardState State
        {
            get
            {
                if (HasRow(Figure.AI))
                    return BoardState.AIWin;
                if (HasRow(Figure.player))
                    return BoardState.playerWin;
                if (CanStillWin(Figure.AI) || CanStillWin(Figure.player))
                    return BoardState.active;
                return BoardState.tie;
            }
        }

        /// <summary>
        /// Puts figure on the tile at position and rebuilds the lines.
        /// </summary>
        public void Play(Vector2 position, Figure figure)
        {
            board[position.X, position.Y].SetType(figure);
            Refresh();
        }

        public List<SmartTile> GetEmptyTiles()
        {
            var result = new List<SmartTile>();
            foreach (var tile in AllTiles())
            {
                if (tile.Empty)
                    result.Add(tile);
            }
            return result;
        }

        /// <summary>
        /// Empty tiles that complete SymbolsToWin in a row for figure.
        /// </summary>
        public List<SmartTile> GetWinning(Figure figure)
        {
            return ToTiles(WinCells(figure));
        }

        /// <summary>
        /// Without block: the tiles where figure starts a forced win (its winning tiles, if it has
        /// any). With block: the tiles where the other side stops figure's forced win; when no
        /// single move stops it, figure's own critical tiles. Empty when figure has no forced win.
        /// </summary>
        public List<SmartTile> GetCritical(Figure figure, bool block = false)
        {
            return ToTiles(block ? Defence(figure) : Attack(figure));
        }

        /// <summary>
        /// Empty tiles next to (8 ways) any stone; all empty tiles when there is no stone yet.
        /// </summary>
        public List<SmartTile> GetActiveTilesNeighbor()
        {
            var result = new List<SmartTile>();
            foreach (var tile in AllTiles())
            {
                if (tile.Empty && (Near(tile.X, tile.Y, Figure.AI, 1) || Near(tile.X, tile.Y, Figure.player, 1)))
                    result.Add(tile);
            }
            if (result.Count == 0)
                return GetEmptyTiles();
            return result;
        }

        /// <summary>
        /// Empty tiles where figure makes an open run of exactly n: both cells past the ends are
        /// empty and the run has room to grow to SymbolsToWin.
        /// </summary>
        public List<SmartTile> GetNOptimal(Figure figure, int n)
        {
            var result = new List<SmartTile>();
            foreach (var tile in AllTiles())
            {
                if (!tile.Empty)
                    continue;
                int x = tile.X;
                int y = tile.Y;
                cells[x, y] = figure;
                for (int d = 0; d < 4; d++)
                {
                    int forward = Count(x, y, stepX[d], stepY[d], figure);
                    int backward = Count(x, y, -stepX[d], -stepY[d], figure);
                    if (forward + backward + 1 != n)
                        continue;
                    if (!IsEmpty(x + (forward + 1) * stepX[d], y + (forward + 1) * stepY[d]))
                        continue;
                    if (!IsEmpty(x - (backward + 1) * stepX[d], y - (backward + 1) * stepY[d]))
                        continue;
                    if (Span(x, y, d, figure) < SymbolsToWin)
                        continue;
                    result.Add(tile);
                    break;
                }
                cells[x, y] = Figure.empty;
            }
            return result;
        }

        /// <summary>
        /// Empty tiles that make figure's longest run (in a direction where it can still reach
        /// SymbolsToWin), best EvalFunction first. Empty when figure has no such run.
        /// </summary>
        public List<SmartTile> GetLongestTiles(Figure figure)
        {
            var result = new List<SmartTile>();
            int best = 2;
            foreach (var tile in AllTiles())
            {
                if (!tile.Empty)
                    continue;
                int x = tile.X;
                int y = tile.Y;
                cells[x, y] = figure;
                int longest = 0;
                for (int d = 0; d < 4; d++)
                {
                    if (Span(x, y, d, figure) < SymbolsToWin)
                        continue;
                    int run = 1 + Count(x, y, stepX[d], stepY[d], figure) + Count(x, y, -stepX[d], -stepY[d], figure);
                    longest = Math.Max(longest, run);
                }
                cells[x, y] = Figure.empty;
                if (longest > best)
                {
                    best = longest;
                    result.Clear();
                }
                if (longest == best)
                    result.Add(tile);
            }
            return result.OrderByDescending(t => t.EvalFunction()).ToList();
        }

        /// <summary>
        /// Tiles where figure makes two threats at once: threats in two directions, or one threat
        /// after which figure has a forced win that no answer of the other side takes away.
        /// </summary>
        public List<SmartTile> GetForks(Figure figure)
        {
            StartSearch();
            return ToTiles(ForkCells(figure, true));
        }

        /// <summary>
        /// Empty tiles next to a stone of figure, in the direction of that stone, where figure can
        /// still make SymbolsToWin in a row.
        /// </summary>
        public List<SmartTile> GetNeighbors(Figure figure)
        {
            var result = new List<SmartTile>();
            foreach (var tile in AllTiles())
            {
                if (!tile.Empty)
                    continue;
                int x = tile.X;
                int y = tile.Y;
                bool found = false;
                cells[x, y] = figure;
                for (int d = 0; d < 4 && !found; d++)
                {
                    bool near = Is(x + stepX[d], y + stepY[d], figure) || Is(x - stepX[d], y - stepY[d], figure);
                    found = near && Span(x, y, d, figure) >= SymbolsToWin;
                }
                cells[x, y] = Figure.empty;
                if (found)
                    result.Add(tile);
            }
            return result;
        }

        /// <summary>
        /// Board with the inactive tiles, then the moves played in order (a move of Figure.empty
        /// clears its tile).
        /// </summary>
        public static LineBoard MoveListToLineBoard(List<Tile> moves, int width, int height, int symbolsToWin, List<Tile> inactiveTiles)
        {
            var result = new LineBoard(width, height, symbolsToWin, inactiveTiles);
            if (moves == null || moves.Count == 0)
                return result;
            foreach (var move in moves)
            {
                if (result.IsInside(move.X, move.Y))
                    result.board[move.X, move.Y].SetType(move.Type);
            }
            result.Refresh();
            return result;
        }

        /// <summary>
        /// Board with the figures of grid (indexed [x, y]); the tiles are copied.
        /// </summary>
        public static LineBoard GridToLineBoard(SmartTile[,] grid, int symbolsToWin)
        {
            return new LineBoard(grid, symbolsToWin);
        }

        private void Refresh()
        {
            cells = new Figure[Width, Height];
            foreach (var tile in AllTiles())
            {
                cells[tile.X, tile.Y] = tile.Type;
                tile.SymbolsToWin = SymbolsToWin;
                tile.ClearLines();
            }
            attackCache = new List<int>[4];
            defenceCache = new List<int>[4];
            AILines = new List<Line>();
            PlayerLines = new List<Line>();
            BuildLines(Figure.AI);
            BuildLines(Figure.player);
        }

        private void BuildLines(Figure figure)
        {
            for (int d = 0; d < 4; d++)
            {
                int dx = stepX[d];
                int dy = stepY[d];
                for (int x = 0; x < Width; x++)
                {
                    for (int y = 0; y < Height; y++)
                    {
                        // Start only where the previous cell of the direction is off the board.
                        if (IsInside(x - dx, y - dy))
                            continue;
                        var segment = new List<SmartTile>();
                        int cx = x;
                        int cy = y;
                        while (true)
                        {
                            bool inside = IsInside(cx, cy);
                            if (inside && (cells[cx, cy] == figure || cells[cx, cy] == Figure.empty))
                            {
                                segment.Add(board[cx, cy]);
                            }
                            else
                            {
                                AddLine(segment, (Direction)d, figure);
                                segment = new List<SmartTile>();
                            }
                            if (!inside)
                                break;
                            cx += dx;
                            cy += dy;
                        }
                    }
                }
            }
        }

        private void AddLine(List<SmartTile> segment, Direction direction, Figure figure)
        {
            if (segment.Count < SymbolsToWin || !segment.Exists(t => t.Type == figure))
                return;
            var line = new Line(segment, direction, figure, false, this);
            line.Update();
        }

        private int Danger(Figure figure)
        {
            if (WinCells(figure).Count > 0)
                return 3;
            if (Attack(figure).Count > 0)
                return 2;
            foreach (var tile in AllTiles())
            {
                if (tile.Empty && CanMakeWin(tile.X, tile.Y, figure) && NewWins(tile.X, tile.Y, figure, null) > 0)
                    return 1;
            }
            return 0;
        }

        private List<int> Attack(Figure figure)
        {
            int key = (int)figure;
            if (attackCache[key] == null)
            {
                StartSearch();
                attackCache[key] = AttackCells(figure);
            }
            return attackCache[key];
        }

        // Figure to move: its winning tiles, or else the first moves of its forced wins.
        private List<int> AttackCells(Figure figure)
        {
            var result = WinCells(figure);
            if (result.Count > 0)
                return result;
            var wins = new List<int>();
            var opponentWins = WinCells(Opponent(figure));
            if (opponentWins.Count >= 2)
                return result;
            if (opponentWins.Count == 1)
            {
                int bx = opponentWins[0] % Width;
                int by = opponentWins[0] / Width;
                int n = NewWins(bx, by, figure, wins);
                if (n >= 2 || (n == 1 && ForcedAfterFour(bx, by, wins[0], figure, ForcedDepth - 1)))
                    result.Add(opponentWins[0]);
                return result;
            }
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    if (cells[x, y] != Figure.empty || !CanMakeWin(x, y, figure))
                        continue;
                    wins.Clear();
                    int n = NewWins(x, y, figure, wins);
                    if (n >= 2 || (n == 1 && ForcedAfterFour(x, y, wins[0], figure, ForcedDepth - 1)))
                        result.Add(Index(x, y));
                }
            }
            return result;
        }

        // Figure has just moved: true when figure, were it to move again, has a forced win, and no
        // answer of the other side takes it away.
        private bool Unstoppable(Figure figure)
        {
            var attack = AttackCells(figure);
            if (attack.Count == 0)
                return false;
            Figure blocker = Opponent(figure);
            var answers = new List<int>(attack);
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    if (cells[x, y] == Figure.empty && !attack.Contains(Index(x, y)) && MayAnswer(x, y, figure))
                        answers.Add(Index(x, y));
                }
            }
            foreach (int answer in answers)
            {
                int ax = answer % Width;
                int ay = answer / Width;
                cells[ax, ay] = blocker;
                bool holds = Holds(figure, blocker, CounterDepth);
                cells[ax, ay] = Figure.empty;
                if (holds)
                    return false;
            }
            return true;
        }

        // The tiles where the other side stops figure's forced wins; of several, those that leave
        // figure the fewest forks. When none is found, figure's own critical tiles.
        private List<int> Defence(Figure figure)
        {
            int key = (int)figure;
            if (defenceCache[key] != null)
                return defenceCache[key];
            var result = WinCells(figure);
            var attack = Attack(figure);
            if (result.Count == 0 && attack.Count > 0)
            {
                Figure blocker = Opponent(figure);
                StartSearch();
                for (int x = 0; x < Width && !exhausted; x++)
                {
                    for (int y = 0; y < Height && !exhausted; y++)
                    {
                        if (cells[x, y] != Figure.empty || !MayAnswer(x, y, figure))
                            continue;
                        cells[x, y] = blocker;
                        // An answer whose check ran out of budget does not count as a defence.
                        if (Holds(figure, blocker, CounterDepth) && !exhausted)
                            result.Add(Index(x, y));
                        cells[x, y] = Figure.empty;
                    }
                }
                if (result.Count > 1)
                    result = FewestForks(result, figure, blocker);
                if (result.Count == 0)
                    result = new List<int>(attack);
            }
            defenceCache[key] = result;
            return result;
        }

        private List<int> FewestForks(List<int> answers, Figure figure, Figure blocker)
        {
            var result = new List<int>();
            int fewest = int.MaxValue;
            StartSearch();
            foreach (int answer in answers)
            {
                int x = answer % Width;
                int y = answer / Width;
                cells[x, y] = blocker;
                int forks = ForkCells(figure, true).Count;
                cells[x, y] = Figure.empty;
                if (forks < fewest)
                {
                    fewest = forks;
                    result.Clear();
                }
                if (forks == fewest)
                    result.Add(answer);
            }
            return result;
        }

        // Tiles where figure makes threats in two directions at once, or (when deep) one threat
        // after which figure has a forced win that no answer of the other side takes away.
        private List<int> ForkCells(Figure figure, bool deep)
        {
            var result = new List<int>();
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    if (cells[x, y] != Figure.empty || !Near(x, y, figure, SymbolsToWin - 1))
                        continue;
                    cells[x, y] = figure;
                    int threats = 0;
                    for (int d = 0; d < 4 && threats < 2; d++)
                    {
                        if (IsThreat(x, y, d, figure))
                            threats++;
                    }
                    bool fork = threats >= 2 || (deep && threats == 1 && Unstoppable(figure));
                    cells[x, y] = Figure.empty;
                    if (fork)
                        result.Add(Index(x, y));
                }
            }
            return result;
        }

        // After a move of blocker, with figure to move: true when figure has no forced win, also
        // following the fours of blocker that figure must answer.
        private bool Holds(Figure figure, Figure blocker, int depth)
        {
            var blockerWins = WinCells(blocker);
            if (blockerWins.Count >= 2)
                return true;
            if (blockerWins.Count == 0)
                return !ForcedWin(figure, ForcedDepth);
            if (depth < 0)
                return false;
            int wx = blockerWins[0] % Width;
            int wy = blockerWins[0] / Width;
            cells[wx, wy] = figure;
            bool result;
            var figureWins = WinCells(figure);
            if (figureWins.Count >= 2)
            {
                result = false;
            }
            else if (figureWins.Count == 1)
            {
                int bx = figureWins[0] % Width;
                int by = figureWins[0] / Width;
                cells[bx, by] = blocker;
                result = Holds(figure, blocker, depth - 1);
                cells[bx, by] = Figure.empty;
            }
            else
            {
                result = !ForcedWin(figure, ForcedDepth);
            }
            cells[wx, wy] = Figure.empty;
            return result;
        }

        // Figure to move: true when it wins at once, by a move leaving two winning tiles, or by up
        // to depth fours that end in such a move. When the other side has a winning tile, figure
        // must take it first; that move counts only if it is a four or leaves two winning tiles.
        private bool ForcedWin(Figure figure, int depth)
        {
            if (budget <= 0)
            {
                exhausted = true;
                return false;
            }
            budget--;
            if (WinCells(figure).Count > 0)
                return true;
            var wins = new List<int>();
            var opponentWins = WinCells(Opponent(figure));
            if (opponentWins.Count >= 2)
                return false;
            if (opponentWins.Count == 1)
            {
                int bx = opponentWins[0] % Width;
                int by = opponentWins[0] / Width;
                int n = NewWins(bx, by, figure, wins);
                if (n >= 2)
                    return true;
                return n == 1 && depth > 0 && ForcedAfterFour(bx, by, wins[0], figure, depth - 1);
            }
            var fours = new List<int>();
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    if (cells[x, y] != Figure.empty || !CanMakeWin(x, y, figure))
                        continue;
                    wins.Clear();
                    int n = NewWins(x, y, figure, wins);
                    if (n >= 2)
                        return true;
                    if (n == 1)
                    {
                        fours.Add(Index(x, y));
                        fours.Add(wins[0]);
                    }
                }
            }
            if (depth <= 0)
                return false;
            for (int i = 0; i < fours.Count; i += 2)
            {
                if (ForcedAfterFour(fours[i] % Width, fours[i] / Width, fours[i + 1], figure, depth - 1))
                    return true;
            }
            return false;
        }

        // Figure plays a four at (x, y), the other side answers at win; true when figure then
        // still has a forced win.
        private bool ForcedAfterFour(int x, int y, int win, Figure figure, int depth)
        {
            Figure opponent = Opponent(figure);
            int wx = win % Width;
            int wy = win / Width;
            cells[x, y] = figure;
            cells[wx, wy] = opponent;
            bool result = ForcedWin(figure, depth);
            cells[wx, wy] = Figure.empty;
            cells[x, y] = Figure.empty;
            return result;
        }

        // Counts the winning tiles that a stone of figure at the empty (x, y) makes on the lines
        // through it (each line gives at most one on each side), adding them to wins if not null.
        private int NewWins(int x, int y, Figure figure, List<int> wins)
        {
            int result = 0;
            cells[x, y] = figure;
            for (int d = 0; d < 4; d++)
            {
                for (int sign = -1; sign <= 1; sign += 2)
                {
                    int dx = sign * stepX[d];
                    int dy = sign * stepY[d];
                    int step = Count(x, y, dx, dy, figure) + 1;
                    int cx = x + step * dx;
                    int cy = y + step * dy;
                    if (IsEmpty(cx, cy) && IsWinningCell(cx, cy, figure))
                    {
                        result++;
                        if (wins != null)
                            wins.Add(Index(cx, cy));
                    }
                }
            }
            cells[x, y] = Figure.empty;
            return result;
        }

        // True when, after figure at (x, y) in direction d, figure has a winning tile on that line
        // or a move on that line that leaves two winning tiles on it.
        private bool IsThreat(int x, int y, int d, Figure figure)
        {
            int dx = stepX[d];
            int dy = stepY[d];
            for (int sign = -1; sign <= 1; sign += 2)
            {
                int step = Count(x, y, sign * dx, sign * dy, figure) + 1;
                int cx = x + step * sign * dx;
                int cy = y + step * sign * dy;
                if (IsEmpty(cx, cy) && RunLength(cx, cy, dx, dy, figure) >= SymbolsToWin)
                    return true;
            }
            for (int sign = -1; sign <= 1; sign += 2)
            {
                for (int i = 1; i < SymbolsToWin; i++)
                {
                    int vx = x + i * sign * dx;
                    int vy = y + i * sign * dy;
                    if (!IsInside(vx, vy) || (cells[vx, vy] != figure && cells[vx, vy] != Figure.empty))
                        break;
                    if (cells[vx, vy] != Figure.empty)
                        continue;
                    cells[vx, vy] = figure;
                    int found = WinsOnLine(x, y, d, figure);
                    cells[vx, vy] = Figure.empty;
                    if (found >= 2)
                        return true;
                }
            }
            return false;
        }

        // Winning tiles of figure on the line through (x, y) in direction d.
        private int WinsOnLine(int x, int y, int d, Figure figure)
        {
            int dx = stepX[d];
            int dy = stepY[d];
            while (IsInside(x - dx, y - dy))
            {
                x -= dx;
                y -= dy;
            }
            int result = 0;
            for (; IsInside(x, y); x += dx, y += dy)
            {
                if (cells[x, y] == Figure.empty && RunLength(x, y, dx, dy, figure) >= SymbolsToWin)
                    result++;
            }
            return result;
        }

        private List<int> WinCells(Figure figure)
        {
            var result = new List<int>();
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    if (cells[x, y] == Figure.empty && Near(x, y, figure, 1) && IsWinningCell(x, y, figure))
                        result.Add(Index(x, y));
                }
            }
            return result;
        }

        private bool IsWinningCell(int x, int y, Figure figure)
        {
            for (int d = 0; d < 4; d++)
            {
                if (RunLength(x, y, stepX[d], stepY[d], figure) >= SymbolsToWin)
                    return true;
            }
            return false;
        }

        // Length of the run of figure through (x, y) in direction (dx, dy), counting (x, y) as figure.
        private int RunLength(int x, int y, int dx, int dy, Figure figure)
        {
            return 1 + Count(x, y, dx, dy, figure) + Count(x, y, -dx, -dy, figure);
        }

        // Stones of figure next to (x, y) going in direction (dx, dy), (x, y) itself not counted.
        private int Count(int x, int y, int dx, int dy, Figure figure)
        {
            int result = 0;
            x += dx;
            y += dy;
            while (IsInside(x, y) && cells[x, y] == figure)
            {
                result++;
                x += dx;
                y += dy;
            }
            return result;
        }

        // Cells through (x, y) in direction d that hold figure or nothing, (x, y) included.
        private int Span(int x, int y, int d, Figure figure)
        {
            int result = 1;
            for (int sign = -1; sign <= 1; sign += 2)
            {
                int cx = x + sign * stepX[d];
                int cy = y + sign * stepY[d];
                while (IsInside(cx, cy) && (cells[cx, cy] == figure || cells[cx, cy] == Figure.empty))
                {
                    result++;
                    cx += sign * stepX[d];
                    cy += sign * stepY[d];
                }
            }
            return result;
        }

        private bool HasRow(Figure figure)
        {
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    if (cells[x, y] != figure)
                        continue;
                    for (int d = 0; d < 4; d++)
                    {
                        if (RunLength(x, y, stepX[d], stepY[d], figure) >= SymbolsToWin)
                            return true;
                    }
                }
            }
            return false;
        }

        // True when some window of SymbolsToWin cells holds only figure and empty cells, at least
        // one of them empty.
        private bool CanStillWin(Figure figure)
        {
            for (int d = 0; d < 4; d++)
            {
                for (int x = 0; x < Width; x++)
                {
                    for (int y = 0; y < Height; y++)
                    {
                        int endX = x + (SymbolsToWin - 1) * stepX[d];
                        int endY = y + (SymbolsToWin - 1) * stepY[d];
                        if (!IsInside(endX, endY))
                            continue;
                        bool open = true;
                        bool hasEmpty = false;
                        for (int i = 0; i < SymbolsToWin && open; i++)
                        {
                            Figure f = cells[x + i * stepX[d], y + i * stepY[d]];
                            if (f == Figure.empty)
                                hasEmpty = true;
                            else if (f != figure)
                                open = false;
                        }
                        if (open && hasEmpty)
                            return true;
                    }
                }
            }
            return false;
        }

        // True when a stone of figure lies within distance steps of (x, y) on one of the lines
        // through it, with only figure or empty cells between.
        private bool Near(int x, int y, Figure figure, int distance)
        {
            for (int d = 0; d < 4; d++)
            {
                for (int sign = -1; sign <= 1; sign += 2)
                {
                    int cx = x;
                    int cy = y;
                    for (int i = 1; i <= distance; i++)
                    {
                        cx += sign * stepX[d];
                        cy += sign * stepY[d];
                        if (!IsInside(cx, cy))
                            break;
                        if (cells[cx, cy] == figure)
                            return true;
                        if (cells[cx, cy] != Figure.empty)
                            break;
                    }
                }
            }
            return false;
        }

        // A move of figure at (x, y) can make a winning tile only with a stone of figure at most
        // two cells away on the same line (the row then holds that stone, the move and the tile).
        private bool CanMakeWin(int x, int y, Figure figure)
        {
            return SymbolsToWin < 3 || Near(x, y, figure, 2);
        }

        // A move of the other side at (x, y) can spoil figure's forced win only in reach of
        // figure's rows, or by making a winning tile of its own.
        private bool MayAnswer(int x, int y, Figure figure)
        {
            return Near(x, y, figure, SymbolsToWin - 1) || CanMakeWin(x, y, Opponent(figure));
        }

        private void StartSearch()
        {
            budget = SearchWork / Math.Max(1, Width * Height);
            exhausted = false;
        }

        private static Figure Opponent(Figure figure)
        {
            return figure == Figure.AI ? Figure.player : Figure.AI;
        }

        private bool IsInside(int x, int y)
        {
            return x >= 0 && y >= 0 && x < Width && y < Height;
        }

        private bool IsEmpty(int x, int y)
        {
            return IsInside(x, y) && cells[x, y] == Figure.empty;
        }

        private bool Is(int x, int y, Figure figure)
        {
            return IsInside(x, y) && cells[x, y] == figure;
        }

        private int Index(int x, int y)
        {
            return x + y * Width;
        }

        private List<SmartTile> ToTiles(List<int> indices)
        {
            var result = new List<SmartTile>();
            foreach (int i in indices)
            {
                result.Add(board[i % Width, i / Width]);
            }
            return result;
        }

        private IEnumerable<SmartTile> AllTiles()
        {
            for (int x = 0; x < Width; x++)
            {
                for (int y = 0; y < Height; y++)
                {
                    yield return board[x, y];
                }
            }
        }
    }
}
