/*
 * Picks attacking moves from m_PlayerBoard, the board supplied by AIStrategyBase. It asks that
 * board for critical positions on diagonals and on rows or columns, and passes one blocked-rate
 * field for both arguments of each query. GetMove returns one random position and prefers
 * diagonals, while GetMoves returns every candidate.
 */
using System.Collections.Generic;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Helpers;

namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy
{
    /// <summary>
    /// Strategy that picks critical diagonal and vertical/horizontal positions.
    /// </summary>
    public class OffensiveAIStrategy : AIStrategyBase, IAIStrategy
    {
        public OffensiveAIStrategy()
        {
        }

        /// <summary>
        /// Returns a random critical position, diagonal ones first.
        /// </summary>
        /// <returns>position or null if there is none</returns>
        public Position GetMove()
        {
            // Both lists are queried up front, although the row/column list is only read when no
            // diagonal position exists.
            List<Position> criticalDiag = m_PlayerBoard.GetCriticalDiagPosition(m_CriticalBlockedDiagonalRate, m_CriticalBlockedDiagonalRate);
            List<Position> criticalVH = m_PlayerBoard.GetCriticalVHPosition(m_CriticalBlockedPerpendicularlRate, m_CriticalBlockedPerpendicularlRate);
            if (criticalDiag.Count > 0)
            {
                Log.Debug("ciritcalPlayerDiag DIAG");
                return Randomizer.RandomFromList(criticalDiag);
            }
            if (criticalVH.Count > 0)
            {
                Log.Debug("ciritcalPlayerVH DIAG");
                return Randomizer.RandomFromList(criticalVH);
            }
            // Null when neither query finds a position, so callers must check the result before
            // using it.
            return null;
        }

        /// <summary>
        /// Returns all critical positions.
        /// </summary>
        /// <returns></returns>
        public List<Position> GetMoves()
        {
            // Diagonal positions come first, then row/column ones; a position found by both
            // queries appears twice, and an empty list means there are no candidates.
            List<Position> moves = new List<Position>();
            List<Position> criticalDiag = m_PlayerBoard.GetCriticalDiagPosition(m_CriticalBlockedDiagonalRate, m_CriticalBlockedDiagonalRate);
            List<Position> criticalVH = m_PlayerBoard.GetCriticalVHPosition(m_CriticalBlockedPerpendicularlRate, m_CriticalBlockedPerpendicularlRate);
            if (criticalDiag.Count > 0)
            {
                Log.Debug("ciritcalOponentDiag DIAG");
                moves.AddRange(criticalDiag);
            }
            if (criticalVH.Count > 0)
            {
                Log.Debug("ciritcalOponentVH DIAG");
                moves.AddRange(criticalVH);
            }
            return moves;
        }
    }
}
