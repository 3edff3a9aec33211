/*
 * Contract for an AI that takes each move through ProcessMove, which returns a Position for the
 * given x, y and symbol. GetFirstBestMove picks a move for a symbol, and the remaining members
 * handle draw checks, undo, blocking and tiles.
 */
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;

namespace Assets.Main.TicTacToeGlow.src.game.ai {
    public interface ICustomAI {
        bool IsDraw();

        bool CanWin(int symbolType);

        Position GetFirstBestMove(int symbolType);

        Position ProcessMove(int x, int y, int symbolType);

        void Reset();

        InspectorHint GetInspectorMoves();

        void Undo(Position pos);

        void BlockTile(int x, int y);

        void SetTiles(IEnumerable<Tile> tiles);

        int AiSymbol();
    }
}
