/*
 * GetChildren takes the side to move, the player symbol, a requested child count and the win
 * length, and returns the expanded nodes as a list.
 */
using System.Collections.Generic;

namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy.MinMax {
    /// <summary>
    ///     Define how children nodes will be computed when a node is expanded.
    /// </summary>
    public interface INodeChildrenSpecificationMethod {
        List<Node> GetChildren(Node node, bool isPlayerTurn, int playerSymbol, int numberOfChildren,
            int symbolsToWin);
    }
}
