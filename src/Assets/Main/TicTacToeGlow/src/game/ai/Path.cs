/*
 * A scored line of board positions; the list starts empty rather than null.
 */
using System.Collections.Generic;

namespace Assets.Main.TicTacToeGlow.src.game.ai
{
    public class Path
    {
        public Path()
        {
            _Positions = new List<Position>();
        }

        public float _Value { get; set; }
        public List<Position> _Positions { get; set; }
    }
}
