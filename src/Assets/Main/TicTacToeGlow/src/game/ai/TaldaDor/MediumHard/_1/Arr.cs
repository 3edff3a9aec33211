/*
 * Holds several medium-hard AI variants that share one move policy built on AIPropabilityHardBase.
 * They differ in the numbers passed to SetupProps, in whether UpdateProb is overridden, and in how
 * often a critical AI tile is passed over. GetBestMove walks a fixed priority: take an AI win,
 * block a player win, play an AI critical tile, block a player critical tile, then either extend
 * the AI's longest tiles or pick among the three best neighbor tiles by EvalFunction. Random
 * checks on FuckUpProb, gated by Fuckable, let the AI skip blocks, and a skip carries over into
 * the final choice.
 */
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor.MediumHard._1;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;


namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor.MediumHard._1
{
    
    /// <summary>
    /// Variant with SetupProps(0, 17, 85, 80) that keeps the base UpdateProb. It plays its own
    /// critical tile only when a Randomizer.Random(80) check passes.
    /// </summary>
    class AIMediumHard : AIPropabilityHardBase, IAIEngine
    {
       
        /// <summary>
        /// Every constructor runs SetupProbs after the base constructor, so the probability fields
        /// are set whichever overload is used.
        /// </summary>
        public AIMediumHard(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin) { SetupProbs(); }
        /// <summary>
        /// AISelector's second GetMediumHardAi reaches this overload with the inactive tile list.
        /// </summary>
        public AIMediumHard(int width, int height, int symbolsToWin, List<Tile> inactiveTiles) : base(width, height, symbolsToWin, inactiveTiles) { SetupProbs(); }
        public AIMediumHard(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin) { SetupProbs(); }
        public void SetupProbs()
        {
            SetupProps(0, 17, 85, 80);
        }
        public override Vector2 GetBestMove()
        {
            List<SmartTile> ls;
            Boolean fuckup = false;

            // An immediate AI win is taken first and is never skipped.
            ls = game.GetWinning(Figure.AI);
            if (ls.Count > 0)
                return ls.Random().Position;
            ls = game.GetWinning(Figure.player);
            if (ls.Count > 0)
            {
                // On boards of width 6 or less the block can be skipped after a random FuckUpProb
                // check. Fuckable returns true whenever Width <= 6, so here only the random check
                // decides. Wider boards always block.
                if (Width <= 6)
                {
                    fuckup = Randomizer.Random(FuckUpProb) && Fuckable();
                    if (!fuckup)
                        return ls.Random().Position;
                }
                else
                    return ls.Random().Position;
            }
            ls = game.GetCritical(Figure.AI, false);


            // When the AI has critical tiles but the Randomizer.Random(80) check fails, fuckup is
            // not set, so control moves on to blocking the player.
            if (ls.Count > 0 && Randomizer.Random(80))
                return ls.Random().Position;
            // For a player critical tile, a passed random check together with Fuckable lets the AI
            // skip the block. fuckup then stays true and forces the longest-tiles branch below.
            ls = game.GetCritical(Figure.player, true);
            if (ls.Count > 0)
            {
                fuckup = Randomizer.Random(FuckUpProb) && Fuckable();
                if (!fuckup)
                    return ls.Random().Position;
            }
            // The longest-tiles branch runs on a coin flip or after any skip. If it finds nothing,
            // control falls to the final random neighbor rather than to the EvalFunction branch.
            if (Randomizer.Random(50) || fuckup)
            {
                ls = game.GetLongestTiles(Figure.AI);
                if (ls.Count > 0)
                    return ls.First().Position;
            }
            else
            {
                ls = game.GetActiveTilesNeighbor();
                if (ls.Count > 0)
                {
                    // Neighbors are sorted by EvalFunction, highest first, and cut to the top
                    // three; one of those is picked at random. With five candidates,
                    // RemoveRange(3, 2) drops the two weakest.
                    ls = ls.OrderByDescending(t => t.EvalFunction()).ToList();
                    if (ls.Count > 3)
                        ls.RemoveRange(3, ls.Count - 3);
                    return ls.Random().Position;
                }
            }
            // Reached only when the chosen branch found no tile.
            return game.GetActiveTilesNeighbor().Random().Position;
        }
        /// <summary>
        /// Decides whether a skip is allowed. It returns true when the AI has no lines, when
        /// SymbolsToWin is 4 or Width &lt;= 6, when more than four symbols are needed and the AI's
        /// longest possible line length is 4, or when GetNOptimal returns any AI tiles for 3 or 4.
        /// Otherwise it returns false.
        /// </summary>
        protected override bool Fuckable()
        {
            if (game.AILines.Count < 1)
                return true;
            if (SymbolsToWin == 4 || Width <= 6)
                return true;
            if (SymbolsToWin > 4)
            {
                // The empty-list case returned above, so Max always has lines to read.
                if (game.AILines.Max(l => l.LengthPossible) == 4)
                    return true;
            }
            if (game.GetNOptimal(Figure.AI, 3).Count > 0 || game.GetNOptimal(Figure.AI, 4).Count > 0)
                return true;
            return false;
        }
    }
}
namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor.MediumHard._10
{
    
    /// <summary>
    /// Variant with SetupProps(0, 13, 75, 80). It overrides UpdateProb and may pass over its own
    /// critical tile with a chance tied to FuckUpProb.
    /// </summary>
    class AIMediumHard : AIPropabilityHardBase, IAIEngine
    {
       
        public AIMediumHard(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin) { SetupProbs(); }
        public AIMediumHard(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin) { SetupProbs(); }
        public AIMediumHard(int width, int height, int symbolsToWin, List<Tile> inactiveTiles) : base(width, height, symbolsToWin, inactiveTiles) { SetupProbs(); }
        public void SetupProbs()
        {
            SetupProps(0, 13, 75, 80);
        }
        public override void UpdateProb()
        {
            if (SymbolsToWin == 4)
            {
                // With four symbols to win, FuckUpProb is set to end on every call; the Min below
                // keeps it no higher than end.
                FuckUpProb = end;
            }


            // The threshold grows with board width. Width 7 gives 0, width 10 gives 3.5, and width
            // 13 gives 7, so larger boards need a higher counter before FuckUpProb starts to
            // change.
            if (counter > Width * (7 / 6f) - 49 / 6f)
            {
                start = true;
            }
            if (start)
            {
                // start is never reset here, so once the threshold is crossed, every later call
                // adds step until end is reached.
                FuckUpProb = Math.Min(FuckUpProb + step, end);
            }
        }
        public override Vector2 GetBestMove()
        {
            List<SmartTile> ls;
            Boolean fuckup = false;

            ls = game.GetWinning(Figure.AI);
            if (ls.Count > 0)
                return ls.Random().Position;
            ls = game.GetWinning(Figure.player);
            if (ls.Count > 0)
            {
                if (Width <= 6)
                {
                    fuckup = Randomizer.Random(FuckUpProb) && Fuckable();
                    if (!fuckup)
                        return ls.Random().Position;
                }
                else
                    return ls.Random().Position;
            }
            ls = game.GetCritical(Figure.AI, false);




            if (ls.Count > 0)
            {
                // The chance to pass over the AI's own critical tile is FuckUpProb * 0.7, capped
                // at 70; for example 40 gives 28 and 100 gives 70. Unlike the player checks, this
                // one does not consult Fuckable. A skip here leaves fuckup true if the player has
                // no critical tile.
                fuckup = Randomizer.Random((float)Math.Min(FuckUpProb * 0.7, 70));
                if (!fuckup)
                    return ls.Random().Position;
            }
            ls = game.GetCritical(Figure.player, true);
            if (ls.Count > 0)
            {
                fuckup = Randomizer.Random(FuckUpProb) && Fuckable();
                if (!fuckup)
                    return ls.Random().Position;
            }
            // fuckup may come from either skip above, because the player check reassigns it only
            // when the player has critical tiles.
            if (Randomizer.Random(50) || fuckup)
            {
                ls = game.GetLongestTiles(Figure.AI);
                if (ls.Count > 0)
                    return ls.First().Position;
            }
            else
            {
                ls = game.GetActiveTilesNeighbor();
                if (ls.Count > 0)
                {
                    ls = ls.OrderByDescending(t => t.EvalFunction()).ToList();
                    if (ls.Count > 3)
                        ls.RemoveRange(3, ls.Count - 3);
                    return ls.Random().Position;
                }
            }

            // Reached only when the chosen branch found no tile.
            return game.GetActiveTilesNeighbor().Random().Position;
        }
        protected override bool Fuckable()
        {
            if (game.AILines.Count < 1)
                return true;
            if (SymbolsToWin == 4 || Width <= 6)
                return true;
            if (SymbolsToWin > 4)
            {
                if (game.AILines.Max(l => l.LengthPossible) == 4)
                    return true;
            }
            if (game.GetNOptimal(Figure.AI, 3).Count > 0 || game.GetNOptimal(Figure.AI, 4).Count > 0)
                return true;
            return false;
        }
    }
}
namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor.MediumHard._11
{
    
    /// <summary>
    /// Variant with SetupProps(0, 15, 80, 80). Apart from those values and the 0.9 factor on its
    /// own-critical skip, it matches the variant in _10.
    /// </summary>
    class AIMediumHard : AIPropabilityHardBase, IAIEngine
    {
      
        public AIMediumHard(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin) { SetupProbs(); }
        public AIMediumHard(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin) { SetupProbs(); }
        public AIMediumHard(int width, int height, int symbolsToWin, List<Tile> inactiveTiles) : base(width, height, symbolsToWin, inactiveTiles) { SetupProbs(); }
        public void SetupProbs()
        {
            SetupProps(0, 15, 80, 80);
        }
        public override void UpdateProb()
        {
            if (SymbolsToWin == 4)
            {
                FuckUpProb = end;
            }


            if (counter > Width * (7 / 6f) - 49 / 6f)
            {
                start = true;
            }
            if (start)
            {
                FuckUpProb = Math.Min(FuckUpProb + step, end);
            }
        }
        public override Vector2 GetBestMove()
        {
            List<SmartTile> ls;
            Boolean fuckup = false;

            ls = game.GetWinning(Figure.AI);
            if (ls.Count > 0)
                return ls.Random().Position;
            ls = game.GetWinning(Figure.player);
            if (ls.Count > 0)
            {
                if (Width <= 6)
                {
                    fuckup = Randomizer.Random(FuckUpProb) && Fuckable();
                    if (!fuckup)
                        return ls.Random().Position;
                }
                else
                    return ls.Random().Position;
            }
            ls = game.GetCritical(Figure.AI, false);

            if (ls.Count > 0)
            {
                // The skip chance is FuckUpProb * 0.9, capped at 70; for example 40 gives 36. At
                // the same FuckUpProb, this variant passes over its own critical tiles more often
                // than the variants using 0.7.
                fuckup = Randomizer.Random((float)Math.Min(FuckUpProb * 0.9, 70));
                if (!fuckup)
                    return ls.Random().Position;
            }
            ls = game.GetCritical(Figure.player, true);
            if (ls.Count > 0)
            {
                fuckup = Randomizer.Random(FuckUpProb) && Fuckable();
                if (!fuckup)
                    return ls.Random().Position;
            }
            if (Randomizer.Random(50) || fuckup)
            {
                ls = game.GetLongestTiles(Figure.AI);
                if (ls.Count > 0)
                    return ls.First().Position;
            }
            else
            {
                ls = game.GetActiveTilesNeighbor();
                if (ls.Count > 0)
                {
                    ls = ls.OrderByDescending(t => t.EvalFunction()).ToList();
                    if (ls.Count > 3)
                        ls.RemoveRange(3, ls.Count - 3);
                    return ls.Random().Position;
                }
            }

            return game.GetActiveTilesNeighbor().Random().Position;
        }
        protected override bool Fuckable()
        {
            if (game.AILines.Count < 1)
                return true;
            if (SymbolsToWin == 4 || Width <= 6)
                return true;
            if (SymbolsToWin > 4)
            {
                if (game.AILines.Max(l => l.LengthPossible) == 4)
                    return true;
            }
            if (game.GetNOptimal(Figure.AI, 3).Count > 0 || game.GetNOptimal(Figure.AI, 4).Count > 0)
                return true;
            return false;
        }
    }
}
namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor.MediumHard._12
{
  
    /// <summary>
    /// Uses the same SetupProps values as _11 but the 0.7 factor of _10 on its own-critical skip.
    /// </summary>
    class AIMediumHard : AIPropabilityHardBase, IAIEngine
    {
      
        public AIMediumHard(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin) { SetupProbs(); }
        public AIMediumHard(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin) { SetupProbs(); }
        public AIMediumHard(int width, int height, int symbolsToWin, List<Tile> inactiveTiles) : base(width, height, symbolsToWin, inactiveTiles) { SetupProbs(); }
        public void SetupProbs()
        {
            SetupProps(0, 15, 80, 80);
        }
        public override void UpdateProb()
        {
            if (SymbolsToWin == 4)
            {
                FuckUpProb = end;
            }


            if (counter > Width * (7 / 6f) - 49 / 6f)
            {
                start = true;
            }
            if (start)
            {
                FuckUpProb = Math.Min(FuckUpProb + step, end);
            }
        }
        public override Vector2 GetBestMove()
        {
            List<SmartTile> ls;
            Boolean fuckup = false;

            ls = game.GetWinning(Figure.AI);
            if (ls.Count > 0)
                return ls.Random().Position;
            ls = game.GetWinning(Figure.player);
            if (ls.Count > 0)
            {
                if (Width <= 6)
                {
                    fuckup = Randomizer.Random(FuckUpProb) && Fuckable();
                    if (!fuckup)
                        return ls.Random().Position;
                }
                else
                    return ls.Random().Position;
            }
            ls = game.GetCritical(Figure.AI, false);




            if (ls.Count > 0)
            {
                // For example, a FuckUpProb of 80 gives a skip chance of 56 here.
                fuckup = Randomizer.Random((float)Math.Min(FuckUpProb * 0.7, 70));
                if (!fuckup)
                    return ls.Random().Position;
            }
            ls = game.GetCritical(Figure.player, true);
            if (ls.Count > 0)
            {
                fuckup = Randomizer.Random(FuckUpProb) && Fuckable();
                if (!fuckup)
                    return ls.Random().Position;
            }
            if (Randomizer.Random(50) || fuckup)
            {
                ls = game.GetLongestTiles(Figure.AI);
                if (ls.Count > 0)
                    return ls.First().Position;
            }
            else
            {
                ls = game.GetActiveTilesNeighbor();
                if (ls.Count > 0)
                {
                    ls = ls.OrderByDescending(t => t.EvalFunction()).ToList();
                    if (ls.Count > 3)
                        ls.RemoveRange(3, ls.Count - 3);
                    return ls.Random().Position;
                }
            }

            return game.GetActiveTilesNeighbor().Random().Position;
        }
        protected override bool Fuckable()
        {
            if (game.AILines.Count < 1)
                return true;
            if (SymbolsToWin == 4 || Width <= 6)
                return true;
            if (SymbolsToWin > 4)
            {
                if (game.AILines.Max(l => l.LengthPossible) == 4)
                    return true;
            }
            if (game.GetNOptimal(Figure.AI, 3).Count > 0 || game.GetNOptimal(Figure.AI, 4).Count > 0)
                return true;
            return false;
        }
    }
}
namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor.MediumHard._13
{
   
    /// <summary>
    /// Uses the same SetupProps values as _1 but, unlike it, overrides UpdateProb and may skip its
    /// own critical tile with a chance of FuckUpProb * 0.7, capped at 70.
    /// </summary>
    class AIMediumHard : AIPropabilityHardBase, IAIEngine
    {
       
        public AIMediumHard(LineBoard game, int width, int height, int symbolsToWin) : base(game, width, height, symbolsToWin) { SetupProbs(); }
        public AIMediumHard(int width, int height, int symbolsToWin) : base(width, height, symbolsToWin) { SetupProbs(); }
        public AIMediumHard(int width, int height, int symbolsToWin, List<Tile> inactiveTiles) : base(width, height, symbolsToWin, inactiveTiles) { SetupProbs(); }
        public void SetupProbs()
        {
            SetupProps(0, 17, 85, 80);
        }
        public override void UpdateProb()
        {
            if (SymbolsToWin == 4)
            {
                FuckUpProb = end;
            }


            // On a width-13 board the counter must exceed 7 before FuckUpProb starts to climb.
            if (counter > Width * (7 / 6f) - 49 / 6f)
            {
                start = true;
            }
            if (start)
            {
                FuckUpProb = Math.Min(FuckUpProb + step, end);
            }
        }
        public override Vector2 GetBestMove()
        {
            List<SmartTile> ls;
            Boolean fuckup = false;

            ls = game.GetWinning(Figure.AI);
            if (ls.Count > 0)
                return ls.Random().Position;
            ls = game.GetWinning(Figure.player);
            if (ls.Count > 0)
            {
                if (Width <= 6)
                {
                    fuckup = Randomizer.Random(FuckUpProb) && Fuckable();
                    if (!fuckup)
                        return ls.Random().Position;
                }
                else
                    return ls.Random().Position;
            }
            ls = game.GetCritical(Figure.AI, false);

            if (ls.Count > 0)
            {
                fuckup = Randomizer.Random((float)Math.Min(FuckUpProb * 0.7, 70));
                if (!fuckup)
                    return ls.Random().Position;
            }
            ls = game.GetCritical(Figure.player, true);
            if (ls.Count > 0)
            {
                fuckup = Randomizer.Random(FuckUpProb) && Fuckable();
                if (!fuckup)
                    return ls.Random().Position;
            }
            if (Randomizer.Random(50) || fuckup)
            {
                ls = game.GetLongestTiles(Figure.AI);
                if (ls.Count > 0)
                    return ls.First().Position;
            }
            else
            {
                ls = game.GetActiveTilesNeighbor();
                if (ls.Count > 0)
                {
                    ls = ls.OrderByDescending(t => t.EvalFunction()).ToList();
                    if (ls.Count > 3)
                        ls.RemoveRange(3, ls.Count - 3);
                    return ls.Random().Position;
                }
            }

            // Reached only when the chosen branch found no tile.
            return game.GetActiveTilesNeighbor().Random().Position;
        }
        protected override bool Fuckable()
        {
            if (game.AILines.Count < 1)
                return true;
            if (SymbolsToWin == 4 || Width <= 6)
                return true;
            if (SymbolsToWin > 4)
            {
                if (game.AILines.Max(l => l.LengthPossible) == 4)
                    return true;
            }
            if (game.GetNOptimal(Figure.AI, 3).Count > 0 || game.GetNOptimal(Figure.AI, 4).Count > 0)
                return true;
            return false;
        }
    }
}
