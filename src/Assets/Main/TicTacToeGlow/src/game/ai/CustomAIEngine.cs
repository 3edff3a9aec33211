/*
 * Implements IAIEngine by forwarding nearly every call to an ICustomAI and always asking for moves
 * on the AI's own symbol. Calulate does no search of its own: it sets a busy flag, and one second
 * later a timeout dispatches SIGNAL_COMPLETED and clears the flag. IsCalculating reports that
 * flag. Reset, Undo and BlockTile pass straight through, with Reset and Undo also writing a debug
 * log line.
 */
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using strange.extensions.signal.impl;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.TimeManazment;

namespace Assets.Main.TicTacToeGlow.src.game.ai
{
    public class CustomAIEngine:IAIEngine
    {
        private ICustomAI m_customAi;
        private bool m_Calculating;
        /// <summary>
        /// Public fields that are also exposed through the SIGNAL_COMPLETED and SIGNAL_START
        /// properties; both refer to the same instances.
        /// </summary>
        public Signal m_signalCompleted = new Signal();
        public Signal m_signalStart = new Signal();

        public CustomAIEngine(ICustomAI mCustomAi)
        {
            m_customAi = mCustomAi;
        }

        public Signal SIGNAL_COMPLETED { get { return m_signalCompleted; } }
        public Signal SIGNAL_START { get { return m_signalStart; } }

        public void SetTiles(IEnumerable<Tile> tiles)
        {
            m_customAi.SetTiles(tiles);
        }

        public bool IsDraw(bool onlyHumnan = false)
        {
            return m_customAi.IsDraw();
        }

        public bool CanWin(int symbolType)
        {
            return m_customAi.CanWin(symbolType);
        }

        /// <summary>
        /// The move is always requested for the AI's own symbol; rangeStart and rangeEnd are not
        /// forwarded.
        /// </summary>
        public Position GetFirstBestMove(float rangeStart = 0, float rangeEnd = 0)
        {
            return m_customAi.GetFirstBestMove(m_customAi.AiSymbol());
        }

        public void Calulate(int type)
        {
            // The flag is set before the timeout is scheduled, so IsCalculating returns true right
            // away. The completion signal is dispatched before the flag is cleared, so listeners
            // running inside Dispatch still see IsCalculating as true.
            m_Calculating = true;
            TimeoutSingleton.Add(1f,() =>
            {
                SIGNAL_COMPLETED.Dispatch();
                m_Calculating = false;
            });
        }

        /// <summary>
        /// Gives the same result as GetFirstBestMove.
        /// </summary>
        public Position GetBestMove()
        {
            return m_customAi.GetFirstBestMove(m_customAi.AiSymbol());
        }

        public Position GetBestMove(int x, int y, int type)
        {
            // The x and y values are handed over as the last move, and the reply is the AI's
            // answer to it.
            return m_customAi.ProcessMove(x,y,type);
        }

        public InspectorHint GetInspectorMoves()
        {
            return m_customAi.GetInspectorMoves();
        }

        public bool IsCalculating()
        {
            return m_Calculating;
        }

        public void Reset()
        {
            Log.Debug("Custom Ai reset");
            m_customAi.Reset();
        }

        public void Undo(Position pos)
        {
            Log.Debug("Custom Ai Undo");
            m_customAi.Undo(pos);
        }

        public void BlockTile(int x, int y)
        {
            m_customAi.BlockTile(x,y);
        }

        public int AiSymbol()
        {
            return m_customAi.AiSymbol();
        }
    }
}
