/*
 * Integer grid position or step used by the AI (not UnityEngine.Vector2). A Direction converts to
 * its unit step: horizontal (1,0), vertical (0,1), diagonal (1,1), antiDiagonal (1,-1).
 */
using System;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
    /// <summary>
    /// Value type with equality on both components in ==, Equals and GetHashCode alike, so two
    /// positions built separately compare equal and can serve as keys in a dictionary or set.
    /// </summary>
    public struct Vector2 : IEquatable<Vector2>
    {
        public int X;
        public int Y;

        public Vector2(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.X + b.X, a.Y + b.Y);
        }

        /// <summary>
        /// Scales a step, so position + n * step walks n cells along a direction: 3 * (1,-1) gives
        /// (3,-3).
        /// </summary>
        public static Vector2 operator *(int n, Vector2 v)
        {
            return new Vector2(n * v.X, n * v.Y);
        }

        public static bool operator ==(Vector2 a, Vector2 b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Direction values other than horizontal, vertical and diagonal, antiDiagonal included,
        /// fall to the default case and become (1,-1).
        /// </summary>
        public static explicit operator Vector2(Direction direction)
        {
            switch (direction)
            {
                case Direction.horizontal:
                    return new Vector2(1, 0);
                case Direction.vertical:
                    return new Vector2(0, 1);
                case Direction.diagonal:
                    return new Vector2(1, 1);
                default:
                    return new Vector2(1, -1);
            }
        }

        /// <summary>
        /// True when the position lies on a grid of the given width and height.
        /// </summary>
        public static bool IsInside(Vector2 p, int width, int height)
        {
            // Upper bounds are exclusive: on a 3 x 3 grid (2,2) is inside, while (3,0) and (0,-1)
            // are not.
            return p.X >= 0 && p.Y >= 0 && p.X < width && p.Y < height;
        }

        public bool Equals(Vector2 other)
        {
            return X == other.X && Y == other.Y;
        }

        public override bool Equals(object obj)
        {
            // A null or an object of another type gives false instead of an invalid cast.
            return obj is Vector2 && Equals((Vector2)obj);
        }

        public override int GetHashCode()
        {
            // Unchecked lets X * 397 wrap on overflow instead of throwing in a checked build.
            unchecked
            {
                return (X * 397) ^ Y;
            }
        }

        public override string ToString()
        {
            return "(" + X + ", " + Y + ")";
        }
    }
}
