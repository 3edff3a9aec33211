using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
    /// <summary>
    /// AI that calculates the best move.
    /// </summary>
    class AIHard : AIPropabilityHardBase, IAIEngine
    {
       
        /// <summary>
        /// Initialize from LineBoard class
        /// </summary>
        /// <param name="game"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        public AIHard(LineBoard game, int width, int height, int symbolsToWin)
            : base(game, width, height, symbolsToWin)
        {
            SetupProbs();
        }

        /// <summary>
        /// Initialize from width and height with default LineBoard class.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        public AIHard(int width, int height, int symbolsToWin)
            : base( width, height, symbolsToWin)
        {
            SetupProbs();
        }

        /// <summary>
        /// Initialize from width and height with default LineBoard class and inactive tiles.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        public AIHard(int width, int height, int symbolsToWin, List<Tile> inactiveTiles)
            : base(width, height, symbolsToWin,inactiveTiles)
        {
            SetupProbs();
        }


        /// <summary>
        /// Setup probabilities
        /// </summary>
        public void SetupProbs()
        {
            SetupProps(0f, 7f, 60f, 80f);

        }
       
    }
}
