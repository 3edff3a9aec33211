/*
 * Tracks whose turn it is, how many turns have passed, and when play began. Init must run before
 * the other members are relied on, because it resets the count and starts the clock that
 * TimeElapsed measures from.
 */
using System;

using Assets.Main.TicTacToeGlow.src.game.ai;

namespace Assets.Main.TicTacToeGlow.src.game
{
    public class GameControll
    {
        public int _TurnCount = 0;
        private int m_currentTurn;
        private DateTime m_timer;

        public GameControll() { }

        public int GetCurrentTurn()
        {
            return m_currentTurn;
        }

        public void SetTurn(int playSymbol)
        {
            m_currentTurn = playSymbol;
        }

        public void Init(int playSymbol)
        {
            m_currentTurn = playSymbol;
            _TurnCount = 0;

            m_timer = DateTime.Now;
        }

        public TimeSpan TimeElapsed()
        {
            return DateTime.Now - m_timer;
        }

        public void NextTurn()
        {
            // The turn passes by swapping the current symbol through BoardHelper.ReverseSymbol,
            // and each call adds one to the turn count.
            m_currentTurn = BoardHelper.ReverseSymbol(m_currentTurn);
            _TurnCount++;
        }
    }
}
