/*
 * Works like DefensiveAIStrategy on m_OponentBoard, but passes the blocked threshold in both
 * argument slots, so the open thresholds never take part. GetMove returns a random diagonal threat
 * first, then a vertical or horizontal one, or null. GetMoves returns all of them, diagonals
 * first. The class inherits only AIStrategyBase and does not implement IAIStrategy.
 */
using System.Collections.Generic;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy
{
    public class DefinitiveDefendingAIStrategy : AIStrategyBase
    {

        public DefinitiveDefendingAIStrategy()
        {

        }

        public Position GetMove()
        {


            // The blocked diagonal rate fills both the blocked and the open parameter.
            var critialOppoenntDiag = m_OponentBoard.GetCriticalDiagPosition(m_CriticalBlockedDiagonalRate, m_CriticalBlockedDiagonalRate);
            var critialOppoenntVH = m_OponentBoard.GetCriticalVHPosition(m_CriticalBlockedPerpendicularlRate, m_CriticalBlockedPerpendicularlRate);


            if (critialOppoenntDiag.Count > 0)
            {
                Log.Debug("ciritcalOponentDiag DIAG");
                return Randomizer.RandomFromList(critialOppoenntDiag);
            }

            if (critialOppoenntVH.Count > 0)
            {
                Log.Debug("ciritcalOponentVH DIAG");
                return Randomizer.RandomFromList(critialOppoenntVH);
            }


            return null;
        }

        public List<Position> GetMoves()
        {

            var moves = new List<Position>();
            // Same argument choice as GetMove, so both methods search the same positions.
            var critialOppoenntDiag = m_OponentBoard.GetCriticalDiagPosition(m_CriticalBlockedDiagonalRate, m_CriticalBlockedDiagonalRate);
            var critialOppoenntVH = m_OponentBoard.GetCriticalVHPosition(m_CriticalBlockedPerpendicularlRate, m_CriticalBlockedPerpendicularlRate);

            if (critialOppoenntDiag.Count > 0)
            {
                Log.Debug("ciritcalOponentDiag DIAG");
                moves.AddRange(critialOppoenntDiag);
            }

            if (critialOppoenntVH.Count > 0)
            {
                Log.Debug("ciritcalOponentVH DIAG");
                moves.AddRange(critialOppoenntVH);
            }


            return moves;
        }
    }
}
