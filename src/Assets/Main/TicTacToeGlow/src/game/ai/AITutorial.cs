/*
 * A scripted opponent for the tutorial that ignores the grid and replays fixed coordinates.
 * GetFirstBestMove resets the step counter and returns (0,0); each following GetBestMove advances
 * it and returns (0,2), (2,2), (2,0), then null. It never reports a draw, always says a symbol can
 * win and plays cross. Calulate does nothing and IsCalculating is always false, so this class
 * dispatches neither signal itself.
 */
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using strange.extensions.signal.impl;

namespace Assets.Main.TicTacToeGlow.src.game.ai
{
    public class AITutorial : IAIEngine
    {
        /// <summary>
        /// Counts GetBestMove calls since the last GetFirstBestMove.
        /// </summary>
        private int m_step;
        public Signal m_signalCompleted = new Signal();
        public Signal m_signalStart = new Signal();

        public AITutorial()
        {
        }

        public Signal SIGNAL_COMPLETED
        {
            get { return m_signalCompleted; }
        }

        public Signal SIGNAL_START
        {
            get { return m_signalStart; }
        }

        public Position GetBestMove()
        {
            m_step++;
            switch (m_step)
            {
                case 1:
                    return new Position
                    {
                        _X = 0,
                        _Y = 2,
                    };

                case 2:
                    return new Position
                    {
                        _X = 2,
                        _Y = 2,
                    };

                case 3:
                    return new Position
                    {
                        _X = 2,
                        _Y = 0,
                    };


            }
            // From the fourth call on the script is exhausted and null is returned.
            return null;
        }

        public Position GetFirstBestMove(float rangeStart = 0, float rangeEnd = 0)
        {
            m_step = 0;
            return new Position
            {
                _X = 0,
                _Y = 0,
            };
        }


        public bool IsDraw(bool onlyHumnan = false)
        {
            return false;
        }

        public bool CanWin(int symbolType)
        {
            return true;
        }

        public void BlockTile(int x, int y)
        {
        }

        public void SetTiles(System.Collections.Generic.IEnumerable<Tile> tiles)
        {
        }

        public void Calulate(int type)
        {
        }


        public Position GetBestMove(int x, int y, int type)
        {
            return GetBestMove();
        }

        public InspectorHint GetInspectorMoves()
        {
            // An empty hint object, not null, with every field at its default.
            return new InspectorHint {};
        }

        public bool IsCalculating()
        {
            return false;
        }

        public void Reset()
        {
        }

        public void Undo(Position pos)
        {
        }

        public int AiSymbol()
        {
            return Tile.TYPE_CROSS;
        }
    }
}
