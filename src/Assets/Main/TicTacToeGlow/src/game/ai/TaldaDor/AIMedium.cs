using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
    /// <summary>
    /// Medium difficulty AI.
    /// </summary>
    class AIMedium:AIPropabilityBase, IAIEngine
    {
   
        /// <summary>
        /// Initialize from a line board.
        /// </summary>
        /// <param name="game"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        public AIMedium(LineBoard game, int width, int height, int symbolsToWin)
            : base(game,width,height, symbolsToWin)
        {
            SetupProps();
        }


        /// <summary>
        /// Initialize from width and height.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        public AIMedium(int width, int height,int symbolsToWin)
            : base(width,height, symbolsToWin)
        {
            SetupProps();
        }
        /// <summary>
        /// Constructs the game with inactive tiles.
        /// </summary>
        /// <param name="width">3-20</param>
        /// <param name="height">3-20</param>
        /// <param name="symbolsToWin">3-9 (from 20 only 3-4), width and height must be at least symbolsToWin</param>
        /// <param name="inactiveTiles">inactive tiles</param>
        public AIMedium(int width, int height, int symbolsToWin, List<Tile> inactiveTiles)
            : base(width, height, symbolsToWin, inactiveTiles)
        {
            SetupProps();
        }

        public void SetupProps()
        {
            //Setup probabilities for algorithm
            SetupProps(0f, 0f, 10f, 5f, 75f, 50f, 80f);
        }

        
    }
}
