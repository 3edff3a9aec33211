/*
 * A Tile that knows the Lines running through it. EvalFunction scores an empty tile from those
 * lines: every window of SymbolsToWin cells of a line that contains the tile adds a weight that
 * grows with the number of stones already in the window, a little more for AI lines (attack) than
 * for player lines (defence).
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
    public class SmartTile : Tile
    {
        private const float AttackWeight = 1.1f;
        private const float DefenceWeight = 1f;

        private List<Line> lines;

        public SmartTile(int x, int y, Figure type)
            : base(x, y, type)
        {
            lines = new List<Line>();
        }

        /// <summary>
        /// Symbols needed to win; set by LineBoard, 0 means "use the whole line as one window".
        /// </summary>
        internal int SymbolsToWin { get; set; }

        public void SetLine(Line line)
        {
            if (!lines.Contains(line))
                lines.Add(line);
        }

        internal void ClearLines()
        {
            lines.Clear();
        }

        /// <summary>
        /// Score of the tile as a move; 0 for an occupied tile or one that lies on no line.
        /// </summary>
        public float EvalFunction()
        {
            if (!Empty)
                return 0;
            float result = 0;
            foreach (var line in lines)
            {
                int index = line.tiles.IndexOf(this);
                if (index < 0)
                    continue;
                int count = line.tiles.Count;
                int window = SymbolsToWin > 0 ? Math.Min(SymbolsToWin, count) : count;
                float weight = line.Type == Figure.AI ? AttackWeight : DefenceWeight;
                int first = Math.Max(0, index - window + 1);
                int last = Math.Min(index, count - window);
                for (int start = first; start <= last; start++)
                {
                    int stones = 0;
                    for (int i = start; i < start + window; i++)
                    {
                        if (!line.tiles[i].Empty)
                            stones++;
                    }
                    result += weight * ((float)Math.Pow(5, stones) - 1);
                }
            }
            return result;
        }

        /// <summary>
        /// Distance from the centre of a width x height grid, in king steps (Chebyshev); the centre
        /// cell of an odd grid is 0, the four middle cells of an even grid are 0.5.
        /// </summary>
        public float DistFromCenter(int width, int height)
        {
            float dx = Math.Abs(X - (width - 1) / 2f);
            float dy = Math.Abs(Y - (height - 1) / 2f);
            return Math.Max(dx, dy);
        }

        public override Tile Clone()
        {
            SmartTile tile = new SmartTile(X, Y, Type);
            tile.SymbolsToWin = SymbolsToWin;
            return tile;
        }
    }
}
