/*
 * Builds a minimax child Node by applying one move to fresh boards made from the parent node's two
 * board states. It gathers the side to move's pieces from the player board state and the other
 * side's pieces from the opponent board state, then adds the move. Each new board is cleared and
 * rebuilt from that combined tile list, then summed for its own symbol and expanded over its empty
 * cells. The child's score starts at a near-extreme sentinel that depends on whose turn it is.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Main.TicTacToeGlow.src.game.ai.Strategy.MinMax
{
    public class BaseChildSpecifiacationMethod
    {
        protected static Node ProcessPosition(Node node,bool isPlayerTurn,int playerSymbol, int symbolsToWin, Position position)
        {
            
            var playerBoard = new Board(node._PlayerBoardState);
            var oponentBoard = new Board(node._OponentBoardState);

            // When it is not the player's turn the two symbols swap, so player always means the
            // side making this move.
            var player = !isPlayerTurn ? BoardHelper.ReverseSymbol(playerSymbol) : playerSymbol;
            var oponent = !isPlayerTurn ? playerSymbol : BoardHelper.ReverseSymbol(playerSymbol);

            // The move is cloned so the _Type change below does not touch the caller's Position.
            var playerPos = position.Clone();

            var tiles = node._PlayerBoardState.GetPlayerPositions(player);
            tiles.AddRange(node._OponentBoardState.GetPlayerPositions(oponent));

            // The move is stamped with playerSymbol whichever side is moving.
            playerPos._Type = playerSymbol;
            tiles.Add(playerPos);


            // Clearing before SetTiles makes the board hold only the collected tiles plus the new
            // move.
            playerBoard.Clear();
            BoardHelper.SetTiles(tiles.Select(x => new Tile(x._X, x._Y, x._Type)).ToList(), playerBoard);
            // Only tiles of the board's own symbol go into the sum.
            BoardHelper.SumBoard(player, playerBoard, tiles.Select(x => new Tile(x._X, x._Y, x._Type)).Where(x => x._Type == player).ToList(), symbolsToWin);
            // Expansion runs after tiles are set, so GetEmptyPositions already excludes the new
            // move; the empty cells are passed with type 0.
            BoardHelper.ExpandBoard(
                playerBoard.GetEmptyPositions().Select(x => new Tile(x._X, x._Y, 0)).ToList(),
                playerBoard,
                player,
                symbolsToWin);



            oponentBoard.Clear();
            BoardHelper.SetTiles(tiles.Select(x => new Tile(x._X, x._Y, x._Type)).ToList(), oponentBoard);
            BoardHelper.SumBoard(oponent, oponentBoard, tiles.Select(x => new Tile(x._X, x._Y, x._Type)).Where(x => x._Type == oponent).ToList(), symbolsToWin);
            BoardHelper.ExpandBoard(
                oponentBoard.GetEmptyPositions().Select(x => new Tile(x._X, x._Y, 0)).ToList(),
                oponentBoard,
                oponent,
                symbolsToWin);

            // _Move holds the caller's original position, not the stamped clone. _Score starts at
            // int.MaxValue - 1 when it is not the player's turn and at int.MinValue + 1 when it
            // is.
            var symn = new Node()
            {
                _PlayerBoardState = playerBoard,
                _OponentBoardState = oponentBoard,
                _Move = position,
                _Score = !isPlayerTurn ? int.MaxValue - 1 : int.MinValue + 1
            };

            return symn; 
        }
    }
}
