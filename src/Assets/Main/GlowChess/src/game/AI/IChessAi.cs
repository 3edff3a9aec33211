using Assets.Main.GlowChess.src.game.Models;

namespace Assets.Main.GlowChess.src.game.AI
{
    public interface IChessAi
    {
        ChessPiece GetNextPieceToMove(ChessPiece[,] board);
    }
}
