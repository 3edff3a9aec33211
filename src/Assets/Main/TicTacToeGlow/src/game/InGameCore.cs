/*
 * Runs one match at a time within a session of matches. Setup or Restart builds a fresh GameGrid
 * through NewBoard and marks the core as waiting; Update then starts the game once the grid view
 * reports ready. ProcessMove places each stone, checks for a row or a draw, passes the turn and
 * lets the game mods act. Finish records the result in the session score and styles the view, then
 * ProcessFinish dispatches SIGNAL_GAME_FINISHED once per game. The Rewind and ClearStones boosts
 * take stones off the grid, and the AI is told of the change alongside.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.mechanics;
using Assets.Main.TicTacToeGlow.src.game.mechanics.mods;
using Assets.Main.TicTacToeGlow.src.game.models;
using Assets.Main.TicTacToeGlow.src.game.view;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game
{
    /// <summary>
    /// The match controller: one board (GameGrid), whose turn it is (GameControll), the opponent AI,
    /// the game mods, the score of the session (WinStatistics) and the grid view of the active grid
    /// screen. The grid screens set _GridSpaceView and listen to SIGNAL_GAME_FINISHED.
    /// </summary>
    public class InGameCore : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy only while it still points to the object being
        /// destroyed, so destroying an older core does not wipe a newer one.
        /// </summary>
        private static InGameCore m_instance;

        /// <summary>
        /// The scene's core; made on first use when the scene has none (the setup screens read its
        /// game mods before any grid screen exists).
        /// </summary>
        public static InGameCore Instace
        {
            get
            {
                if (m_instance == null)
                {
                    // AddComponent runs Awake on the new component, which also assigns m_instance
                    // and fills the game mods before the getter returns.
                    m_instance = new GameObject("InGameCore").AddComponent<InGameCore>();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Dispatched by ProcessFinish at most once per board; m_finishDispatched guards it.
        /// </summary>
        public Signal<FinishedGameResult> SIGNAL_GAME_FINISHED = new Signal<FinishedGameResult>();

        public GridSpaceView _GridSpaceView;
        public WinStatistics _WinStatistics = new WinStatistics();
        public GameControll _GameControll = new GameControll();
        public GameMods _GameMods;
        public bool _GameCompleted;

        private GameGrid m_grid;
        private IAIEngine m_ai;
        private int m_symbolsToWin = 3;
        /// <summary>
        /// An outside gate set by SetClickable; it is independent of the game state and is not
        /// reset by NewBoard.
        /// </summary>
        private bool m_clickable = true;
        /// <summary>
        /// Raised by NewBoard and polled by Update until the grid view is ready.
        /// </summary>
        private bool m_waitingForGrid;
        private bool m_started;
        private bool m_finishDispatched;
        /// <summary>
        /// Stays null until Finish runs; ProcessFinish reads null as "result not decided yet".
        /// </summary>
        private FinishedGameResult m_result;
        /// <summary>
        /// The last move played, as a copy, not the grid tile; GetAiMove uses it to choose between
        /// a first move and a reply.
        /// </summary>
        private Tile m_lastMove;
        /// <summary>
        /// Counts moves per symbol for this board. ProcessMove increments it and Rewind decrements
        /// it, while ClearStones leaves it unchanged, so it can differ from the stones on the grid.
        /// </summary>
        private readonly Dictionary<int, int> m_movesCount = new Dictionary<int, int>();

        public GameGrid _Grid
        {
            get { return m_grid; }
        }

        public IAIEngine _Ai
        {
            get { return m_ai; }
        }

        private void Awake()
        {
            m_instance = this;

            if (_GameMods == null)
            {
                _GameMods = GetComponent<GameMods>();
            }
            if (_GameMods == null)
            {
                _GameMods = gameObject.AddComponent<GameMods>();
            }
            // The static mods are filled only when the list is empty, so a second Awake on the
            // same component does not add them twice.
            if (_GameMods._StaticGameMods.Count == 0)
            {
                _GameMods._StaticGameMods.AddRange(GameSettings.CreateGameMods());
            }
        }

        private void OnDestroy()
        {
            if (m_instance == this)
            {
                m_instance = null;
            }
        }

        private void Update()
        {
            // The flag is cleared before StartGame, so StartGame runs exactly once per board.
            if (m_waitingForGrid && IsGridReady())
            {
                m_waitingForGrid = false;
                StartGame();
            }
        }

        #region Setup

        /// <summary>
        /// A new board for a new session; resetStatistics also clears the session score.
        /// The opponent AI is removed (SetupAi gives one).
        /// </summary>
        public void Setup(int w, int h, int stw, int startingSymbol, bool resetStatistics)
        {
            if (resetStatistics)
            {
                _WinStatistics.Restart();
            }

            // The mods are cleared while m_grid and m_ai still refer to the previous game, so they
            // receive the objects they acted on. The AI is dropped only after that, so SetupAi
            // must follow Setup.
            _GameMods.Clear(_GameControll, m_grid, _GridSpaceView, m_ai);
            m_ai = null;
            // The trimmed value is kept for every board built until the next Setup; Restart reuses
            // it.
            m_symbolsToWin = GameExtensions.TrimSymbolsToWin(stw, w, h);

            NewBoard(w, h, startingSymbol);

            if (_GridSpaceView != null)
            {
                _GridSpaceView.SetAnimation(GridAnimationType.StartFromRight);
                _GridSpaceView.SetGrid(w, h);
            }
        }

        /// <summary>
        /// The next game of the session on a board of the same size; the grid animates by the previous
        /// result (NotSpecified keeps the animation the caller set).
        /// </summary>
        public void Restart(GameResult previousResult, int startingSymbol, int gamesPlayed)
        {
            if (m_grid == null)
            {
                // Restart before any Setup has no board size to reuse, so it does nothing.
                return;
            }

            // The mods are reset against the old grid before NewBoard replaces it.
            _GameMods.ResetMods(_GameControll, m_grid, _GridSpaceView, m_ai);
            if (m_ai != null)
            {
                m_ai.Reset();
            }

            NewBoard(m_grid._Width, m_grid._Height, startingSymbol);

            if (_GridSpaceView != null)
            {
                // Finish gives NotSpecified to every game without an AI, so a restart of such a
                // game keeps whatever animation the caller set.
                if (previousResult != GameResult.NotSpecified)
                {
                    _GridSpaceView.SetAnimation(GridAnimationType.RefreshToLeft, 1);
                    _GridSpaceView.SetResultBasedAnimation(previousResult, gamesPlayed);
                }
                _GridSpaceView.ResetGrid();
            }
        }

        public void SetupAi(IAIEngine ai)
        {
            m_ai = ai;
        }

        public void SetupGameMods(GameModType[] mods)
        {
            // The current mods are cleared first; the listed ones are then added in array order,
            // duplicates included.
            _GameMods.Clear(_GameControll, m_grid, _GridSpaceView, m_ai);
            foreach (var mod in mods)
            {
                _GameMods.Add(mod);
            }
        }

        /// <summary>
        /// Resets all per-game state. With m_started false, IsClicable refuses every click until
        /// Update sees the grid ready and calls StartGame.
        /// </summary>
        private void NewBoard(int w, int h, int startingSymbol)
        {
            m_grid = new GameGrid(w, h, m_symbolsToWin);
            _GameCompleted = false;
            m_finishDispatched = false;
            m_result = null;
            m_lastMove = null;
            m_started = false;
            m_waitingForGrid = true;
            m_movesCount[Tile.TYPE_CROSS] = 0;
            m_movesCount[Tile.TYPE_CIRCLE] = 0;
            _GameControll.Init(startingSymbol);
        }

        private bool IsGridReady()
        {
            // Without a view the grid counts as ready at once, so the game starts on the next
            // Update.
            return _GridSpaceView == null || _GridSpaceView._Ready;
        }

        private void StartGame()
        {
            m_started = true;
            // The turn state is initialised again from the current turn, so a SetPlayerTurn made
            // while waiting for the grid decides who starts.
            _GameControll.Init(_GameControll.GetCurrentTurn());

            if (_GridSpaceView != null)
            {
                // The mods act only when there is a grid view; ProcessMove applies the same rule.
                _GameMods.Init(_GameControll, m_grid, _GridSpaceView, m_ai);
            }

            // When the AI's symbol starts, its move is calculated at once, without waiting for a
            // click.
            if (IsAiTurn())
            {
                RunAiMoveCalc();
            }
        }

        /// <summary>
        /// A coroutine that yields one frame at a time until StartGame has run.
        /// </summary>
        public IEnumerator WaitForGridReady()
        {
            while (!m_started)
            {
                yield return null;
            }
        }

        #endregion

        #region Turns

        public bool IsClicable(int x, int y)
        {
            // A click needs the outside gate open, a started and unfinished game, an empty cell
            // inside the board, a human turn and an idle grid view. IsEmpty also rejects
            // coordinates outside the board.
            return m_clickable && m_started && !_GameCompleted && m_grid != null && m_grid.IsEmpty(x, y) && !IsAiTurn()
                   && (_GridSpaceView == null || !_GridSpaceView._IsAnimating);
        }

        public void SetClickable(bool clickable)
        {
            m_clickable = clickable;
        }

        public int GetCurrentTurn()
        {
            return _GameControll.GetCurrentTurn();
        }

        public void SetPlayerTurn(int symbol)
        {
            _GameControll.SetTurn(symbol);
        }

        public bool IsAiTurn()
        {
            // Without an AI it is never the AI's turn.
            return m_ai != null && _GameControll.GetCurrentTurn() == m_ai.AiSymbol();
        }

        /// <summary>
        /// Moves made in this game.
        /// </summary>
        public int GetMovesCount()
        {
            return m_movesCount.Values.Sum();
        }

        /// <summary>
        /// Moves made by a symbol in this game.
        /// </summary>
        public int GetMovesCount(int symbol)
        {
            int count;
            // A symbol that has no entry counts as 0 moves.
            return m_movesCount.TryGetValue(symbol, out count) ? count : 0;
        }

        /// <summary>
        /// Places a stone, checks for a win or a draw, passes the turn and applies the game mods.
        /// </summary>
        public void ProcessMove(int x, int y, int symbol)
        {
            // Moves on a finished board, before any board exists, or on a taken or outside cell
            // are ignored without error.
            if (_GameCompleted || m_grid == null || !m_grid.IsEmpty(x, y))
            {
                return;
            }

            m_grid.SetGrid(x, y, symbol);
            m_lastMove = new Tile(x, y, symbol);
            m_movesCount[symbol] = GetMovesCount(symbol) + 1;

            if (_GridSpaceView != null)
            {
                _GridSpaceView.SetType(x, y, symbol, true);
            }

            // The win is checked before the turn passes, and the turn passes even on a winning
            // move; the next board's NewBoard sets the turn again.
            var result = m_grid.CheckWin(x, y);
            _GameControll.NextTurn();

            if (result._Completed)
            {
                // On a win the mods are not processed and the draw check is skipped.
                Finish(result._Winner, false, result._Tiles);
                return;
            }

            if (_GridSpaceView != null)
            {
                // The mods run before the draw check, since they can change the board.
                _GameMods.Process(_GameControll, m_grid, _GridSpaceView, m_ai);
            }

            if (IsDraw())
            {
                Finish(Tile.TYPE_NONE, true, new List<Tile>());
            }
        }

        /// <summary>
        /// A draw: the board is full, or (unless a mod frees cells during the game) no symbol can still
        /// complete a row.
        /// </summary>
        private bool IsDraw()
        {
            // A full board is a draw even if the last move made no row.
            if (!m_grid.GetEmptyTiles().Any())
            {
                return true;
            }

            var mods = _GameMods.GetActive();
            // These mods free cells during play, so a window that is closed now can reopen; with
            // them, only a full board is a draw.
            if (mods.Contains(GameModType.RemoveFirstMove) || mods.Contains(GameModType.StartBlockedAndRemoving))
            {
                return false;
            }

            // For example, on a 3x3 board with 3 to win, when every row, column and diagonal holds
            // both an X and an O, neither CanWin holds and the game ends before the board is full.
            return !m_grid.CanWin(Tile.TYPE_CROSS) && !m_grid.CanWin(Tile.TYPE_CIRCLE);
        }

        private void Finish(int winner, bool draw, List<Tile> tiles)
        {
            _GameCompleted = true;

            // A draw maps to Draw and a game without an AI to NotSpecified. Otherwise the AI
            // winning is Lose and anyone else winning is Win.
            m_result = new FinishedGameResult
            {
                _Winner = winner,
                _Draw = draw,
                _Tiles = tiles,
                _Result = draw ? GameResult.Draw
                    : m_ai == null ? GameResult.NotSpecified
                    : winner == m_ai.AiSymbol() ? GameResult.Lose : GameResult.Win
            };

            // A draw is recorded as a win of Tile.TYPE_NONE.
            _WinStatistics.SetWin(draw ? Tile.TYPE_NONE : winner);

            if (_GridSpaceView != null)
            {
                _GridSpaceView.SetStyleGrey();
                if (draw)
                {
                    _GridSpaceView.PlayDrawSound();
                }
                else
                {
                    tiles.ForEach(t => _GridSpaceView.SetStyleNormalOnGrid(t._X, t._Y));
                    // The tiles come from GameGrid's line walk in order along the row, so the
                    // first and last tiles are its two ends. A draw passes an empty list but never
                    // reaches this branch.
                    _GridSpaceView.ShowLine(tiles.First()._X, tiles.First()._Y, tiles.Last()._X, tiles.Last()._Y, winner);

                    // NotSpecified, a game without an AI, plays the win sound.
                    if (m_result._Result == GameResult.Lose)
                    {
                        _GridSpaceView.PlayLoseSound();
                    }
                    else
                    {
                        _GridSpaceView.PlayWinSound();
                    }
                }
            }

            // m_result is set by now, so this call dispatches the signal.
            ProcessFinish();
        }

        /// <summary>
        /// Ends the game: tells the grid screen the result (once per game). Called by ProcessMove when a
        /// game ends; a scripted game may call it after its last move.
        /// </summary>
        public void ProcessFinish()
        {
            if (m_finishDispatched || m_grid == null)
            {
                return;
            }

            // Called before the game ended, it decides the result from the whole board: a row
            // found anywhere wins, otherwise the game is a draw. Finish then calls back here, and
            // that second call dispatches.
            if (m_result == null)
            {
                var win = m_grid.CheckWin();
                if (win._Completed)
                {
                    Finish(win._Winner, false, win._Tiles);
                }
                else
                {
                    Finish(Tile.TYPE_NONE, true, new List<Tile>());
                }
                return;
            }

            m_finishDispatched = true;
            SIGNAL_GAME_FINISHED.Dispatch(m_result);
        }

        #endregion

        #region AI

        public void RunAiMoveCalc()
        {
            if (m_ai == null || _GameCompleted)
            {
                return;
            }

            m_ai.Calulate(m_ai.AiSymbol());
        }

        /// <summary>
        /// The AI's answer to the last move: its first move comes from GetFirstBestMove, later ones from
        /// GetBestMove with the opponent's last move.
        /// </summary>
        public Position GetAiMove()
        {
            if (m_ai == null || m_grid == null)
            {
                return null;
            }

            int aiSymbol = m_ai.AiSymbol();
            // With no last move, or when the AI itself moved last, the AI has no human move to
            // answer and gets GetFirstBestMove. For example, an AI that starts on a fresh board
            // takes that branch.
            Position pos = m_lastMove == null || m_lastMove._Type == aiSymbol
                ? m_ai.GetFirstBestMove()
                : m_ai.GetBestMove(m_lastMove._X, m_lastMove._Y, m_lastMove._Type);

            // An answer that is missing, taken or outside the board is replaced by a random empty
            // tile. On a full board the result is null.
            if (pos == null || !m_grid.IsEmpty(pos._X, pos._Y))
            {
                Debug.LogWarning("AI answered an occupied or missing tile; a random empty tile is played");
                var empty = m_grid.RandomEmpty(1).FirstOrDefault();
                if (empty == null)
                {
                    return null;
                }
                pos = new Position { _X = empty._X, _Y = empty._Y };
            }

            pos._Type = aiSymbol;
            // Only the last move is recorded here; the stone is not placed on the grid.
            m_lastMove = new Tile(pos._X, pos._Y, aiSymbol);
            return pos;
        }

        public InspectorHint GetWinPredictionMoves()
        {
            if (m_ai == null || _GameCompleted)
            {
                return null;
            }
            return m_ai.GetInspectorMoves();
        }

        #endregion

        #region Boosts

        /// <summary>
        /// Takes back the last count stones (newest first); the player of the oldest one taken back moves
        /// next. Returns the tiles taken back.
        /// </summary>
        public List<Tile> Rewind(int count)
        {
            var removed = new List<Tile>();
            if (m_grid == null || _GameCompleted)
            {
                return removed;
            }

            // GetStones returns a copy ordered oldest first, so popping from its end takes back
            // the newest stones.
            var stones = m_grid.GetStones();
            for (int i = 0; i < count && stones.Count > 0; i++)
            {
                var stone = stones[stones.Count - 1];
                stones.RemoveAt(stones.Count - 1);

                removed.Add(new Tile(stone._X, stone._Y, stone._Type));
                m_movesCount[stone._Type] = GetMovesCount(stone._Type) - 1;
                // For each stone, the move count, the turn count, the grid and the AI are all
                // undone together, keeping them in step.
                _GameControll._TurnCount--;
                m_grid.SetGrid(stone._X, stone._Y, Tile.TYPE_NONE);

                if (m_ai != null)
                {
                    m_ai.Undo(new Position { _X = stone._X, _Y = stone._Y, _Type = stone._Type });
                }
            }

            if (removed.Any())
            {
                // The player of the oldest stone taken back moves next. For example, with stones
                // X, O, X, O, Rewind(2) removes O then X, so X is to move.
                _GameControll.SetTurn(removed.Last()._Type);
            }

            var last = stones.LastOrDefault();
            // The newest stone left becomes the last move, so GetAiMove replies to it; with no
            // stone left, GetAiMove falls back to GetFirstBestMove.
            m_lastMove = last == null ? null : new Tile(last._X, last._Y, last._Type);
            return removed;
        }

        /// <summary>
        /// Takes every stone off the board; the turn does not change. Returns the tiles cleared.
        /// </summary>
        public List<Tile> ClearStones()
        {
            var removed = new List<Tile>();
            if (m_grid == null || _GameCompleted)
            {
                return removed;
            }

            // The loop walks a copy from GetStones, because SetGrid removes each stone from the
            // grid's own list.
            foreach (var stone in m_grid.GetStones())
            {
                removed.Add(new Tile(stone._X, stone._Y, stone._Type));
                m_grid.SetGrid(stone._X, stone._Y, Tile.TYPE_NONE);
            }

            if (m_ai != null)
            {
                // Blocked tiles are not stones and stay on the grid, so after the reset the AI is
                // told of each one again.
                m_ai.Reset();
                foreach (var blocked in m_grid.GetAllTiles().Where(x => x._Type == Tile.TYPE_BLOCKED))
                {
                    m_ai.BlockTile(blocked._X, blocked._Y);
                }
            }

            // The mods are reset after the board is cleared; the move counts and the turn are left
            // as they were.
            _GameMods.ResetMods(_GameControll, m_grid, _GridSpaceView, m_ai);
            m_lastMove = null;
            return removed;
        }

        #endregion
    }
}
