/*
 * Board scoring for minimax, bounded per win length by GetMaximumValue.
 */
namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy.MinMax {
    public interface IMinMaxEvaluationFunction {
        float Evaluate(Board board, int symbolsToWin, int playerSymbol);

        float GetMaximumValue(int symbolsToWin);
    }
}
