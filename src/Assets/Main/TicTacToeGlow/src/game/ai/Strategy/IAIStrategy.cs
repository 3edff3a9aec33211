/*
 * Contract for a move-picking strategy: it is given both boards, critical rates for diagonal and
 * vertical lines, the win length and the player symbol, and GetMove returns a Position.
 */
namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy {
    public interface IAIStrategy {
        void UpdateBoards(Board playerBoard, Board oponentBoard);

        void UpdateDiagonalCriticalRates(float criticalOpenDiagonalRate, float criticalBlockedDiagonalRate);

        void UpdateVerticalCriticalRates(float criticalOpenVerticalRate, float criticalBlockedVerticalRate);

        void SetDetails(int symbolstoWin, int playerSymbol);

        Position GetMove();
    }
}
