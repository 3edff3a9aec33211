/*
 * Chess piece kinds with explicit values, from Pawn 0 through King 5.
 */
namespace Assets.Main.GlowChess.src.game.Models
{
    public enum ChessPieceType
    {
        Pawn = 0,
        Kinght = 1,
        Bishop = 2,
        Rook = 3,
        Queen = 4,
        King = 5
    }
}
