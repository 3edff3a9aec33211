/*
 * Picks the computer's next tile by fixed priority: its own win, a block of the player's win, its
 * own critical tiles, the player's critical tiles, then either a tile of its longest line or one
 * of the best-rated neighbour tiles. Each non-winning step can be skipped by a random draw tied to
 * FuckUpProb, and the blocking steps also need Fuckable to agree. SetupProbs hands four fixed
 * numbers to the base SetupProps after the base constructor has run, and a flag left true by the
 * last skip forces the longest-line fallback.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor.MediumHard._7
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
            SetupProps(0, 16, 85, 80);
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
                // On boards wider than 6 a player win is always blocked; narrower ones may skip it
                // only with Fuckable's consent.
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
            if (tiles.Count > 0)
            {
                // Skip chance is 0.9 times FuckUpProb capped at 70: 50 gives 45, while 85 gives
                // 76.5 and is held at 70; Fuckable plays no part here.
                fuck = Randomizer.Random((float)Math.Min(FuckUpProb * 0.9, 70));
                if (!fuck)
                {
                    return tiles.Random().Position;
                }
            }
            //critical tile of player found
            tiles = game.GetCritical(Figure.player, true);
            if (tiles.Count > 0)
            {
                // Overwrites fuck, so the latest skip is the one that counts.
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
                // is taken rather than a random one.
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
                        // More than three candidates are cut to the three best-rated.
                        tiles.RemoveRange(3, tiles.Count - 3);
                    }
                    return tiles.Random().Position;
                }
            }
            return game.GetActiveTilesNeighbor().Random().Position;
        }

        protected override bool Fuckable()
        {
            // Also guards the Max call below, which throws on an empty sequence.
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
                // With more than four needed, a best possible AI line of exactly 4 allows the
                // skip.
                if (game.AILines.Max(l => l.LengthPossible) == 4)
                {
                    return true;
                }
            }
            // Otherwise a skip needs GetNOptimal to find AI tiles for 3 or 4; with none, the block
            // is played.
            if(game.GetNOptimal(Figure.AI, 3).Count > 0 || game.GetNOptimal(Figure.AI, 4).Count > 0)
            {
                return true;
            }

            return false;
        }
    }
}
