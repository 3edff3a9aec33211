/*
 * Picks the computer's next tile by fixed priority: its own win, a block of the player's win, its
 * own critical tiles, the player's critical tiles, then either a tile of its longest line or one
 * of the best-rated neighbour tiles. Blocking steps can be skipped by random draws on FuckUpProb,
 * which UpdateProb raises by step up to end once a move counter passes a width-based threshold.
 * Its own critical tiles are taken only when a draw on 80 succeeds, and Fuckable can veto a
 * skipped block.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor.MediumHard._3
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
            SetupProps(0, 13, 75, 80);
        }
        public override void UpdateProb()
        {
            
            //change of the difficulty reached
            if (SymbolsToWin == 4)
            {
                // Four to win sets the chance straight to end; the clamp below never lets it rise
                // past that.
                FuckUpProb = end;
            }
            // Width 7 gives 7*7/6 - 49/6 = 0, so any counter above 0 starts the ramp; Width 10
            // gives 3.5, so counter must reach 4; Width 6 or less gives a negative threshold.
            if (counter > Width * (7f / 6f) - 49f / 6f)
            {
                // start is only ever set to true here, so once begun the ramp continues.
                start = true;
            }
            if (start)
            {
                // Adds step and clamps at end, e.g. 70 plus 13 against an end of 75 yields 75.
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
                // On wider boards a player win is always blocked; narrower ones may skip it only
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
            // A failed draw here leaves fuck untouched, so an earlier skipped block can still
            // steer the fallback.
            if (tiles.Count > 0 && Randomizer.Random(80))
            {
                return tiles.Random().Position;
            }
            //critical tile of player found
            tiles = game.GetCritical(Figure.player, true);
            if (tiles.Count > 0)
            {
                // Overwrites fuck, so only this latest skip decides the fallback when
                // player-critical tiles exist.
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
                // is taken, not a random one.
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
