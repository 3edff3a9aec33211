/*
 * Picks the computer's next move by walking a fixed priority list: win, block the player's win,
 * build a critical tile, block the player's critical tile, then either lengthen the longest own
 * line or pick among the best-scoring neighbour tiles. Some blocking and building steps can be
 * skipped with chance FuckUpProb. UpdateProb raises that chance by step toward end. Fuckable
 * limits when a skipped block is allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;


namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor.MediumHard._9
{
    /// <summary>
    /// Every constructor calls SetupProbs after the base constructor, so the chance settings are in
    /// place before the first move is asked for.
    /// </summary>
    class AIMediumHard : AIPropabilityHardBase, IAIEngine
    {
        public AIMediumHard(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin)
        {
            SetupProbs();
        }

        public AIMediumHard(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin)
        {
            SetupProbs();
        }

        public AIMediumHard(int width, int height, int symbolsToWin, List<Tile> inactiveTiles) : base(width, height, symbolsToWin, inactiveTiles)
        {
            SetupProbs();
        }

        public void SetupProbs()
        {
            SetupProps(0, 13, 75, 80);
        }

        /// <summary>
        /// Meant to run once per turn. start latches true and nothing here resets it, so after the
        /// threshold FuckUpProb grows by step on every call until Math.Min holds it at end.
        /// </summary>
        public override void UpdateProb()
        {
            // With four to win the chance jumps straight to end, and the ramp below cannot go past
            // it.
            if (SymbolsToWin == 4)
            {
                FuckUpProb = end;
            }

            // The threshold grows with width. Width 7 gives 0, so ramping begins once counter is
            // 1; Width 9 gives about 2.33, so it begins at counter 3.
            if (counter > Width * 1.1666666f - 8.166667f) // 1.1666666 = 10.5 / 9, magic number determined by size of board
            {
                start = true;
            }

            if (start)
            {
                FuckUpProb = Math.Min(FuckUpProb + step, end);
            }

            // -8.166667 because bot switch teams. So it counts only for one sign.
        }


        public override Vector2 GetBestMove()
        {
            List<SmartTile> tiles;
            bool fuck = false;
            tiles = game.GetWinning(Figure.AI); // step to win
            if (tiles.Count > 0)
            {
                return tiles.Random().Position;
            }

            tiles = game.GetWinning(Figure.player); // block player to win
            if (tiles.Count > 0)
            {
                // On boards wider than 6 a winning threat is always blocked. On 6 or narrower
                // Fuckable always returns true, so only the FuckUpProb roll decides.
                if (Width <= 6) // its really important on the begining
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

            tiles = game.GetCritical(Figure.AI,false);  // make it win
            if (tiles.Count > 0)
            {
                // Skipping here uses 90% of FuckUpProb, capped at 70, and does not consult
                // Fuckable. For example, FuckUpProb 80 gives 72, which the cap lowers to 70.
                fuck = Randomizer.Random((float)Math.Min(FuckUpProb * 0.9, 70));
                if (!fuck)
                {
                    return tiles.Random().Position;
                }
            }

            tiles = game.GetCritical(Figure.player, true); // block player to do win
            if (tiles.Count > 0)
            {
                fuck = Randomizer.Random(FuckUpProb) && Fuckable();
                if (!fuck)
                {
                    return tiles.Random().Position;
                }
            }
            
            // fuck keeps the result of the last roll that ran, so a skipped block or build forces
            // the longest-line branch instead of the coin flip.
            if (Randomizer.Random(50) || fuck)
            {
                tiles = game.GetLongestTiles(Figure.AI); // make your lines longer
                if (tiles.Count > 0)
                {
                    return tiles.First().Position;
                }
            }
            else
            {
                // expend lines
                tiles = game.GetActiveTilesNeighbor();

                if (tiles.Count > 0)
                {
                    tiles = tiles.OrderByDescending(t => t.EvalFunction()).ToList();
                    // Only lists of more than three are cut to the top three. Ten tiles leave 3.
                    if (tiles.Count > 3)
                    {
                        tiles.RemoveRange(3,tiles.Count - 3);
                    }

                    return tiles.Random().Position;
                }
            }

            // Reached when the chosen branch produced no tile.
            return game.GetActiveTilesNeighbor().Random().Position;
        }

        /// <summary>
        /// Returns true, allowing a skipped block, when any of these holds: there are no AI lines,
        /// four are needed to win, width is 6 or less, more than four are needed and the longest
        /// possible AI line is exactly 4, or an N-optimal AI tile exists for 3 or 4.
        /// </summary>
        protected override bool Fuckable()
        {
            if (game.AILines.Count < 1)
            {
                return true;
            }
            if (SymbolsToWin == 4 ) // in this case FinishProb is 100, so will be undefine
            {
                return true;
            }
            if (Width <= 6)
            {
                return true;
            }
            if (SymbolsToWin > 4) // in this case FinishProb is 100, so will be undefine
            {
                if(game.AILines.Max(l=>l.LengthPossible) == 4) // there is no qurantee to win...
                    return true;
            }

            if (game.GetNOptimal(Figure.AI, 3).Count > 0 || game.GetNOptimal(Figure.AI, 4).Count > 0)
            {
                return true;
            }

            return false;
        }
    }
}
