/*
 * Medium-hard AI with a shorter priority list than the hardcore level: take a win, block the
 * player's win, extend its own critical line, block the player's critical line, then fall back to
 * its longest line or a top-scored neighbour. It has no fork step, uses a fixed roll of 80 for its
 * own critical lines, and takes its probabilities from SetupProps(0, 17, 85, 80).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
    class AIMediumHard : AIPropabilityHardBase, IAIEngine
    {
        /// <summary>
        /// Initialize from LineBoard class
        /// </summary>
        /// <param name="game"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        public AIMediumHard(LineBoard game, int width, int height, int symbolsToWin)
            : base(game, width, height, symbolsToWin)
        {
            SetupProbs();
        }

        /// <summary>
        /// Initialize from width and height with default LineBoard class and inactive tiles.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        public AIMediumHard(int width, int height, int symbolsToWin, List<Tile> inactiveTiles)
            : base(width, height, symbolsToWin, inactiveTiles)
        {
            SetupProbs();
        }

        /// <summary>
        /// Initialize from width and height with default LineBoard class.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        public AIMediumHard(int width, int height, int symbolsToWin)
            : base(width, height, symbolsToWin)
        {
            SetupProbs();
        }

        //Setup probabilities for algorithm
        public  void SetupProbs()
        {
            SetupProps(0f, 17f, 85f, 80f);

        }



        public override Vector2 GetBestMove()
        {
            List<SmartTile > tiles;
            bool bFuckup = false;
            tiles = game.GetWinning(Figure.AI);
            if (tiles.Count > 0)
                return tiles.Random().Position;
            tiles = game.GetWinning(Figure.player);

            // The else pairs with the inner Width check: on boards wider than 6 a player win is
            // always blocked, and on narrower ones the block is skipped when the FuckUpProb roll
            // passes and Fuckable() agrees.
            if (tiles.Count > 0)
                if (Width <= 6)
                {
                    bFuckup = AiRandomizer.Random(FuckUpProb) && Fuckable();
                    if (!bFuckup) return tiles.Random().Position;
                }
                else
                    return tiles.Random().Position;

            tiles = game.GetCritical(Figure.AI, false);
            if (tiles.Count > 0 && AiRandomizer.Random(80))
                return tiles.Random().Position;
            // Critical player lines are queried with the flag true, unlike the AI's own query in
            // the step above.
            tiles = game.GetCritical(Figure.player, true);


            if (tiles.Count > 0)
            {
                bFuckup = AiRandomizer.Random(FuckUpProb) && Fuckable();
                if (!bFuckup)
                    return tiles.Random().Position;
            }

            // bFuckup keeps the last roll taken, so a skipped block sends the move to the AI's
            // longest line; otherwise a 50 roll chooses between that and a random pick from the
            // top 3 neighbouring tiles by EvalFunction.
            if (AiRandomizer.Random(50) || bFuckup)
            {
                tiles = game.GetLongestTiles(Figure.AI);
                if (tiles.Count > 0)
                    return tiles.First().Position;
            }
            else
            {
                tiles = game.GetActiveTilesNeighbor();
                if (tiles.Count > 0)
                {
                    tiles = tiles.OrderByDescending(t => t.EvalFunction()).ToList();

                    if (tiles.Count > 3)
                        tiles.RemoveRange(3, tiles.Count - 3);
                    return tiles.Random().Position;

                }
            }

            // Reached when the chosen branch found no tile; picks any neighbouring active tile at
            // random.
            return game.GetActiveTilesNeighbor().Random().Position;
        }

        
        /// <summary>
        /// Allows a mistake in four cases: the AI has no lines; 4 symbols win or the board is at
        /// most 6 wide; more than 4 are needed but the best AI line can reach only 4; or
        /// GetNOptimal finds AI tiles for 3 or 4. For example, a 7-wide board needing 5 whose
        /// longest possible AI line is 4 returns true.
        /// </summary>
        protected override bool Fuckable()
        {
            if (game.AILines.Count < 1)
                return true;
            if (SymbolsToWin == 4 || Width <= 6)
                return true;
            if ( SymbolsToWin > 4)
        
                if (game.AILines.Max(l => l.LengthPossible) == 4)
                    return true;
            if (game.GetNOptimal(Figure.AI, 3).Count > 0 || game.GetNOptimal(Figure.AI, 4).Count > 0)
                return true;

            return false;
        }
    }
}
