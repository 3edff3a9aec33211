/*
 * TurnResault holds a turn's outcome: whether it completed, the winner, a draw flag and a tile
 * list.
 */
using System.Collections.Generic;

namespace Assets.Main.TicTacToeGlow.src.game
{
    public class TurnResault
    {
        public bool _Completed;
        public int _Winner;
        public bool _Draw;
        public List<Tile> _Tiles = new List<Tile>();
    }
}
