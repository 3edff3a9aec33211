/*
 * Holds one state of the minimax tree: a player board state and an opponent board state, the move
 * that led there, its score and its stored children. GetChildren expands a node by rebuilding both
 * boards from the occupied tiles plus one new move, summing each board for its own side. The
 * Visualize overloads print the tree recursively, adding indentation at each level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy.MinMax
{
    public class Node
    {
        /// <summary>
        /// Put in front of each deeper level by the Visualize overloads.
        /// </summary>
        private const string Indentation = "         ";

        public Node()
        {
            _Children = new List<Node>();
        }
        public Board _PlayerBoardState { get; set; }

        public Board _OponentBoardState { get; set; }
        
        public Position _Move { get; set; }

        public List<Node> _Children { get; set; }

        public float _Score { get; set; }

        /// <summary>
        /// Recomputed on every read from _PlayerBoardState: a node is terminal when that board
        /// reports no empty positions.
        /// </summary>
        public bool _IsTerminalNode { get { return !_PlayerBoardState.GetEmptyPositions().Any(); } }

        /// <summary>
        /// Here depth is the number of children to keep, not a search depth; it is also passed on
        /// to SumBoard and ExpandBoard.
        /// </summary>
        public List<Node> GetChildren(bool playerTurn, int playerType, int depth)
        {
            if (!_Children.Any())
            {
                List<Position> potencialPositions;
                if (playerTurn)
                {
                    // Each board contributes at most depth - 1 candidates before the merged list
                    // is sorted and cut to depth.
                    potencialPositions = _PlayerBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum, 0, depth-1);
                    potencialPositions.AddRange(_OponentBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum, 0, depth-1));

                    potencialPositions = potencialPositions.OrderByDescending(x => x._SumExpandWaysAndCostSum).ToList();
                    potencialPositions = potencialPositions.Count <= depth ? potencialPositions : potencialPositions.GetRange(0, depth);
                }
                else
                {
                    potencialPositions = _OponentBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum, 0, depth-1);
                    potencialPositions.AddRange(_PlayerBoardState.GetPositionsByLimitations(x => x._SumExpandWaysAndCostSum, 0, depth-1));
                    potencialPositions = potencialPositions.OrderByDescending(x => x._SumExpandWaysAndCostSum).ToList();
                    potencialPositions = potencialPositions.Count <= depth ? potencialPositions : potencialPositions.GetRange(0, depth);
                }

                // Distinct runs after the cut, so a cell taken from both boards leaves fewer
                // children.
                potencialPositions = potencialPositions.Distinct().ToList();

               

                foreach (var position in potencialPositions)
                {
                    var playerBoard = new Board(_PlayerBoardState);
                    var oponentBoard = new Board(_OponentBoardState);
                    // player is the side moving now and oponent is the other side; when playerTurn
                    // is false, both are swapped relative to playerType.
                    var player = playerTurn ? playerType : BoardHelper.ReverseSymbol(playerType);
                    var oponent = playerTurn ? BoardHelper.ReverseSymbol(playerType) : playerType;
                    var pos = position.Clone();
                    // The occupied tiles are player's tiles from the player board plus oponent's
                    // tiles from the opponent board, and the cloned move is appended to them.
                    var positions = _PlayerBoardState.GetPlayerPositions(player);
                    positions.AddRange(_OponentBoardState.GetPlayerPositions(oponent));
                    // The clone is stamped with playerType, which leaves the position stored in
                    // _Move untouched.
                    pos._Type = playerType;
                    positions.Add(pos);

                    

                    // Each board is cleared, refilled with every tile, summed for its own side
                    // only and then expanded over its empty cells, so the two boards share the
                    // same tiles but hold values computed for different sides.
                    playerBoard.Clear();
                    BoardHelper.SetTiles(positions.Select(x => new Tile(x._X, x._Y, x._Type)).ToList(), playerBoard);
                    BoardHelper.SumBoard(player, playerBoard, positions.Select(x => new Tile(x._X, x._Y, x._Type)).Where(x => x._Type == player).ToList(), depth);
                    BoardHelper.ExpandBoard(playerBoard.GetEmptyPositions().Select(x => new Tile(x._X, x._Y, 0)).ToList(), playerBoard, player, depth);
                    
                    oponentBoard.Clear();
                    BoardHelper.SetTiles(positions.Select(x => new Tile(x._X, x._Y, x._Type)).ToList(), oponentBoard);
                    BoardHelper.SumBoard(oponent, oponentBoard, positions.Select(x => new Tile(x._X, x._Y, x._Type)).Where(x => x._Type == oponent).ToList(), depth);
                    BoardHelper.ExpandBoard(oponentBoard.GetEmptyPositions().Select(x => new Tile(x._X, x._Y, 0)).ToList(), oponentBoard, oponent, depth); 


                    // A child starts at int.MinValue + 1 when playerTurn is true, and at
                    // int.MaxValue - 1 otherwise.
                    var child = new Node
                    {
                        _PlayerBoardState = playerBoard,
                        _OponentBoardState = oponentBoard,
                        _Move = position,
                        _Score = playerTurn ? int.MinValue + 1 : int.MaxValue - 1
                    };

                    _Children.Add(child);
                }
            }

            return _Children;
        }

        /// <summary>
        /// Prints this node and up to nine levels below it: children start at depth 8, each level
        /// lowers it by one, and a node at 0 prints no children.
        /// </summary>
        public string Visualize()
        {
            StringBuilder text = new StringBuilder();
            text.Append(_PlayerBoardState.Visualize());
            text.AppendLine();
            text.Append(_Score);
            text.AppendLine();

            foreach (var child in _Children)
            {
                text.Append(child.Visualize(Indentation, 8));
            }


            return text.ToString();
        }

        /// <summary>
        /// depth counts levels below this node; for example, depth 2 prints this node, its children
        /// and its grandchildren.
        /// </summary>
        public string Visualize(int depth)
        {
            StringBuilder text = new StringBuilder();
            text.Append(_PlayerBoardState.Visualize());
            text.AppendLine();
            text.Append(_Score);
            text.AppendLine();

            if (depth > 0)
            {
                foreach (var child in _Children)
                {
                    text.Append(child.Visualize(Indentation, depth - 1));
                }
            }

            return text.ToString();
        }

        /// <summary>
        /// before is put in front of each board line and of the score line, and grows by
        /// Indentation at each deeper level.
        /// </summary>
        public string Visualize(string before, int depth)
        {
            StringBuilder text = new StringBuilder();
            text.Append(_PlayerBoardState.Visualize(before));
            text.AppendLine();
            text.Append(before);
            text.Append(_Score);
            text.AppendLine();

            if (depth > 0)
            {
                foreach (var child in _Children)
                {
                    text.Append(child.Visualize(Indentation + before, depth - 1));
                }
            }

            return text.ToString();
        }
    }
}
