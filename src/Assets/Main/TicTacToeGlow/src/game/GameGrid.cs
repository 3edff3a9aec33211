using System.Collections.Generic;
using System.Linq;

namespace Assets.Main.TicTacToeGlow.src.game
{
    /// <summary>
    /// The logical board of one match: the tile of every cell, the stones of each symbol in the order
    /// they were played, and the N-in-a-row check. Blocked tiles (Tile.TYPE_BLOCKED) break lines.
    /// </summary>
    public class GameGrid
    {
        private static readonly int[,] DIRECTIONS = { { 1, 0 }, { 0, 1 }, { 1, 1 }, { 1, -1 } };

        /// <summary>
        /// Stones on the board per symbol (Tile.TYPE_CROSS, Tile.TYPE_CIRCLE), in move order.
        /// </summary>
        public Dictionary<int, List<Tile>> _Moves = new Dictionary<int, List<Tile>>()
        {
            { Tile.TYPE_CROSS, new List<Tile>() },
            { Tile.TYPE_CIRCLE, new List<Tile>() }
        };

        private readonly Tile[,] m_tiles;
        private readonly List<Tile> m_stones = new List<Tile>();

        public int _Width { get; private set; }
        public int _Height { get; private set; }
        public int _SymbolsToWin { get; private set; }

        public GameGrid(int width, int height, int symbolsToWin)
        {
            _Width = width;
            _Height = height;
            _SymbolsToWin = symbolsToWin;

            m_tiles = new Tile[width, height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    m_tiles[x, y] = new Tile(x, y, Tile.TYPE_NONE);
                }
            }
        }

        public bool IsInside(int x, int y)
        {
            return x >= 0 && y >= 0 && x < _Width && y < _Height;
        }

        public Tile GetTile(int x, int y)
        {
            return m_tiles[x, y];
        }

        public bool IsEmpty(int x, int y)
        {
            return IsInside(x, y) && m_tiles[x, y]._Type == Tile.TYPE_NONE;
        }

        public List<Tile> GetAllTiles()
        {
            var tiles = new List<Tile>();
            for (int y = 0; y < _Height; y++)
            {
                for (int x = 0; x < _Width; x++)
                {
                    tiles.Add(m_tiles[x, y]);
                }
            }
            return tiles;
        }

        public List<Tile> GetEmptyTiles()
        {
            return GetAllTiles().Where(x => x._Type == Tile.TYPE_NONE).ToList();
        }

        /// <summary>
        /// Number of stones on the board.
        /// </summary>
        public int GetMovesCount()
        {
            return m_stones.Count;
        }

        /// <summary>
        /// Up to count different empty tiles, picked at random.
        /// </summary>
        public IEnumerable<Tile> RandomEmpty(int count)
        {
            var empty = GetEmptyTiles();
            var picked = new List<Tile>();

            while (picked.Count < count && empty.Count > 0)
            {
                var index = UnityEngine.Random.Range(0, empty.Count);
                picked.Add(empty[index]);
                empty.RemoveAt(index);
            }

            return picked;
        }

        public void SetGrid(int x, int y, int type)
        {
            var tile = m_tiles[x, y];

            if (IsStone(tile._Type))
            {
                _Moves[tile._Type].Remove(tile);
                m_stones.Remove(tile);
            }

            tile._Type = type;

            if (IsStone(type))
            {
                _Moves[type].Add(tile);
                m_stones.Add(tile);
            }
        }

        public void RemoveTile(Tile tile)
        {
            if (tile != null && IsInside(tile._X, tile._Y) && IsStone(m_tiles[tile._X, tile._Y]._Type))
            {
                SetGrid(tile._X, tile._Y, Tile.TYPE_NONE);
            }
        }

        /// <summary>
        /// The oldest stone still on the board.
        /// </summary>
        public Tile GetFirst()
        {
            return m_stones.FirstOrDefault();
        }

        /// <summary>
        /// The stones on the board, oldest first.
        /// </summary>
        public List<Tile> GetStones()
        {
            return m_stones.ToList();
        }

        /// <summary>
        /// Looks for SymbolsToWin stones of one symbol in a row (horizontal, vertical or diagonal) through
        /// the stone at x, y.
        /// </summary>
        public TurnResault CheckWin(int x, int y)
        {
            var result = new TurnResault();
            var type = m_tiles[x, y]._Type;

            if (!IsStone(type))
            {
                return result;
            }

            for (int d = 0; d < DIRECTIONS.GetLength(0); d++)
            {
                var line = GetLine(x, y, DIRECTIONS[d, 0], DIRECTIONS[d, 1], type);
                if (line.Count >= _SymbolsToWin)
                {
                    result._Completed = true;
                    result._Winner = type;
                    result._Tiles = line;
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Looks for a winning row anywhere on the board.
        /// </summary>
        public TurnResault CheckWin()
        {
            foreach (var stone in m_stones)
            {
                var result = CheckWin(stone._X, stone._Y);
                if (result._Completed)
                {
                    return result;
                }
            }
            return new TurnResault();
        }

        /// <summary>
        /// True while some SymbolsToWin cells in a row hold no opponent stone and no blocked tile, so the
        /// symbol could still complete a row there.
        /// </summary>
        public bool CanWin(int symbol)
        {
            for (int y = 0; y < _Height; y++)
            {
                for (int x = 0; x < _Width; x++)
                {
                    for (int d = 0; d < DIRECTIONS.GetLength(0); d++)
                    {
                        if (IsOpenWindow(x, y, DIRECTIONS[d, 0], DIRECTIONS[d, 1], symbol))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private bool IsOpenWindow(int x, int y, int dx, int dy, int symbol)
        {
            for (int i = 0; i < _SymbolsToWin; i++)
            {
                int px = x + dx * i;
                int py = y + dy * i;

                if (!IsInside(px, py))
                {
                    return false;
                }

                var type = m_tiles[px, py]._Type;
                if (type != Tile.TYPE_NONE && type != symbol)
                {
                    return false;
                }
            }
            return true;
        }

        private List<Tile> GetLine(int x, int y, int dx, int dy, int type)
        {
            int sx = x;
            int sy = y;
            while (IsInside(sx - dx, sy - dy) && m_tiles[sx - dx, sy - dy]._Type == type)
            {
                sx -= dx;
                sy -= dy;
            }

            var line = new List<Tile>();
            while (IsInside(sx, sy) && m_tiles[sx, sy]._Type == type)
            {
                line.Add(m_tiles[sx, sy]);
                sx += dx;
                sy += dy;
            }
            return line;
        }

        private static bool IsStone(int type)
        {
            return type == Tile.TYPE_CROSS || type == Tile.TYPE_CIRCLE;
        }
    }
}
