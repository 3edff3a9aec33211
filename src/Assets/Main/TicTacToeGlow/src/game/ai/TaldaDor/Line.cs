/*
 * Models one straight row of board tiles that belongs to one figure type, and scores it. Update
 * runs the analysis in a fixed order. SetLength finds the longest run of occupied tiles.
 * SetCriticalTiles then tries each empty tile on a throwaway Clone to see which placements
 * lengthen that run. SetCritical2 then fills blockingTiles, either with the tiles that reach
 * symbolsToWin or with gaps found by matching text patterns against ToString. Both constructors
 * hand the new line to each tile through SetLine, and the board constructor also adds the line to
 * the board's AILines or PlayerLines; GetLowerThan and GetHigherThan cut sub-lines before or after
 * a given tile.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
    public class Line
    {
        /// <summary>
        /// Grid size is kept only so that clones and sub-lines can be built with the same values;
        /// symbolsToWin also caps LengthPossible and selects the pattern set in SetCritical2.
        /// </summary>
        private int gridWidth;
        private int gridHeight;
        private int symbolsToWin;


        /// <summary>
        /// List order matters: run lengths and pattern offsets follow it, and it is X then Y when a
        /// constructor is asked to sort.
        /// </summary>
        public List<SmartTile> tiles;
        public bool Critical;
        public bool Connected;
        /// <summary>
        /// Longest unbroken run of non-empty tiles, whatever their figure, as set by SetLength.
        /// </summary>
        public int Length;
        public bool Win;
        public bool Winable;
        /// <summary>
        /// Longest run, capped at symbolsToWin, that a single placement in an empty tile could
        /// make; SetCriticalTiles assigns it only when it finds a strictly longer capped run.
        /// </summary>
        public int LengthPossible;
        /// <summary>
        /// Empty tiles whose filling raises Length; criticalTilesMax keeps only those that reach
        /// the best length found.
        /// </summary>
        public List<SmartTile> criticalTiles;
        public List<SmartTile> criticalTilesMax;
        /// <summary>
        /// Tiles picked by SetCritical2, which rebuilds this list on every Update.
        /// </summary>
        public List<SmartTile> blockingTiles;

        public Figure Type {get;private set;}
        public Direction Direction { get; private set; }


        /// <summary>
        /// Does not call Update, so the counters keep their defaults until it is called. The
        /// caller's tiles are not copied: either the list itself or a sorted copy of it is kept.
        /// </summary>
        public Line(List<SmartTile> tiles, Direction dir, Figure type, bool sort, int gridWidth, int gridHeight, int symbolsToWin)
        {
            this.gridHeight = gridHeight;
            this.gridWidth = gridWidth;
            this.symbolsToWin = symbolsToWin;
            criticalTiles = new List<SmartTile>();
            criticalTilesMax = new List<SmartTile>();
            if (sort)
                this.tiles = tiles.OrderBy(t => t.X).ThenBy(t => t.Y).ToList();
            else
                this.tiles = tiles;
            Direction = dir;
            Type = type;
            foreach (var t in tiles)
                t.SetLine(this);
            blockingTiles = new List<SmartTile>();
        }
        /// <summary>
        /// Same setup as the other constructor, but it reads the sizes from the board and registers
        /// the line in AILines or PlayerLines by its type; any other figure type is added to
        /// neither list.
        /// </summary>
        public Line(List<SmartTile> tiles, Direction dir, Figure type, bool sort, LineBoard board)
        {
            this.gridHeight = board.Height;
            this.gridWidth = board.Width;
            this.symbolsToWin = board.SymbolsToWin;
            criticalTiles = new List<SmartTile>();
            criticalTilesMax = new List<SmartTile>();
            if (sort)
                this.tiles = tiles.OrderBy(t => t.X).ThenBy(t => t.Y).ToList();
            else
                this.tiles = tiles;
            Direction = dir;
            Type = type;
            foreach (var t in tiles)
                t.SetLine(this);
            blockingTiles = new List<SmartTile>();
            this.LengthPossible = 0;
            if (type == Figure.AI)
                board.AILines.Add(this);
            if (type == Figure.player)
                board.PlayerLines.Add(this);
        }

        /// <summary>
        /// Copies every tile through SmartTile.Clone, so AddFigure on the copy leaves this line's
        /// tiles unchanged. The copy is built with the constructor that does not register on a
        /// board, so no board list changes.
        /// </summary>
        public Line Clone(bool update)
        {
            List<SmartTile> tTiles = new List<SmartTile>();
            for (int i = 0; i < tiles.Count; i++)
            {
                tTiles.Add((SmartTile)tiles[i].Clone());
            }
            Line line = new Line(tTiles, Direction, Type,false,gridWidth,gridHeight,symbolsToWin);
            if(update)
            line.Update();
            return line;
        }
        /// <summary>
        /// SetLength must run before SetCriticalTiles, which compares against Length. SetCritical2
        /// in turn reads the LengthPossible and criticalTilesMax set there.
        /// </summary>
        public void Update()
        {
            SetLength();
            SetCriticalTiles();
            // Connected is false when one placement would join two runs. For example, occupied,
            // occupied, empty, occupied gives Length 2 and, with symbolsToWin of at least 4,
            // LengthPossible 4, which exceeds 3.
            if (LengthPossible > Length + 1)
            {
                Connected = false;
            }
            else
                Connected = true;
            blockingTiles = new List<SmartTile>();
            SetCritical2();
            // Win counts occupied tiles of any figure; Winable needs one placement to reach
            // exactly symbolsToWin.
            Win = Length >= symbolsToWin;
            Winable = LengthPossible == symbolsToWin;
        }

        /// <summary>
        /// Scans once and resets the counter at each empty tile. For example, occupied, occupied,
        /// empty, occupied gives runs of 2 then 1, so Length is 2; an empty list gives 0.
        /// </summary>
        private void SetLength()
        {
            int length = 0;
            int maxLength = 0;
            for (int i = 0; i < tiles.Count; i++)
            {
                if (!tiles[i].Empty)
                    length++;
                else
                    length = 0;
                if (length > maxLength)
                    maxLength = length;
            }
            Length = maxLength;
        }
        /// <summary>
        /// Each empty tile is tried on a fresh Clone(false), so every trial starts from the real
        /// tiles. Example with symbolsToWin 4 and tiles empty, X, X, empty, X, where Length is 2:
        /// filling index 0 gives 3, so max becomes 3, LengthPossible 3 and criticalTilesMax [0].
        /// Filling index 3 then gives 4, so max becomes 4, LengthPossible 4 and criticalTilesMax
        /// [3], while criticalTiles holds both tiles.
        /// </summary>
        private void SetCriticalTiles()
        {
            Connected = true;
            criticalTiles = new List<SmartTile>();
            criticalTilesMax = new List<SmartTile>();
            int max = Length;
            var emptyTiles = tiles.Where(t => t.Empty).ToList();
            for (int i = 0; i < emptyTiles.Count; i++)
            {
                Line tClone = Clone(false);
                tClone.AddFigure(emptyTiles[i].X, emptyTiles[i].Y);
                tClone.SetLength();
                if (tClone.Length>Length)
                {
                    criticalTiles.Add(emptyTiles[i]);
                    // A tie with the best length joins criticalTilesMax. A strictly better capped
                    // length clears the list below and restarts it with this tile, so no tile is
                    // listed twice.
                    if (tClone.Length >= max)
                    {
                        criticalTilesMax.Add(emptyTiles[i]);
                    }
                    if(Math.Min(symbolsToWin, tClone.Length) > max)
                    {
                        max = tClone.Length;
                        LengthPossible = Math.Min(tClone.Length, symbolsToWin);
                        criticalTilesMax.Clear();
                        criticalTilesMax.Add(emptyTiles[i]);
                    }
                }
            }
        }
        /// <summary>
        /// Looks one move further ahead. If the line can already reach symbolsToWin, its best tiles
        /// become blocking. Otherwise each best tile is placed on a clone and kept when the line
        /// could then reach symbolsToWin. Critical is set when at least two such tiles exist, or
        /// when one of them leaves two or more best tiles. Update calls SetCritical2 instead of
        /// this method.
        /// </summary>
        private void SetCritical()
        {
            bool critical = false;
            if (LengthPossible == symbolsToWin)
            {
                foreach (var c in criticalTilesMax)
                {
                    blockingTiles.Add(c);
                }
                Critical = true;
                return;
            }
            Line line;
            int numCritial = 0;
            bool connectedCritial = false;
            foreach (var c in criticalTilesMax)
            {
                line = Clone(false);
                line.AddFigure(c.X, c.Y);
                line.SetLength();
                line.SetCriticalTiles();
                if (line.LengthPossible == symbolsToWin)
                {
                    numCritial++;
                    blockingTiles.Add(c);
                    if (line.criticalTilesMax.Count >= 2)
                        connectedCritial=true;
                }
            }

            if (connectedCritial)
                critical = true;
            if (numCritial >= 2)
                critical = true;
            Critical = critical;
            return;
        }
        /// <summary>
        /// Replaces blockingTiles on each call. When one placement reaches symbolsToWin, the best
        /// tiles from SetCriticalTiles are used and the method returns before the Distinct step.
        /// Otherwise gap tiles are found by patterns chosen by Type and symbolsToWin, and only 4, 5
        /// and 6 have patterns.
        /// </summary>
        public void SetCritical2()
        {
            blockingTiles = new List<SmartTile>();
            if (LengthPossible >= symbolsToWin)
            {
                foreach (var t in criticalTilesMax)
                {
                    blockingTiles.Add(t);
                }
                Critical = true;
                return;
            }
            // Each number passed with a pattern is the offset of a space inside that pattern. For
            // example, with '  XX ' and offset 1, a match at string index 3 adds tiles[4], and
            // putting X at that offset turns the pattern into ' XXX '. The string index is used as
            // a tile index, which only lines up while every tile renders as one character.
            if (Type == Figure.AI)
                switch (symbolsToWin)
                {
                    case 4:
                        foreach (var index in IndexOf("  XX ", 1))
                        {
                            blockingTiles.Add(tiles[index]);
                        }
                        foreach (var index in IndexOf(" X X ", 2))
                        {
                            blockingTiles.Add(tiles[index]);
                        }
                        foreach (var index in IndexOf(" XX  ", 3))
                        {
                            blockingTiles.Add(tiles[index]);
                        }

                        break;
                    case 5:
                        foreach (var index in IndexOf("  XXX ", 1))
                        {
                            blockingTiles.Add(tiles[index]);
                        }
                        foreach (var index in IndexOf(" X XX ", 2))
                        {
                            blockingTiles.Add(tiles[index]);
                        }
                        foreach (var index in IndexOf(" XX X ", 3))
                        {
                            blockingTiles.Add(tiles[index]);
                        }
                        foreach (var index in IndexOf(" XXX  ", 4))
                        {
                            blockingTiles.Add(tiles[index]);
                        }

                        break;
                    case 6:
                        foreach (var index in IndexOf("  XXXX ", 1))
                        {
                            blockingTiles.Add(tiles[index]);
                        }
                        foreach (var index in IndexOf(" X XXX ", 2))
                        {
                            blockingTiles.Add(tiles[index]);
                        }
                        foreach (var index in IndexOf(" XX XX ", 3))
                        {
                            blockingTiles.Add(tiles[index]);
                        }
                        foreach (var index in IndexOf(" XXX X ", 4))
                        {
                            blockingTiles.Add(tiles[index]);
                        }
                        foreach (var index in IndexOf(" XXXX  ", 5))
                        {
                            blockingTiles.Add(tiles[index]);
                        }

                        break;

                }
            else if (Type == Figure.player)
            {
                // Player lines use the same offsets with 'O' patterns; the cases are listed in a
                // different order but map the same way.
                switch (symbolsToWin)
                {
                    case 5:
                        {
                            foreach (var index in IndexOf("  OOO ", 1))
                            {
                                blockingTiles.Add(tiles[index]);
                            }
                            foreach (var index in IndexOf(" O OO ", 2))
                            {
                                blockingTiles.Add(tiles[index]);
                            }
                            foreach (var index in IndexOf(" OO O ", 3))
                            {
                                blockingTiles.Add(tiles[index]);
                            }
                            foreach (var index in IndexOf(" OOO  ", 4))
                            {
                                blockingTiles.Add(tiles[index]);
                            }
                            break;
                        }
                    case 4:
                        {
                            foreach (var index in IndexOf("  OO ", 1))
                            {
                                blockingTiles.Add(tiles[index]);
                            }
                            foreach (var index in IndexOf(" O O ", 2))
                            {
                                blockingTiles.Add(tiles[index]);
                            }
                            foreach (var index in IndexOf(" OO  ", 3))
                            {
                                blockingTiles.Add(tiles[index]);
                            }

                            break;
                        }
                    case 6:
                        {
                            foreach (var index in IndexOf("  OOOO ", 1))
                            {
                                blockingTiles.Add(tiles[index]);
                            }
                            foreach (var index in IndexOf(" O OOO ", 2))
                            {
                                blockingTiles.Add(tiles[index]);
                            }
                            foreach (var index in IndexOf(" OO OO ", 3))
                            {
                                blockingTiles.Add(tiles[index]);
                            }
                            foreach (var index in IndexOf(" OOO O ", 4))
                            {
                                blockingTiles.Add(tiles[index]);
                            }
                            foreach (var index in IndexOf(" OOOO  ", 5))
                            {
                                blockingTiles.Add(tiles[index]);
                            }

                            break;
                        }
                }
            }
            // Overlapping matches, and different patterns that point at the same gap, can add a
            // tile more than once, so duplicates are dropped before Critical is decided.
            blockingTiles = blockingTiles.Distinct().ToList();
            if (blockingTiles.Count > 0)
            {
                Critical = true;
            }
            else
            {
                Critical = false;
            }
        }

        /// <summary>
        /// Returns a line of the tiles before index, or null when fewer than symbolsToWin tiles
        /// come before it or none of them has this line's Type. For example, with symbolsToWin 4,
        /// index 5 yields tiles 0 to 4 and index 3 yields null. The sub-line shares the tile
        /// objects, calls SetLine on them, is not registered on a board and is not Updated.
        /// </summary>
        private Line GetLowerThan(int index)
        {
            if (index < 1 || index < symbolsToWin)
                return null;
            List<SmartTile> list = new List<SmartTile>();
            for (int i = 0;
            i < index; i++)
            {
                list.Add(tiles[i]);
            }
            if (!list.Exists(t => t.Type == Type))
                return null;
            var line = new Line(list, Direction, Type, false, gridWidth, gridHeight, symbolsToWin);
            return line;
        }
        /// <summary>
        /// A tile that is not in the line gives index -1, which the private overload turns into
        /// null.
        /// </summary>
        public Line GetLowerThan(SmartTile tile)
        {
            int index = tiles.IndexOf(tile);
            return GetLowerThan(index);
        }
        public Line GetLowerThan(int x, int y)
        {
            // Matches by coordinates rather than by reference; no match also gives null.
            int index = tiles.FindIndex(t => (t.X == x && t.Y == y));
            return GetLowerThan(index);
        }



        /// <summary>
        /// Needs at least symbolsToWin tiles after index. For example, with 9 tiles and
        /// symbolsToWin 4, index 4 leaves tiles 5 to 8, while index 5 gives null. An out-of-range
        /// index, or no tile of this Type, also gives null, and the sub-line shares its tiles the
        /// same way GetLowerThan's does.
        /// </summary>
        private Line GetHigherThan(int index)
        {
            if (index >= tiles.Count || index < 0 || tiles.Count - index - 1 < symbolsToWin)
                return null;
            List<SmartTile> list = new List<SmartTile>();
            for (int i = index + 1; i < tiles.Count; i++)
            {
                list.Add(tiles[i]);
            }
            if (!list.Exists(t => t.Type == Type))
                return null;
            var line = new Line(list, Direction, Type, false, gridWidth, gridHeight, symbolsToWin);
            return line;
        }
        public Line GetHigherThan(SmartTile tile)
        {
            int index = tiles.IndexOf(tile);
            return GetHigherThan(index);
        }
        public Line GetHigherThan(int x, int y)
        {
            int index = tiles.FindIndex(t => (t.X == x && t.Y == y));
            return GetHigherThan(index);
        }
       
        /// <summary>
        /// For every occurrence of s in ToString, including overlapping ones, adds the match
        /// position plus each offset in n. The search resumes one character after the last hit and
        /// rebuilds ToString on each pass. For example, ' X ' in ' X X ' matches at 0 and 2, so
        /// offset 1 yields 1 and 3.
        /// </summary>
        public List<int> IndexOf(string s, params int[] n)
        {
            List<int> results = new List<int>();
            int findAt = -1;
            while (true)
            {
                findAt = ToString().IndexOf(s, findAt + 1);
                if (findAt >= 0)
                {
                    for (int i = 0; i < n.Length; i++)
                    {
                        results.Add(findAt + n[i]);
                    }
                }
                else
                    break;
            }


            return results;

        }
        /// <summary>
        /// Returns true as soon as any given text occurs in ToString, and false when called with no
        /// arguments.
        /// </summary>
        public bool ContainsStringOr(params string[] strings)
        {
            for (int i = 0; i < strings.Length; i++)
            {
                if (ToString().Contains(strings[i]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Coordinates outside this line are ignored. The tile is set to this line's Type, so on a
        /// Clone only the copy changes.
        /// </summary>
        public void AddFigure(int x, int y)
        {
            SmartTile tile = tiles.Find(t => (t.X == x && t.Y == y));
            if (tile == null)
                return;

            tile.SetType(Type);
        }
        /// <summary>
        /// Joins each tile's own text in list order; the pattern offsets in SetCritical2 depend on
        /// this order.
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;
            for (int i = 0; i < tiles.Count; i++)
            {
                result += tiles[i].ToString();
            }
            return result;
        }
        public bool Contains(SmartTile tile)
        {
            return tiles.Contains(tile);
        }

        /// <summary>
        /// Read-only access by list position, not by coordinates.
        /// </summary>
        public SmartTile this[int i]
        {
            get
            {
                return tiles[i];
            }
        }


    }
}
