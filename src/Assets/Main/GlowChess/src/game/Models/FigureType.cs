namespace Assets.Main.GlowChess.src.game.Models
{
    // The strongest piece a campaign level brings in.
    public enum FigureType
    {
        Pawn,
        Knight,
        Rook
    }
}
