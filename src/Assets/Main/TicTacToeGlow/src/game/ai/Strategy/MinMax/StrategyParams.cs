/*
 * Carries the settings a MinMaxStrategy is built from: win length, the AI's symbol, search depth,
 * children per node, and the evaluation and child-selection objects that are handed to MinMax.
 */
namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy.MinMax
{
    public class StrategyParams
    {
        public StrategyParams()
        {
        }

        public int _SymbolsToWin { get; set; }

        public int _PlayerSymbol { get; set; }

        public int _Depth { get; set; }

        public int _NumberOfOptions { get; set; }

        public IMinMaxEvaluationFunction _EvalFunction { get; set; }

        public INodeChildrenSpecificationMethod _ChildSpecMethod { get; set; }
    }
}
