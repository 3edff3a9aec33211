using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Nordedor.Framework.UnityComponents.Utils;

namespace Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor
{
    /// <summary>
    /// Base class of all AIs.
    /// </summary>
    public abstract class AIBase
    {
        protected LineBoard game;

        /// <summary>
        /// Initialize from width and height with default LineBoard class.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        protected AIBase(int width, int height, int symbolsToWin)
        {
            Width = width;
            Height = height;
            SymbolsToWin = symbolsToWin;
            game = new LineBoard(Width, Height, SymbolsToWin);
        }

        /// <summary>
        /// Initialize from width and height with default LineBoard class and inactive tiles.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        /// <param name="inactiveTiles"></param>
        protected AIBase(int width, int height, int symbolsToWin, List<Tile> inactiveTiles)
        {
            Width = width;
            Height = height;
            SymbolsToWin = symbolsToWin;
            if (inactiveTiles == null)
                inactiveTiles = new List<Tile>();
            game = new LineBoard(Width, Height, SymbolsToWin, inactiveTiles);
        }

        /// <summary>
        /// Initialize from LineBoard class
        /// </summary>
        /// <param name="game"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="symbolsToWin"></param>
        protected AIBase(LineBoard game, int width, int height, int symbolsToWin)
        {
            this.game = game;
            Width = width;
            Height = height;
            SymbolsToWin = symbolsToWin;
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public int SymbolsToWin { get; set; }

        /// <summary>
        /// Rebuild the line board from the current board.
        /// </summary>
        /// <param name="tile"></param>
        protected void AddInactive(Tile tile)
        {
            game = LineBoard.GridToLineBoard(game.board, SymbolsToWin);
        }

        public virtual void Play(Vector2 pos, Figure fig)
        {
            game.Play(pos, fig);
        }

        /// <summary>
        /// Check if the AI may make a mistake.
        /// </summary>
        /// <returns></returns>
        protected virtual bool Fuckable()
        {
            if (game.AILines.Count < 1)
                return true;
            if (SymbolsToWin == 4 || Width <= 6)
                return true;
            if (SymbolsToWin > 4)
                if (game.AILines.Max(l => l.LengthPossible) == 4)
                    return true;
            if (game.GetNOptimal(Figure.AI, 3).Count > 0 || game.GetNOptimal(Figure.AI, 4).Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Returns a hint with the winning or critical positions.
        /// </summary>
        /// <returns></returns>
        public InspectorHint GetInspector()
        {
            List<SmartTile> tiles = game.GetWinning(Figure.player);
            if (tiles.Count > 0)
                return CreateHint(tiles, true);
            tiles = game.GetWinning(Figure.AI);
            if (tiles.Count > 0)
                return CreateHint(tiles, false);
            tiles = game.GetCritical(Figure.player, false);
            if (tiles.Count > 0)
                return CreateHint(tiles, true);
            tiles = game.GetCritical(Figure.AI, false);
            if (tiles.Count > 0)
                return CreateHint(tiles, false);
            return CreateHint(tiles, true);
        }

        private static InspectorHint CreateHint(List<SmartTile> tiles, bool playerTurn)
        {
            InspectorHint hint = new InspectorHint();
            hint._PlayerTurnHint = playerTurn;
            hint._PossibleWinningPos = tiles.Select(x => new Position { _X = x.X, _Y = x.Y }).ToList();
            return hint;
        }
    }
}
