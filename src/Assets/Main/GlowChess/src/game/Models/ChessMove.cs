namespace Assets.Main.GlowChess.src.game.Models
{
    public class ChessMove
    {
        // Represents the amount the piece can travel in a certain direction
        /** 0 means this piece cannot move in this direction */
        /** 1 means that the piece can only move 1 space in this direction and cannot move farther */

        /** Left movement */
        public byte Left;
        /** Right movement */
        public byte Right;
        /** Up movement */
        public byte Up;
        /** Down movement */
        public byte Down;
        /** Right / Up movement */
        public byte DiagonalUpRight;
        /** Left / Up movement */
        public byte DiagonalUpLeft;
        /** Right / Down movement */
        public byte DiagonalDownRight;
        /** Left / Down movement */
        public byte DiagonalDownLeft;
    }
}
