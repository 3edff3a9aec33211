/*
 * Chooses the AI's move by building a root node from the current player and opponent boards and
 * running MinMax over it. It then picks at random among the root children whose score lies within
 * 0.01 of the best one.
 */
using Assets.Main.TicTacToeGlow.src.game.ai.Strategy.MinMax;
using System;
using System.Linq;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy
{
    public class MinMaxStrategy : AIStrategyBase, IAIStrategy
    {
        private MinMax.MinMax m_MinMax;

        private int m_depth;

        public MinMaxStrategy() 
        { 
            // The default depth of 4 is also passed to MinMax as the number of children per node.
            m_depth = 4;

            // m_symbolsToWin and m_playerSymbol are read from the base class at the moment of
            // construction.
            m_MinMax = new MinMax.MinMax(m_depth, m_symbolsToWin, m_playerSymbol, new BasicPointsForWinFunction(), new ExpandCosSumWithOponentPositions());
        }

        public  MinMaxStrategy(StrategyParams constrParams)
        {
            m_MinMax = new MinMax.MinMax(constrParams._NumberOfOptions, constrParams._SymbolsToWin, constrParams._PlayerSymbol, constrParams._EvalFunction, constrParams._ChildSpecMethod );

            m_depth = constrParams._Depth;
        }

        public  Position GetMove()
        {
            Node startNode = new Node
            {
                _PlayerBoardState = m_PlayerBoard,
                _OponentBoardState = m_OponentBoard,
                _Score = int.MinValue + 1
            };

            // MinMax is created here with 4 options if no constructor has set it.
            if (m_MinMax == null)
            {
                m_MinMax = new MinMax.MinMax(4, m_symbolsToWin, m_playerSymbol, new BasicPointsForWinFunction(), new ExpandCosSumWithOponentPositions());
            }

            // The root is processed for the reversed symbol, so its children are generated as
            // moves for m_playerSymbol.
            var result =  m_MinMax.ProcessNode(startNode, BoardHelper.ReverseSymbol( m_playerSymbol), m_depth, int.MinValue + 1, int.MaxValue - 1);

            // Scores within 0.01 of the best child count as ties; for example, a best score of 100
            // keeps children scoring above 99.99. On an empty child list, the lambda never runs,
            // so Max is not called.
            var winnableNodes = result._Children.Where(x => Math.Abs(x._Score-result._Children.Max(y=>y._Score)) < 0.01).ToList();

            var winnableNode = Randomizer.RandomFromList(winnableNodes);

            if (winnableNode != null)
            {
                return winnableNode._Move;
            }

            // No move is returned when no tied child was picked.
            return null;
        }
    }
}
