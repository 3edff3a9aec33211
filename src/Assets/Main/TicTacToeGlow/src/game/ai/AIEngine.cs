/*
 * Chooses the computer's tic-tac-toe moves on a w by h grid where symbolsToWin in a row wins.
 * Before each decision RefreshBoards rebuilds one scoring Board per symbol from the GameGrid's
 * recorded moves and empty tiles. The strategies then receive both boards and are asked in list
 * order for a move, with a random pick from the expansion sums as the fallback. Calulate only
 * records the symbol to play and, after a half-second timer, clears the calculating flag and
 * dispatches SIGNAL_COMPLETED. It is the only place m_RequestType is set, so it must run before
 * GetBestMove, GetInspectorMoves or AiSymbol give meaningful results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.ai.Strategy;
using Assets.Main.TicTacToeGlow.src.game.view;
using SampleClassLibrary;
using strange.extensions.signal.impl;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using Utils;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Assets.Main.TicTacToeGlow.src.game.ai
{
    public class AIEngine : IAIEngine
    {
        public static bool DEBUG_MODE = false;
        /// <summary>
        /// Source of the current position: its _Moves lists per symbol and its empty tiles are read
        /// on every board rebuild.
        /// </summary>
        protected GameGrid m_GameEngines;

        protected int m_SymbolsToWin;
        private int m_W;
        private int m_H;
        /// <summary>
        /// One scoring board per symbol, cleared and refilled on each refresh; CanWin reuses these
        /// same objects, so a CanWin call overwrites the scores a strategy was last given.
        /// </summary>
        protected Board m_BoardCross;
        protected Board m_BoardCircle;
        /// <summary>
        /// Expanded once in the constructor for TYPE_NONE and not refreshed in this class; it is
        /// used only to rank the opening move.
        /// </summary>
        protected Board m_BoardExpandDefault;
        /// <summary>
        /// Maps TYPE_CROSS and TYPE_CIRCLE to their boards; any other key is absent, which
        /// GetInspectorMoves checks before indexing.
        /// </summary>
        protected Dictionary<int, Board> m_BoardByType;

        /// <summary>
        /// Thresholds derived from symbolsToWin in the constructor and pushed into every strategy;
        /// each diagonal variant is the straight one with its first term scaled by 1.414.
        /// </summary>
        protected float m_BlockedCriticalValue;
        protected float m_OpenCriticalValue;
        protected float m_BlockedCriticalValueDiagonal;
        private float m_OpenCriticalValueDiagonal;


        /// <summary>
        /// True from Calulate until its half-second timer fires.
        /// </summary>
        private bool m_Calcutating;
        /// <summary>
        /// Symbol the AI plays, assigned only by Calulate.
        /// </summary>
        protected int m_RequestType;
        /// <summary>
        /// Assigned only in GetBestMove as the reverse of m_RequestType, so before the first
        /// GetBestMove it holds its default value.
        /// </summary>
        protected int m_OponentType;

        /// <summary>
        /// List order is priority: GetBestMove takes the first non-null move.
        /// </summary>
        protected List<IAIStrategy> m_Strategies;

        
        public Signal m_signalCompleted = new Signal();
        public Signal m_signalStart = new Signal();


        public Signal SIGNAL_COMPLETED
        {
            get { return m_signalCompleted; }
        }

        public Signal SIGNAL_START
        {
            get { return m_signalStart; }
        }


        public AIEngine(int w, int h, int symbolsToWin, GameGrid gameEngine, List<IAIStrategy> strategies)
        {
            m_W = w;
            m_H = h;
            m_GameEngines = gameEngine;
            m_SymbolsToWin = symbolsToWin;

            m_BoardCross = new Board(w, h);
            m_BoardCircle = new Board(w, h);
            m_BoardExpandDefault = new Board(w, h);
            // The default board is ranked from every tile, not only empty ones, and only at
            // construction.
            BoardHelper.ExpandBoard(gameEngine.GetAllTiles(), m_BoardExpandDefault, Tile.TYPE_NONE, symbolsToWin);

            m_BoardByType = new Dictionary<int, Board>();
            m_BoardByType[Tile.TYPE_CROSS] = m_BoardCross;
            m_BoardByType[Tile.TYPE_CIRCLE] = m_BoardCircle;

            // Example with symbolsToWin = 5: blocked = 4·4 + 3·4 = 28, blocked diagonal = 16·1.414
            // + 12 ≈ 34.62, open = 4·3 + 2·3 = 18, open diagonal = 12·1.414 + 6 ≈ 22.97.
            m_BlockedCriticalValue = (symbolsToWin - 1) * (symbolsToWin - 1) + (symbolsToWin - 2)*(symbolsToWin - 1);
            m_BlockedCriticalValueDiagonal =
                (symbolsToWin - 1) * (symbolsToWin - 1) * 1.414f + (symbolsToWin - 2) * (symbolsToWin - 1);
            m_OpenCriticalValue = (symbolsToWin - 1) * (symbolsToWin - 2) + (symbolsToWin - 3)*(symbolsToWin - 2);
            m_OpenCriticalValueDiagonal = (symbolsToWin - 1) * (symbolsToWin - 2)* 1.414f + (symbolsToWin - 3) * (symbolsToWin - 2) ;

            m_Strategies = strategies;

            // The subclasses pass static strategy lists, so these calls rewrite rates on objects
            // shared by every instance of that subclass; the last engine constructed sets the
            // rates all of them use.
            m_Strategies.ForEach(x => x.UpdateDiagonalCriticalRates(m_OpenCriticalValueDiagonal, m_BlockedCriticalValueDiagonal));
            m_Strategies.ForEach(x => x.UpdateVerticalCriticalRates(m_OpenCriticalValue, m_BlockedCriticalValue));
            
            Log.Debug("Priority:", m_BlockedCriticalValue, m_BlockedCriticalValueDiagonal, m_OpenCriticalValue, m_OpenCriticalValueDiagonal);
        }

        public void SetTiles(IEnumerable<Tile> tiles)

        {
        }


        /// <summary>
        /// A draw is declared when CanWin finds no position for either symbol; onlyHumnan does not
        /// change the result.
        /// </summary>
        public bool IsDraw(bool onlyHumnan = false)
        {
            return !CanWin(Tile.TYPE_CROSS) && !CanWin(Tile.TYPE_CIRCLE);
        }

        /// <summary>
        /// Rebuilds this symbol's board with both players' stones, expands the empty tiles for the
        /// symbol, and reports whether GetPositionsByExpansionSumRandom still finds a position.
        /// </summary>
        public bool CanWin(int symbolType)
        {
            Board equalingBoard = m_BoardByType[symbolType];
            equalingBoard.Clear();
            BoardHelper.SetTiles(m_GameEngines._Moves[Tile.TYPE_CROSS], equalingBoard);
            BoardHelper.SetTiles(m_GameEngines._Moves[Tile.TYPE_CIRCLE], equalingBoard);
            BoardHelper.ExpandBoard(m_GameEngines.GetEmptyTiles(), equalingBoard, symbolType, m_SymbolsToWin);

            var investigetPoss = equalingBoard.GetPositionsByExpansionSumRandom();
            if (investigetPoss == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ranks empty cells of the default board by expansion value, highest first. With both
        /// bounds zero it picks randomly among the cells tied for the top value; otherwise the
        /// bounds are fractions of the sorted list. At least one empty position is required.
        /// </summary>
        public virtual Position GetFirstBestMove(float rangeStart = 0, float rangeEnd = 0)
        {
            var positions = m_BoardExpandDefault.GetEmptyPositions();
            positions = positions.OrderByDescending(x => x._ExpandValue).ToList();

            if (rangeStart == 0 && rangeEnd == 0)
            {
                var bestValue = positions[0]._ExpandValue;
                positions.RemoveAll(x => x._ExpandValue != bestValue);
                return Randomizer.RandomFromList(positions);
            
            }

            // Random.Range with ints excludes the upper bound: with 20 positions and bounds 0 and
            // 0.15 the index is Random.Range(0, 3), one of the top three; if both products
            // truncate to the same int, that index is returned.
            return positions[Random.Range((int)(rangeStart*positions.Count), (int)(rangeEnd*positions.Count))];
        }

        /// <summary>
        /// Performs no search itself: it stores the symbol, raises the flag, dispatches
        /// SIGNAL_START at once and schedules SIGNAL_COMPLETED for 0.5 seconds later.
        /// </summary>
        public void Calulate(int type)
        {
            m_Calcutating = true;
            m_RequestType = type;
            TimeoutSingleton.Add(0.5f, () =>
            {
                m_Calcutating = false;
                SIGNAL_COMPLETED.Dispatch();
            }, 0);

            SIGNAL_START.Dispatch();
        }

        public bool IsCalculating()
        {
            return m_Calcutating;
        }

        public void Reset()
        {
        }

        public void Undo(Position pos)
        {
        }

        public int AiSymbol()
        {
            return m_RequestType;
        }

        public void BlockTile(int x, int y)
        {
        }

        /// <summary>
        /// Builds a hint for the player from three fresh strategies given the same rates and boards
        /// as the engine's own. Returns null when either symbol is not a board key, for example
        /// before GetBestMove has set m_OponentType.
        /// </summary>
        public virtual InspectorHint GetInspectorMoves()
        {
            if (!m_BoardByType.ContainsKey(m_RequestType) || !m_BoardByType.ContainsKey(m_OponentType))
            {
                return null;
            }

            OffensiveAIStrategy offensiveStrategy = new OffensiveAIStrategy();
            DefinitiveDefendingAIStrategy aggresiveAi = new DefinitiveDefendingAIStrategy();
            DefensiveAIStrategy defencive = new DefensiveAIStrategy();

            offensiveStrategy.UpdateDiagonalCriticalRates(m_OpenCriticalValueDiagonal, m_BlockedCriticalValueDiagonal);
            offensiveStrategy.UpdateVerticalCriticalRates(m_OpenCriticalValue, m_BlockedCriticalValue);

            aggresiveAi.UpdateDiagonalCriticalRates(m_OpenCriticalValueDiagonal, m_BlockedCriticalValueDiagonal);
            aggresiveAi.UpdateVerticalCriticalRates(m_OpenCriticalValue, m_BlockedCriticalValue);

            defencive.UpdateDiagonalCriticalRates(m_OpenCriticalValueDiagonal, m_BlockedCriticalValueDiagonal);
            defencive.UpdateVerticalCriticalRates(m_OpenCriticalValue, m_BlockedCriticalValue);


            RefreshBoards();
            offensiveStrategy.UpdateBoards(m_BoardByType[m_RequestType], m_BoardByType[m_OponentType]);
            offensiveStrategy.SetDetails(m_SymbolsToWin, m_RequestType);
            
            aggresiveAi.UpdateBoards(m_BoardByType[m_RequestType], m_BoardByType[m_OponentType]);
            aggresiveAi.SetDetails(m_SymbolsToWin, m_RequestType);

            defencive.UpdateBoards(m_BoardByType[m_RequestType], m_BoardByType[m_OponentType]);
            defencive.SetDetails(m_SymbolsToWin, m_RequestType);

            // Checked in this order: a definitive-defending result marks the hint as the player's
            // turn, an offensive one does not, a defensive one again does; null if none yields
            // moves.
            if (aggresiveAi.GetMoves().Any())
            {
                return new InspectorHint {_PlayerTurnHint = true, _PossibleWinningPos = aggresiveAi.GetMoves()};
            }
            if (offensiveStrategy.GetMoves().Any())
            {
                return new InspectorHint { _PlayerTurnHint = false, _PossibleWinningPos = offensiveStrategy.GetMoves() };
            }
            if (defencive.GetMoves().Any())
            {
                return new InspectorHint { _PlayerTurnHint = true, _PossibleWinningPos = defencive.GetMoves() };
            }
            return null;
        }

        /// <summary>
        /// Sets the opponent, rebuilds both boards, hands every strategy the AI's board first and
        /// the opponent's second, then returns the first strategy move in list order.
        /// </summary>
        public virtual Position GetBestMove()
        {
            m_OponentType = BoardHelper.ReverseSymbol(m_RequestType);

            RefreshBoards();
            RefresAllViewGrid();

            m_Strategies.ForEach(x => x.UpdateBoards(m_BoardByType[m_RequestType], m_BoardByType[m_OponentType]));
            m_Strategies.ForEach(x => x.SetDetails(m_SymbolsToWin, m_RequestType));

            Position move = null;

            foreach (var strategie in m_Strategies)
            {
                move = strategie.GetMove();
                if (move != null)
                {
                    break;
                }
            }

            if (move == null)

            {
                // Fallback when no strategy returns a move; if neither board yields a position,
                // null is returned and logged as a draw.
                var positionsAttack = m_BoardByType[m_RequestType].GetPositionsByExpansionSumRandom();
                var possitionsDefend = m_BoardByType[m_OponentType].GetPositionsByExpansionSumRandom();

                if (positionsAttack == null && possitionsDefend == null)
                {
                    Log.Debug("!! REMIZA !!");
                    return null;
                }

                if (positionsAttack != null && possitionsDefend == null)
                {
                    Log.Debug("AI 2.2 hra iba player");
                    return positionsAttack;
                }
                if (positionsAttack == null && possitionsDefend != null)
                {
                    Log.Debug("AI 2.2 hra iba opnent");
                    return possitionsDefend;
                }

                Log.Debug("AI 2.2 hra lepsi");
                // Both boards offer a candidate, so attack or defend is chosen with equal chance.
                return Random.value < 0.5 ? positionsAttack : possitionsDefend;
            }
            else
            {
                return move;
            }
        }

        /// <summary>
        /// The coordinates and type are ignored; the move depends only on the grid and
        /// m_RequestType.
        /// </summary>
        public Position GetBestMove(int x, int y, int type)
        {
            return GetBestMove();
        }

        /// <summary>
        /// Each board is cleared, receives the stones of both players, the summed values for its
        /// own symbol's moves and the expansion of the empty tiles for that symbol.
        /// </summary>
        private void RefreshBoards()
        {
            
            m_BoardCross.Clear();
            m_BoardCircle.Clear();
            
            BoardHelper.SetTiles(m_GameEngines._Moves[Tile.TYPE_CROSS], m_BoardCross);
            BoardHelper.SetTiles(m_GameEngines._Moves[Tile.TYPE_CIRCLE], m_BoardCross);
            BoardHelper.SumBoard(Tile.TYPE_CROSS, m_BoardCross, m_GameEngines._Moves[Tile.TYPE_CROSS], m_SymbolsToWin);
            BoardHelper.ExpandBoard(m_GameEngines.GetEmptyTiles(), m_BoardCross, Tile.TYPE_CROSS, m_SymbolsToWin);
            

            BoardHelper.SetTiles(m_GameEngines._Moves[Tile.TYPE_CROSS], m_BoardCircle);
            BoardHelper.SetTiles(m_GameEngines._Moves[Tile.TYPE_CIRCLE], m_BoardCircle);
            BoardHelper.SumBoard(Tile.TYPE_CIRCLE, m_BoardCircle, m_GameEngines._Moves[Tile.TYPE_CIRCLE], m_SymbolsToWin);
            BoardHelper.ExpandBoard(m_GameEngines.GetEmptyTiles(), m_BoardCircle, Tile.TYPE_CIRCLE, m_SymbolsToWin);
        }

        /// <summary>
        /// Visits every cell row by row, y outer and x inner, fetching each cell's view through
        /// RefreshViewGrid.
        /// </summary>
        private void RefresAllViewGrid()
        {
            for (int y = 0; y < m_H; y++)
            {
                for (int x = 0; x < m_W; x++)
                {
                    RefreshViewGrid(x, y);
                }
            }
        }

        private void RefreshViewGrid(int x, int y)
        {
            TileView TileViewCross = InGameCore.Instace._GridSpaceView.GetTileView(x, y);
        }
    }
}
