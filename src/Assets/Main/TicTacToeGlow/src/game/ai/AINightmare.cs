/*
 * Nightmare difficulty uses the base engine unchanged, with DefensiveAIStrategy asked first, then
 * Offensive, AggresiveFinishing and BestValueMove.
 */
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.ai.Strategy;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.ai
{
    public class AINightmare : AIEngine
    {

        private static readonly List<IAIStrategy> STRATEGIES = new List<IAIStrategy>()
        {
            new DefensiveAIStrategy(),
            new OffensiveAIStrategy(),
            new AggresiveFinishingAIStrategy(),
            new BestValueMoveAIStrategy(),
        };

        public AINightmare(int w, int h, int symbolsToWin, GameGrid gameEngine) : base(w, h, symbolsToWin, gameEngine, STRATEGIES)
        {

        }

        public override Position GetFirstBestMove(float rangeStart = 0, float rangeEnd = 0)
        {
            // With 20 empty cells the opening index is Random.Range(0, 4), one of the four best.
            return base.GetFirstBestMove(.0f, .2f);
        }
    }
}
