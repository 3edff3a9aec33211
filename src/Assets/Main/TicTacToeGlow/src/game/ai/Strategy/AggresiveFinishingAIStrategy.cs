/*
 * Picks a critical position from m_PlayerBoard, trying diagonals first and then vertical or
 * horizontal lines, and chooses at random within the first non-empty list. It returns null when
 * neither list has entries, so the caller can move on to another strategy.
 */
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy
{
    public class AggresiveFinishingAIStrategy:AIStrategyBase, IAIStrategy
    {

        public AggresiveFinishingAIStrategy()
        {
            
        }

        public Position GetMove()
        {
            // Both lists are built before checking, even when the diagonal list alone decides; the
            // blocked rate is passed first and the open rate second.
            var ciritcalOponentDiag = m_PlayerBoard.GetCriticalDiagPosition(m_CriticalBlockedDiagonalRate, m_CriticalOpenDiagonalRate);
            var ciritcalOponentVH = m_PlayerBoard.GetCriticalVHPosition(m_CriticalBlockedPerpendicularlRate, m_CriticalOpenPerpendicularRate);

            if (ciritcalOponentDiag.Count > 0)
            {
                Log.Debug("ciritcalOponentDiag DIAG");
                return Randomizer.RandomFromList(ciritcalOponentDiag);
            }

            if (ciritcalOponentVH.Count > 0)
            {
                Log.Debug("ciritcalOponentVH DIAG");
                return Randomizer.RandomFromList(ciritcalOponentVH);
            }


            return null;
        }
    }
}
