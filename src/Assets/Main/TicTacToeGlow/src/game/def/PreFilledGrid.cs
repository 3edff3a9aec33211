/*
 * Starting layout: the tiles already placed, plus the player who moves first.
 */
using System.Collections.Generic;

namespace Assets.Main.TicTacToeGlow.src.game.def
{
    public class PreFilledGrid
    {
        public List<Tile> _FilledTiles;
        public int _StartingPlayer;
    }
}
