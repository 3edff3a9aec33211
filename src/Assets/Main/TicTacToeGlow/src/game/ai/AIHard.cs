/*
 * Hard difficulty asks AggresiveFinishing, Defensive, Offensive and then BestValueMove strategies,
 * and adds a randomised second pass. After the base engine picks a move, GetBestMove takes
 * candidates from the AI's board 35% of the time or the opponent's otherwise. Depending on the
 * player's Hard win count, it may return one of those candidates at random instead of the base
 * move. Openings come from the top 15% of ranked cells. PositionResault pairs a position with a
 * float value.
 */
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.ai.Strategy;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.ai
{
    public class PositionResault
    {
        public Position _Position;
        public float _Value;

        public PositionResault(Position pos, float value)
        {
            _Position = pos;
            _Value = value;
        }
    }

    public class AIHard : AIEngine
    {

        // very hard attack and defende
        private static readonly List<IAIStrategy> STRATEGIES = new List<IAIStrategy>()
        {
            new AggresiveFinishingAIStrategy(),
            new DefensiveAIStrategy(),
            new OffensiveAIStrategy(),
            new BestValueMoveAIStrategy(),
        };

        
        public AIHard(int w, int h, int symbolsToWin, GameGrid gameEngine) : base(w, h, symbolsToWin, gameEngine, STRATEGIES)
        {
            Log.Debug("START AIMedium");
        }


        public override Position GetBestMove()
        {
            Position bestmove = base.GetBestMove();
            
            if (bestmove == null)
            {
                return null;
            }

            List<Position> positions = m_BoardByType[Random.value < 0.35f ? m_RequestType : m_OponentType].GetSumExpandWaysAndCostSumAdvanced(0.3f, 2);
            if (positions == null || positions.Count == 0)
            {
                Log.Debug("AIHard === GetBestMove position");
                return bestmove;
            }
            // perf1 comes from the Hard win count, 0 when there is no record; the base move is
            // kept when Random.value is at least perf1, so a perf1 of 0.2 keeps it about 80% of
            // the time.
            var perf1 = AIWinStreakPerformance.GetPerfromance(Difficulty.Hard, GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord.ContainsKey(Difficulty.Hard) ? GameModel.Instance._GameState._Statistics._SingleplayerDifficultyRecord[Difficulty.Hard]._Wins : 0);
            if (Random.value >= perf1) {
                Log.Debug("AIHard === GetBestMove position");
                return bestmove;
            }

            Log.Debug("AIHard === GetPositionsByCostSum position Random");

            return Randomizer.RandomFromList(positions);

        }
        public override Position GetFirstBestMove(float rangeStart = 0, float rangeEnd = 0)
        {
            // With 20 empty cells the index is Random.Range(0, 3): 0, 1 or 2.
            return base.GetFirstBestMove(0f, .15f);
        }
    }
}
