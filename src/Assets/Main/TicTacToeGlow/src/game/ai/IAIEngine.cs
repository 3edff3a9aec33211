/*
 * Contract for a board-game AI engine over a grid of Tile objects addressed by x and y. It answers
 * win and draw queries, returns moves as Position values and undoes them, and raises StrangeIoC
 * signals around a calculation.
 */
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using strange.extensions.signal.impl;

namespace Assets.Main.TicTacToeGlow.src.game.ai {
    public interface IAIEngine {
        Signal SIGNAL_COMPLETED { get; }

        Signal SIGNAL_START { get; }

        /// <summary>
        /// onlyHumnan defaults to false when it is omitted.
        /// </summary>
        bool IsDraw(bool onlyHumnan = false);

        bool CanWin(int symbolType);

        Position GetFirstBestMove(float rangeStart = 0, float rangeEnd = 0);

        void Calulate(int type);

        Position GetBestMove();

        Position GetBestMove(int x, int y, int type);

        void BlockTile(int x, int y);

        void SetTiles(IEnumerable<Tile> tiles);

        InspectorHint GetInspectorMoves();

        bool IsCalculating();

        void Reset();

        void Undo(Position pos);

        int AiSymbol();
    }
}
