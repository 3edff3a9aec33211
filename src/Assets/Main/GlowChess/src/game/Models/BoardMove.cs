namespace Assets.Main.GlowChess.src.game.Models
{
    public class BoardMove
    {
        //Represents the X Y move the piece can make

        /** Horizontal movement */

        public int XMove;

        /** Vertical movement */
        public int YMove;
    }
}
