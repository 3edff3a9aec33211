/*
 * Translates between the game's integer symbols and tiles and the AIManager, which works with
 * Figure values and Vector2 moves, and turns its answers back into Position objects. Each
 * constructor builds an AIManager from the board width, height, symbols-to-win and the difficulty
 * cast to int; the second also passes starting inactive tiles. Board state flows in through
 * SetTiles, AddInactiveTile and BlockTile. Moves flow out through GetFirstBestMove and
 * ProcessMove. Reset replaces the AIManager using the four-argument form, so inactive tiles given
 * to the second constructor or added later are not passed to the new instance.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Helpers;

namespace Assets.Main.TicTacToeGlow.src.game.ai
{
    public class CustomAI : ICustomAI
    {
        private int m_SymbolsToWin;
        private int m_W;
        private int m_H;
        /// <summary>
        /// Integer symbol the AI plays; GetFigureType, CanWin and ProcessMove compare against or
        /// stamp this value.
        /// </summary>
        private int m_AiSymbol;
        private Difficulty m_difficulty;
        private AIManager ai;

        public CustomAI(int mSymbolsToWin, int mW, int mH, int aiSymbol, Difficulty difficulty)
        {
            m_SymbolsToWin = mSymbolsToWin;
            m_W = mW;
            m_H = mH;
            m_AiSymbol = aiSymbol;
            m_difficulty = difficulty;
            ai = new AIManager(mW,mH,mSymbolsToWin,(int) m_difficulty);

        }

        public CustomAI(int mSymbolsToWin, int mW, int mH, int aiSymbol, Difficulty difficulty, List<TaldaDor.Tile> inactiveTiles)
        {
            m_SymbolsToWin = mSymbolsToWin;
            m_W = mW;
            m_H = mH;
            m_AiSymbol = aiSymbol;
            m_difficulty = difficulty;
            ai = new AIManager(mW, mH, mSymbolsToWin, (int)m_difficulty,inactiveTiles);

        }

        public void AddInactiveTile(int X, int Y)
        {
            ai.AddInactiveTile(X, Y);
        }

        public void AddInactiveTile(List<TaldaDor.Tile> tiles)
        {
            ai.AddInactiveTiles(tiles);
        }

        public void SetTiles(IEnumerable<src.game.Tile> tiles)
        {
            // Each game tile keeps its coordinates and gets its Figure from GetFigureType; ToList
            // builds the whole list before AddMoves receives it.
            ai.AddMoves(tiles.Select(x=> new TaldaDor.Tile(x._X,x._Y,GetFigureType(x._Type))).ToList());
        }

        /// <summary>
        /// Checks run in order: blocked first, then the AI's symbol, then any other symbol that is
        /// not TYPE_NONE counts as the player; only TYPE_NONE reaches empty.
        /// </summary>
        private Figure GetFigureType(int symbol)
        {
            if (symbol == Tile.TYPE_BLOCKED)
            {
                return Figure.inactive;
            }
            
            if (symbol == m_AiSymbol)
            {
                return Figure.AI;
            }
            if (symbol != m_AiSymbol && symbol != Tile.TYPE_BLOCKED && symbol != Tile.TYPE_NONE)
            {
                return Figure.player;
            }
            return Figure.empty;
        }

        public bool IsDraw()
        {
            
            return ai.Tie();
        }

        public bool CanWin(int symbolType)
        {
            // Any symbol other than the AI's, including blocked or none, is asked as the player's
            // figure.
            if (symbolType == m_AiSymbol)
            {
                return ai.CanWin(Figure.AI);
            }
            return ai.CanWin(Figure.player);
        }

        public Position GetFirstBestMove(int symbolType)
        {
            // The manager picks the move from its own state; symbolType only sets _Type on the
            // returned Position.
            var interPosition = ai.GetFirstBestMove();
            var position = new Position();
            position._X = interPosition.X;
            position._Y = interPosition.Y;
            position._Type = symbolType;
            return position;
        }

        public Position ProcessMove(int x, int y, int symbolType)
        {
            // The given coordinates go to the manager as the last move made; the returned Position
            // always carries m_AiSymbol.
            var interPosition = ai.GetBestMove(new Vector2(x,y));
            var position = new Position();
            position._X = interPosition.X;
            position._Y = interPosition.Y;
            position._Type = m_AiSymbol;
            return position;
        }

        public void Reset()
        {
            ai = new AIManager(m_W, m_H, m_SymbolsToWin, (int)m_difficulty);
        }

        public void Undo(Position pos)
        {
            // The tile is passed with Figure.empty, so only its coordinates identify what the
            // manager removes.
            ai.Undo(new TaldaDor.Tile(pos._X,pos._Y,Figure.empty));
        }

        public InspectorHint GetInspectorMoves()
        {
            return ai.GetInspector();
        }

        public void BlockTile(int x, int y)
        {
            ai.AddInactiveTile(x,y);
        }

        public int AiSymbol()
        {
            return m_AiSymbol;
        }
    }
}
