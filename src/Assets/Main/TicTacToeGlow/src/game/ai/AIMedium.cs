/*
 * Medium difficulty asks AggresiveFinishing, Offensive, Defensive and then BestValueMove
 * strategies, followed by a second pass. GetBestMove uses the base move only for its null check
 * and as a fallback when no cost-sum candidates exist. Otherwise it returns the first candidate
 * from a board chosen by coin flip, or with probability perf1 a random one. Openings come from the
 * 10% to 35% band of ranked cells.
 */
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.ai.Strategy;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.ai
{
    public class AIMedium : AIEngine
    {
        
        private static readonly List<IAIStrategy> STRATEGIES = new List<IAIStrategy>()
        {
            new AggresiveFinishingAIStrategy(),
            new OffensiveAIStrategy(),
            new DefensiveAIStrategy(),
            new BestValueMoveAIStrategy(),
        };
        
        public AIMedium(int w, int h, int symbolsToWin, GameGrid gameEngine) : base(w, h, symbolsToWin, gameEngine, STRATEGIES)
        {
            Log.Debug("START AIMedium");
        }

        public override Position GetBestMove()
        {
            var bestmove = base.GetBestMove();
            
            if (bestmove == null)
            {
                return null;
            }

            // Candidates come from the AI's or the opponent's board with equal chance.
            var positions = m_BoardByType[Random.value < .5f ? m_RequestType : m_OponentType].GetPositionsByCostSumAdvanced(0f, 2);
            if (positions == null || positions.Count == 0)
            {
                Log.Debug("AIEasy Override === base GetBestMove position Random");
                return bestmove;
            }

            var perf1 = AIWinStreakPerformance.GetPerfromance(Difficulty.Medium, GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord.ContainsKey(Difficulty.Medium) ? GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord[Difficulty.Medium]._Wins : 0);
            Log.Debug("AIEasy Override === GetPositionsByCostSum position Best");

            // perf1 is derived from the Medium win count, 0 without a record; Random.value below
            // perf1 chooses a random candidate, otherwise the first.
            return Random.value < perf1 ? Randomizer.RandomFromList(positions) : positions[0];
              
        }
        
        public override Position GetFirstBestMove(float rangeStart = 0, float rangeEnd = 0)
        {
            // With 20 empty cells the index is Random.Range(2, 7), so 2 to 6 in the sorted list.
            return base.GetFirstBestMove(.1f, .35f);
        }
        
    }
}
