/*
 * Runs a depth-limited minimax over Node trees. Each node is scored with the evaluation function
 * for both symbols on its player board state, and leaves stop the recursion. Inner nodes take the
 * lowest or the highest child score, depending on whose symbol playerType is. Children are
 * produced on demand by the children specification method and kept on the node, so a second pass
 * over the same tree reuses them.
 */
using System.Linq;

namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy.MinMax
{
    public class MinMax
    {
        private readonly IMinMaxEvaluationFunction m_playerEvaluationFunction;
        private readonly INodeChildrenSpecificationMethod m_childrenSpecificationMethod;

        private readonly int m_NumberOfoptions;

        private readonly int m_SymbolsToWin;

        private readonly int m_player;

        public MinMax(int numberOfOptions, int symbolstowin, int mplayer, IMinMaxEvaluationFunction evaluationFunction, INodeChildrenSpecificationMethod childrenspecMethod)
        {
            m_NumberOfoptions = numberOfOptions;
            m_SymbolsToWin = symbolstowin;
            m_player = mplayer;
            m_playerEvaluationFunction = evaluationFunction;
            m_childrenSpecificationMethod = childrenspecMethod;
        }

        public bool IsPlayerTurn(int symbol)
        {
            return m_player == symbol;
        }

        public Node ProcessNode(Node node, int playerType, int depth, float alpha, float beta)
        {
            // Both scores are read from _PlayerBoardState: max is m_player's score and min is the
            // other symbol's score.
            var max = m_playerEvaluationFunction.Evaluate(node._PlayerBoardState, m_SymbolsToWin, m_player);
            var min = m_playerEvaluationFunction.Evaluate(node._PlayerBoardState, m_SymbolsToWin, BoardHelper.ReverseSymbol(m_player));

            // Recursion stops at depth 0, on a full board, or once the two scores together reach
            // GetMaximumValue (for example, 100 for BasicPointsForWinFunction), so the search does
            // not continue past a finished line.
            if (depth == 0 || node._IsTerminalNode || (max + min) >= m_playerEvaluationFunction.GetMaximumValue(m_SymbolsToWin))
            {
                // At a leaf, the score is m_player's value when playerType is m_player, and
                // otherwise the opponent's value negated.
                node._Score = IsPlayerTurn(playerType) ? max : -min;
                return node;
            }

            // The running best starts from the node's own score with its sign flipped.
            var bestResult = -1 * node._Score;

            if (!node._Children.Any())
            {
                // Children belong to the side that moves after playerType, so IsPlayerTurn is
                // asked with the reversed symbol.
                m_childrenSpecificationMethod.GetChildren(node, IsPlayerTurn(BoardHelper.ReverseSymbol(playerType)), BoardHelper.ReverseSymbol(playerType), m_NumberOfoptions, m_SymbolsToWin);
            }

            foreach (var child in node._Children)
            {
                var result = ProcessNode(child, BoardHelper.ReverseSymbol(playerType), depth - 1, alpha, beta);

                // When playerType is m_player, the lowest child score is kept; otherwise the
                // highest is kept.
                if (IsPlayerTurn(playerType))
                {
                    if (bestResult > result._Score)
                    {
                        bestResult = result._Score;
                    }
                }
                else
                {
                    if (bestResult < result._Score)
                    {
                        bestResult = result._Score;
                    }
                }
            }
            node._Score = bestResult;
            return node;
        }
        
    }
}
