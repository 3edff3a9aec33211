/*
 * One grid cell of the AI: position and Figure. Two tiles are equal when X, Y and Type match.
 * ToString gives "X" for the AI, "O" for the player, " " for an empty cell and "#" for an inactive
 * (blocked) cell, which matches none of the patterns that Line and WinChecker look for.
 */
namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
    public class Tile
    {
        public Tile(int x, int y, Figure type)
        {
            X = x;
            Y = y;
            Type = type;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
        public Figure Type { get; private set; }

        public Vector2 Position
        {
            get { return new Vector2(X, Y); }
        }

        public bool Empty
        {
            get { return Type == Figure.empty; }
        }

        public void SetType(Figure type)
        {
            Type = type;
        }

        public virtual Tile Clone()
        {
            return new Tile(X, Y, Type);
        }

        public override bool Equals(object obj)
        {
            Tile other = obj as Tile;
            if (ReferenceEquals(other, null))
                return false;
            return X == other.X && Y == other.Y && Type == other.Type;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = X;
                hash = (hash * 397) ^ Y;
                hash = (hash * 397) ^ (int)Type;
                return hash;
            }
        }

        public override string ToString()
        {
            switch (Type)
            {
                case Figure.AI:
                    return "X";
                case Figure.player:
                    return "O";
                case Figure.empty:
                    return " ";
                default:
                    return "#";
            }
        }
    }
}
