namespace Assets.Main.GlowChess.src.game.Models
{
    // Layers the chess pieces are drawn on: the 3D board's pieces and the 2D (plain) board's pieces.
    public static class Constants
    {
        public const string CHESS_LAYER = "Chess";
        public const string CHESS_PLAIN_LAYER = "ChessPlain";
    }
}
