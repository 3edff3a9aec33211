/*
 * Picks the computer's next tile by fixed priority: its own win, a block of the player's win, its
 * own critical tiles, the player's critical tiles, then either a tile of its longest line or one
 * of the best-rated neighbour tiles. Blocks and critical moves can be skipped by random draws on
 * FuckUpProb, which UpdateProb raises by step up to end once a move counter passes a width-based
 * threshold. Fuckable vetoes some skips, and a flag left true by the last skip forces the
 * longest-line fallback.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor.MediumHard._14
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
        public override void UpdateProb()
        {
            
            //change of the difficulty reached
            if (SymbolsToWin == 4)
            {
                // With four to win the chance jumps straight to end, and the Math.Min below keeps
                // it there.
                FuckUpProb = end;
            }
            // Width 7 gives 7*7/6 - 49/6 = 0, so counter must exceed 0; Width 10 gives 3.5, so
            // counter must reach 4; Width 6 or less gives a negative threshold.
            if (counter > Width * (7f / 6f) - 49f / 6f)
            {
                // Nothing here resets start, so the ramp goes on at every later call.
                start = true;
            }
            if (start)
            {
                // Each call adds step and clamps at end, so 75 plus 20 against an end of 85 yields
                // 85.
                FuckUpProb = Math.Min(FuckUpProb + step, end);
            }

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
                // Wider boards always block a player win; width 6 or less may skip it, but only
                // when Fuckable agrees.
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
                // Skip chance is 0.9 times FuckUpProb capped at 70: 60 gives 54, while 85 gives
                // 76.5 and is held at 70; Fuckable is not asked here.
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
                // fuck is overwritten here, so only the latest draw decides which fallback runs.
                fuck = Randomizer.Random(FuckUpProb) && Fuckable();
                if (!fuck)
                {
                    return tiles.Random().Position;
                }
            }
            //random move, but with focus on my longest line

            if (Randomizer.Random(50) || fuck)
            {
                // Reached whenever fuck is still true or the draw on 50 succeeds; the first listed
                // tile is taken, not a random one.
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
            // Also keeps the Max call below from running on an empty sequence, which would throw.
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
                if (game.AILines.Max(l => l.LengthPossible) == 4)
                {
                    return true;
                }
            }
            // Otherwise a skip needs a GetNOptimal hit for 3 or 4; with none, the block is played.
            if(game.GetNOptimal(Figure.AI, 3).Count > 0 || game.GetNOptimal(Figure.AI, 4).Count > 0)
            {
                return true;
            }
            return false;
        }
    }
}
