/*
 * Picks a move from the boards' own ranking helpers, in order of priority. A cost-filtered choice
 * from m_PlayerBoard wins first. Otherwise each board offers an expansion-based choice: if both
 * do, one is picked at random; if only one does, that one is used. It returns null when nothing is
 * offered.
 */
using System;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy
{
    public class BestValueMoveAIStrategy:AIStrategyBase, IAIStrategy
    {
        

        public BestValueMoveAIStrategy()
        {
            
        }

        public Position GetMove()
        {
            var oppMove = m_PlayerBoard.GetPositionsByCostFiterOneWaySumRandom();
            if (oppMove != null)
            {
                Log.Debug("GetPositionsByCostFiterOneWaySumRandom");
                return oppMove;
            }


            var oneMove = m_PlayerBoard.GetPositionsByExpansionSumRandom();
                    var oneOponentMove = m_OponentBoard.GetPositionsByExpansionSumRandom();
                    if (oneMove != null && oneOponentMove != null)
                    {
                        Log.Debug("AI 2.2 hra lepsi");
                        // UnityEngine.Random.value is in [0,1], so values of 0.5 or more take the
                        // opponent board's move; the split is roughly even.
                        return UnityEngine.Random.value >= 0.5 ? oneOponentMove : oneMove;
                    }

                    if (oneMove != null)
                    {
                        Log.Debug("AI 2.2 hra iba player");
                        return oneMove;
                    }
                    if (oneOponentMove != null)
                    {
                        Log.Debug("AI 2.2 hra iba opnent");
                        return oneOponentMove;
                    }

                    // Reached only when both expansion picks are null.
                    return null;
        }
    }
}
