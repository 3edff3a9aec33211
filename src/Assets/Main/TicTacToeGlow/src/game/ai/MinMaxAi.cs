/*
 * An AIEngine that, by default, is given a list holding a single MinMaxStrategy; the second
 * constructor takes any strategy list. GetBestMove returns the base result unchanged.
 */
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.game.ai.Strategy;

namespace Assets.Main.TicTacToeGlow.src.game.ai
{
    public class MinMaxAi : AIEngine
    {
        public MinMaxAi(int w, int h, int symbolsToWin, GameGrid gameEngine)
            : base(w, h, symbolsToWin, gameEngine,new List<IAIStrategy>(){new MinMaxStrategy()})
        {
            
        }

        public MinMaxAi(int w, int h, int symbolsToWin, GameGrid gameEngine, List<IAIStrategy> strategies)
            : base(w, h, symbolsToWin, gameEngine,strategies)
        {

        }

        public override Position GetBestMove()
        {
            var position = base.GetBestMove();
           
            return position;
        }
    }
}
