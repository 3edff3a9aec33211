/*
 * Holds the state every strategy reads in GetMove: the two Board references, four critical-rate
 * thresholds, symbols-to-win and the player symbol. Nothing is computed here. The boards stay null
 * and the rates stay zero until the Update methods have been called.
 */
namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy
{
    public class AIStrategyBase
    {
        protected Board m_PlayerBoard;
        protected Board m_OponentBoard;
        protected float m_CriticalOpenDiagonalRate;
        protected float m_CriticalBlockedDiagonalRate;
        protected float m_CriticalOpenPerpendicularRate;
        protected float m_CriticalBlockedPerpendicularlRate;
        protected int m_symbolsToWin;
        protected int m_playerSymbol;


        public AIStrategyBase()
        {
            
        }


        public void UpdateBoards(Board playerBoard,Board oponentBoard)
        {
            // References are stored as given, so strategies see later changes made to these same
            // Board objects.
            m_PlayerBoard = playerBoard;
            m_OponentBoard = oponentBoard;
        }

        public void UpdateDiagonalCriticalRates(float criticalOpenDiagonalRate, float criticalBlockedDiagonalRate)
        {
            m_CriticalOpenDiagonalRate = criticalOpenDiagonalRate;
            m_CriticalBlockedDiagonalRate = criticalBlockedDiagonalRate;
        }

        public void UpdateVerticalCriticalRates(float criticalOpenVerticalRate, float criticalBlockedVerticalRate)
        {
            
            // The vertical rates go into the perpendicular fields, which subclasses pass to
            // GetCriticalVHPosition for both vertical and horizontal lines.
            m_CriticalOpenPerpendicularRate = criticalOpenVerticalRate;
            m_CriticalBlockedPerpendicularlRate = criticalBlockedVerticalRate;
        }

        public void SetDetails(int symbolstoWin,int playerSymbol)
        {
            m_symbolsToWin = symbolstoWin;
            m_playerSymbol = playerSymbol;
        }


    }
}
