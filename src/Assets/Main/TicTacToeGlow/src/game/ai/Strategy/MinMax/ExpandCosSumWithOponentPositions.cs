/*
 * Chooses a node's children from both sides' board states. Candidate cells for the side to move
 * and for the other side are merged, ranked by _SumExpandWaysAndCostSum and cut to
 * numberOfChildren, so cells that block the opponent compete with cells that extend the mover's
 * own lines. Each chosen cell becomes a child through the inherited ProcessPosition.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy.MinMax
{
    public class ExpandCosSumWithOponentPositions : BaseChildSpecifiacationMethod, INodeChildrenSpecificationMethod
    {
        public List<Node> GetChildren(Node node, bool isPlayerTurn, int playerSymbol, int numberOfChildren, int symbolsToWin)
        {
            // Children are built only for a node that has none yet, so repeated calls reuse the
            // stored list.
            if (!node._Children.Any())
            {
                List<Position> potencialPositions;

                if (isPlayerTurn)
                {
                    // Each board is queried with numberOfChildren - 1 as the bound; for example,
                    // with 4 options both calls use 3 before the merged list is sorted and cut to
                    // 4.
                    potencialPositions = node._PlayerBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum, 0, numberOfChildren -1);
                    potencialPositions.AddRange(node._OponentBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum, 0, numberOfChildren - 1));
                    // Sorting after the merge puts the best entries from either board on top,
                    // instead of keeping the first board's entries first.
                    potencialPositions = potencialPositions.OrderByDescending(x => x._SumExpandWaysAndCostSum).ToList();
                    potencialPositions = potencialPositions.Count <= numberOfChildren ? potencialPositions : potencialPositions.GetRange(0, numberOfChildren);
                }
                else
                {
                    potencialPositions = node._OponentBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum, 0, numberOfChildren -1);
                    potencialPositions.AddRange(node._PlayerBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum, 0, numberOfChildren - 1));
                    potencialPositions = potencialPositions.OrderByDescending(x => x._SumExpandWaysAndCostSum).ToList();
                    potencialPositions = potencialPositions.Count <= numberOfChildren ? potencialPositions : potencialPositions.GetRange(0, numberOfChildren);
                }

                // A cell picked from both boards appears twice, and removing it after the cut can
                // leave fewer than numberOfChildren children.
                potencialPositions = potencialPositions.Distinct().ToList();

                foreach (var position in potencialPositions)
                {
                    var child = ProcessPosition(node, isPlayerTurn, playerSymbol, symbolsToWin, position);
                    node._Children.Add(child);
                }

            }

            return node._Children;
        }
    }
}
