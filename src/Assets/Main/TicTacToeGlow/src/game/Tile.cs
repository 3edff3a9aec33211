/*
 * Tile is a serializable grid cell that holds its coordinates and an integer type code taken from
 * the TYPE_ constants. It has value equality over all three fields and a Clone that copies them,
 * so two tiles at the same cell with the same type compare and hash as equal.
 */
using System;

namespace Assets.Main.TicTacToeGlow.src.game
{
    [Serializable]
    public class Tile
    {
        /// <summary>
        /// These codes are what _Type holds; the mods write TYPE_BLOCKED to block a cell and
        /// TYPE_NONE to clear it.
        /// </summary>
        public static int TYPE_NONE = 0;
        public static int TYPE_CROSS = 1;
        public static int TYPE_CIRCLE = 2;
        public static int TYPE_BLOCKED = 3;

        public int _X;
        public int _Y;
        public int _Type;

        public Tile(int x, int y, int type)
        {
            _X = x;
            _Y = y;
            _Type = type;
        }

        protected bool Equals(Tile other)
        {
            return _X == other._X && _Y == other._Y && _Type == other._Type;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Tile) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The three fields are folded in with multiplier 397, and unchecked lets overflow
                // wrap instead of throwing.
                var hashCode = _X;
                hashCode = (hashCode*397) ^ _Y;
                hashCode = (hashCode*397) ^ _Type;
                return hashCode;
            }
        }

        public Tile Clone()
        {
            return new Tile(_X, _Y, _Type);
        }
    }
}
