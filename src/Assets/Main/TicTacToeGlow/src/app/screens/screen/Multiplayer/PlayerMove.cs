/*
 * Plain data for one opponent move: board coordinates and symbol type.
 */
namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer
{
    public class PlayerMove
    {
        public int _X;
        public int _Y;
        public int _Type;
    }
}
