/*
 * Picks the computer's next tile by fixed priority: its own win, a block of the player's win, its
 * own critical tiles, the player's critical tiles, then either a tile of its longest line or one
 * of the best-rated neighbour tiles. Both blocking steps can be skipped by random draws on
 * FuckUpProb, subject to Fuckable, while its own critical tiles are taken only when a separate
 * draw on 60 succeeds. SetupProbs hands four fixed numbers to the base SetupProps after the base
 * constructor has run.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor.MediumHard._2
{
    class AIMediumHard : AIPropabilityHardBase, IAIEngine
    {
        public AIMediumHard(LineBoard game, int width, int height, int symbolsToWin)
        : base(game, width, height, symbolsToWin)
        {
            SetupProbs();
        }

        public AIMediumHard(int width, int height, int symbolsToWin)
            : base(width, height, symbolsToWin)
        {
            SetupProbs();
        }

        public AIMediumHard(int width, int height, int symbolsToWin, List<Tile> inactiveTiles)
            : base(width, height, symbolsToWin, inactiveTiles)
        {
            SetupProbs();
        }

        public void SetupProbs()
        {
            SetupProps(0, 17, 85, 80);
        }

        public override Vector2 GetBestMove()
        {
            List<SmartTile> tiles;
            bool fuck = false;
            //win I found
            tiles = game.GetWinning(Figure.AI);
            if (tiles.Count > 0)
            {
                return tiles.Random().Position;
            }
            //win player found
            tiles = game.GetWinning(Figure.player);
            if (tiles.Count > 0)
            {
                // Only boards of width 6 or less can skip this block, and only when Fuckable also
                // returns true.
                if (Width <= 6)
                {
                    fuck = Randomizer.Random(FuckUpProb) && Fuckable();
                    if (!fuck)
                    {
                        return tiles.Random().Position;
                    }
                }
                else
                {
                    return tiles.Random().Position;
                }
            }
            //critcal to n-1 tile --> AI
            tiles = game.GetCritical(Figure.AI, false);
            // This draw leaves fuck alone, so a skipped player-win block still steers the fallback
            // unless a player-critical tile makes a new draw.
            if (tiles.Count > 0 && Randomizer.Random(60))
            {
                return tiles.Random().Position;
            }
            //critical tile of player found
            tiles = game.GetCritical(Figure.player, true);
            if (tiles.Count > 0)
            {
                // fuck is overwritten here, so the latest skip is the one that counts.
                fuck = Randomizer.Random(FuckUpProb) && Fuckable();
                if (!fuck)
                {
                    return tiles.Random().Position;
                }
            }
            //random move, but with focus on my longest line

            if (Randomizer.Random(50) || fuck)
            {
                // Reached whenever fuck is true or the draw on 50 succeeds; the first listed tile
                // is used, not a random one.
                tiles = game.GetLongestTiles(Figure.AI);
                if (tiles.Count > 0)
                {
                    return tiles.First().Position;
                }
            }
            else
            {
                //random but select tiles with good evaluation afterwards
                tiles = game.GetActiveTilesNeighbor();
                if (tiles.Count > 0)
                {
                    tiles = tiles.OrderByDescending(t => t.EvalFunction()).ToList();
                    if (tiles.Count > 3)
                    {
                        // Lists longer than three shrink to the three best-rated.
                        tiles.RemoveRange(3, tiles.Count - 3);
                    }
                    return tiles.Random().Position;
                }
            }
            return game.GetActiveTilesNeighbor().Random().Position;
        }

        protected override bool Fuckable()
        {
            // Also keeps the Max below from running on an empty AILines, which would throw.
            if(game.AILines.Count < 1)
            {
                return true;
            }
            if (SymbolsToWin == 4 || Width <= 6)
            {
                return true;
            }
            if (SymbolsToWin > 4)
            {
                // When more than four are needed, a best possible AI line of exactly 4 permits the
                // skip.
                if (game.AILines.Max(l => l.LengthPossible) == 4)
                {
                    return true;
                }
            }
            // Otherwise the skip is allowed only if GetNOptimal finds AI tiles for 3 or 4.
            if (game.GetNOptimal(Figure.AI, 3).Count > 0 || game.GetNOptimal(Figure.AI, 4).Count > 0)
            {
                return true;
            }
            return false;
        }
    }
}
