/*
 * Runs tic-tac-toe sessions against the computer on the shared InGameCore singleton. Each enabled
 * screen hands the core its own grid view and listens to that view's clicks and the core's finish
 * signal. A player click plays the move and starts the AI calculation. The AI engine's completion
 * signal then plays its move in a coroutine. When a game finishes, a delayed coroutine asks the
 * subclass to fill the popup parameters, saves the game and shows the popup, whose Play again
 * starts the next game with the last result. Boost availability is checked through conditions read
 * from the core.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.popup;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.Grid;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.mechanics.mods;
using Assets.Main.TicTacToeGlow.src.game.models;
using Assets.Main.TicTacToeGlow.src.game.view;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
    /// <summary>
    /// A screen with a board: starts the games of a session on InGameCore (with the grid view found
    /// among the screen's children), plays the player's clicks and the AI's answers, and at the end of a
    /// game fills GameOverPopupParams through ProcessWin/Draw/Lose and shows the game over popup.
    /// Init parameters: [0] Vector2 board, [1] symbols to win, [2] Difficulty, [3] reward, [4] null or
    /// PreFilledGrid, [5] float chance that the player starts, [6] bool starting player alternates,
    /// [7] GameMod or CampaignType, [8] back screen of the setup screen.
    /// </summary>
    public abstract class BaseGridView : FadeableGenericBackScreenView
    {
        /// <summary>
        /// The shared board UI: score, thumbnails, turn selector, boost panel and effects.
        /// </summary>
        public SharedGridView _sharedGridView;
        public bool _GameInProgress;
        public float _ResultDelay = 1.5f;

        /// <summary>
        /// Board size and the win length, taken from the init parameters.
        /// </summary>
        protected int m_w = 3;
        protected int m_h = 3;
        protected int m_symbolsToWin = 3;
        protected int m_PlayerSymbol = Tile.TYPE_CIRCLE;
        protected int m_AISymbol = Tile.TYPE_CROSS;
        protected int m_RewardFromLevel;
        protected Difficulty m_Difficuly = Difficulty.Easy;
        protected Difficulty m_BaseDiff = Difficulty.Easy;
        protected bool m_predictWin;
        protected LevelStatsVO m_LevelStats;
        protected PreFilledGrid m_PreFilledGrid;
        /// <summary>
        /// The chance, from 0 to 1, that the player starts a game drawn at random.
        /// </summary>
        protected float m_ChanceToHumanStart = 0.5f;
        /// <summary>
        /// When true, replays alternate the starting symbol instead of drawing it.
        /// </summary>
        protected bool m_RotateChange;
        protected ScreenItem m_SetupBackScreen;
        /// <summary>
        /// The result of the previous game, which the core receives when a game restarts.
        /// </summary>
        protected GameResult m_LastResult = GameResult.NotSpecified;
        protected int m_GamesPlayed;
        protected DateTime m_StartTime;

        private GridSpaceView m_gridSpaceView;
        private InGameCore m_core;
        private InspectorHint m_inspectorHint;
        /// <summary>
        /// The symbol that started the current game, needed to alternate starters.
        /// </summary>
        private int m_startingSymbol;

        #region Screen

        public override void Init(params object[] initParams)
        {
            base.Init(initParams);
            m_backScreen = GetBackScreen();
            AttachGrid();

            // A session starts only when there are more than two parameters and [0] is a board
            // size. Otherwise the screen just reattaches the grid and sets the players. Parameter
            // [7] is not read here.
            if (initParams != null && initParams.Length > 2 && initParams[0] is Vector2)
            {
                var board = (Vector2)initParams[0];
                m_w = (int)board.x;
                m_h = (int)board.y;
                // The requested win length is passed through TrimSymbolsToWin with the board size
                // before it is used.
                m_symbolsToWin = GameExtensions.TrimSymbolsToWin(Convert.ToInt32(initParams[1]), m_w, m_h);
                m_BaseDiff = m_Difficuly = (Difficulty)initParams[2];
                // Missing or null optional parameters fall back to a reward of 0, a 0.5 start
                // chance, no alternation and no setup back screen.
                m_RewardFromLevel = initParams.Length > 3 && initParams[3] != null ? Convert.ToInt32(initParams[3]) : 0;
                m_PreFilledGrid = initParams.Length > 4 ? initParams[4] as PreFilledGrid : null;
                m_ChanceToHumanStart = initParams.Length > 5 && initParams[5] != null ? Convert.ToSingle(initParams[5]) : 0.5f;
                m_RotateChange = initParams.Length > 6 && initParams[6] is bool && (bool)initParams[6];
                m_SetupBackScreen = initParams.Length > 8 ? initParams[8] as ScreenItem : null;

                // The session counters reset only when a new session starts.
                m_GamesPlayed = 0;
                m_LastResult = GameResult.NotSpecified;
                m_predictWin = false;

                _sharedGridView.SetSymbolsToWin(m_symbolsToWin, m_PlayerSymbol);
                NewGame(true);
            }

            SetPlayers();
        }

        protected abstract ScreenItem GetScreenName();

        public virtual ScreenItem GetBackScreen()
        {
            // Falls back to the main menu when no back screen is set.
            return m_backScreen ?? ScreenIds.MainMenuScreen;
        }

        public override void Back()
        {
            // An interstitial is requested before any back navigation.
            AdsHelper.Instance.Interstitial.Show(Assets.Ads.Models.Enums.InterestPosition.Basic);
            if (m_SetupBackScreen != null)
            {
                NavigateBack(GetBackScreen(), m_SetupBackScreen);
            }
            else
            {
                NavigateBack(GetBackScreen());
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // OnEnable attaches first so that m_core is set before the listener is added.
            AttachGrid();
            if (m_gridSpaceView != null)
            {
                m_gridSpaceView.CLICK_ON_GRID.AddListener(OnClick);
            }
            m_core.SIGNAL_GAME_FINISHED.AddListener(OnGameFinished);
        }

        /// <summary>
        /// Listeners are removed on disable, so a hidden screen gets no clicks or finish signals
        /// from the shared core.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            if (m_gridSpaceView != null)
            {
                m_gridSpaceView.CLICK_ON_GRID.RemoveListener(OnClick);
            }
            if (m_core != null)
            {
                m_core.SIGNAL_GAME_FINISHED.RemoveListener(OnGameFinished);
            }
        }

        protected virtual void Update()
        {
            var core = InGameCore.Instace;
            // This is recomputed every frame from the core, so any values set elsewhere last only
            // until the next Update.
            _GameInProgress = core._Grid != null && !core._GameCompleted;

            if (_sharedGridView != null && _sharedGridView._SelectorSymbol != null)
            {
                _sharedGridView._SelectorSymbol.Select(core.GetCurrentTurn());
            }
        }

        private void AttachGrid()
        {
            // The view is searched for once, among inactive children too, and cached.
            if (m_gridSpaceView == null)
            {
                m_gridSpaceView = GetComponentInChildren<GridSpaceView>(true);
            }
            m_core = InGameCore.Instace;
            // The core is a single shared instance, so each attach points it at this screen's grid
            // view.
            m_core._GridSpaceView = m_gridSpaceView;
        }

        #endregion

        #region Game

        /// <summary>
        /// True starts a new session on the core with this board. False restarts it with the last
        /// result. The AI and game mods are set up after the core.
        /// </summary>
        protected void NewGame(bool isNewGame)
        {
            var core = InGameCore.Instace;
            AttachGrid();

            m_startingSymbol = GetStartingSymbol(isNewGame);
            if (isNewGame)
            {
                core.Setup(m_w, m_h, m_symbolsToWin, m_startingSymbol, true);
            }
            else
            {
                core.Restart(m_LastResult, m_startingSymbol, 0);
            }

            InitAI();
            SetupGameMods();
            if (isNewGame)
            {
                // Active modes are announced only at the start of a session, not on replays.
                _sharedGridView.ShowGameModes(core._GameMods.GetActive());
            }

            _GameInProgress = true;
            _InspectorHintPosition = null;
            m_StartTime = DateTime.UtcNow;

            if (_sharedGridView._BoostPanel != null)
            {
                _sharedGridView._BoostPanel.Enable();
            }

            ProcessGameProgeress(isNewGame);
            LogStart();
        }

        protected void PlayAgain()
        {
            NewGame(false);
        }

        private int GetStartingSymbol(bool isNewGame)
        {
            // Example: with alternation on and a circle starting the last game, the replay starts
            // with a cross. A drawn game with chance 0.7 and a draw of 0.42 lets the player start.
            if (m_RotateChange && !isNewGame)
            {
                return BoardHelper.ReverseSymbol(m_startingSymbol);
            }
            return UnityEngine.Random.value < m_ChanceToHumanStart ? m_PlayerSymbol : m_AISymbol;
        }

        public virtual void OnClick(int x, int y)
        {
            var core = InGameCore.Instace;
            // Clicks the core rejects, such as an occupied tile or one made out of turn, are
            // ignored.
            if (!core.IsClicable(x, y))
            {
                return;
            }

            core.ProcessMove(x, y, m_PlayerSymbol);

            // When the game goes on, the hint is cleared and the AI starts thinking. The boost
            // panel stays disabled until AI_Completed re-enables it.
            if (!core._GameCompleted)
            {
                _InspectorHintPosition = null;
                core.RunAiMoveCalc();
                if (_sharedGridView._BoostPanel != null)
                {
                    _sharedGridView._BoostPanel.Disable();
                }
            }

            ProcessGameProgeress(false);
        }

        protected virtual void InitAI()
        {
            // A new engine is built for each game, using the current difficulty.
            IAIEngine ai = new CustomAIEngine(new CustomAI(m_symbolsToWin, m_w, m_h, m_AISymbol, m_Difficuly));

            ai.SIGNAL_COMPLETED.AddListener(() =>
            {
                // This ignores completions from an engine the core no longer uses, and completions
                // on an inactive screen, where a coroutine could not start.
                if (InGameCore.Instace._Ai == ai && gameObject.activeInHierarchy)
                {
                    StartCoroutine(AI_Completed());
                }
            });

            InGameCore.Instace.SetupAi(ai);
        }

        private IEnumerator AI_Completed()
        {
            var core = InGameCore.Instace;
            // The move is dropped if the game ended or the turn changed while the AI was thinking.
            if (core._GameCompleted || !core.IsAiTurn())
            {
                yield break;
            }

            var pos = core.GetAiMove();
            if (pos != null)
            {
                core.ProcessMove(pos._X, pos._Y, m_AISymbol);

                // The inspector hint is refreshed after each AI move while the boost is on.
                if (!core._GameCompleted && m_predictWin)
                {
                    _InspectorHintPosition = core.GetWinPredictionMoves();
                }
            }

            if (!core._GameCompleted && _sharedGridView._BoostPanel != null)
            {
                _sharedGridView._BoostPanel.Enable();
            }
        }

        /// <summary>
        /// No mods in the base screen. Subclasses override this to supply their own.
        /// </summary>
        protected virtual void SetupGameMods()
        {
            InGameCore.Instace.SetupGameMods(new GameModType[0]);
        }

        private void OnGameFinished(FinishedGameResult result)
        {
            // A coroutine cannot start on an inactive GameObject, so an inactive screen shows no
            // result.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(GameOver(result));
            }
        }

        /// <summary>
        /// Input and boosts are frozen at once. The popup follows after _ResultDelay seconds.
        /// </summary>
        private IEnumerator GameOver(FinishedGameResult result)
        {
            _GameInProgress = false;
            if (_sharedGridView._BoostPanel != null)
            {
                _sharedGridView._BoostPanel.Disable();
            }
            _InspectorHintPosition = null;

            yield return new WaitForSeconds(_ResultDelay);

            // Stars are -1, so the popup shows the winner panel unless a subclass sets a star
            // count.
            var gameOverParams = new GameOverPopupParams
            {
                _Score = GameModel.Instance._GameState.Experience,
                _Stars = -1,
                _LevelStats = m_LevelStats
            };

            if (result._Draw)
            {
                ProcessDraw(gameOverParams);
            }
            else if (result._Winner == m_PlayerSymbol)
            {
                ProcessWin(gameOverParams);
            }
            else
            {
                ProcessLose(gameOverParams);
            }

            // The subclass has set the result by now, and this value is passed to the core on the
            // next replay.
            m_LastResult = gameOverParams._GameResult;
            ProcessAditionalParams(gameOverParams, result._Draw ? Tile.TYPE_NONE : result._Winner);
            m_GamesPlayed++;
            ProcessGameProgeress(false);
            // The game is saved after the subclass has applied its rewards and the counters are
            // updated.
            GameModel.Instance.Save();

            ShowScreen(gameOverParams);
        }

        protected abstract void ProcessWin(GameOverPopupParams gameOverParams);

        protected abstract void ProcessDraw(GameOverPopupParams gameOverParams);

        protected abstract void ProcessLose(GameOverPopupParams gameOverParams);

        /// <summary>
        /// Last touches of the popup parameters; win is the winner's symbol (Tile.TYPE_NONE for a draw).
        /// </summary>
        protected virtual void ProcessAditionalParams(GameOverPopupParams gameOverParams, int win)
        {
        }

        protected virtual void ShowScreen(GameOverPopupParams gameOverParams)
        {
            // The init parameters go in the order the popup reads them: back screen, popup
            // parameters, level stats.
            var popup = (CamapingGameOverPopupView)ScreenHolder.Instance.ShowScreen(ScreenIds.CampaingGameOverPopup, GetBackScreen(), gameOverParams, m_LevelStats);
            // Play again replays this session. The next stage action comes from the subclass and
            // is null here.
            popup.Setlisteners(PlayAgain, NextStageListener(), Back);
        }

        protected virtual Action NextStageListener()
        {
            return null;
        }

        protected virtual void SetPlayers()
        {
            _sharedGridView._PlayerThumbnails.SetPlayer(GameModel.Instance._GameState._PlayerName, m_PlayerSymbol);
            _sharedGridView._PlayerThumbnails.SetOponent(I2.Loc.ScriptLocalization.Captions.Captions_Oponent, m_AISymbol);
        }

        /// <summary>
        /// Shows the session score, the player's wins first.
        /// </summary>
        protected virtual void ProcessGameProgeress(bool newGame, int winsReuired = 0)
        {
            var statistics = InGameCore.Instace._WinStatistics;
            // Example: the player plays cross, with 2 circle wins and 5 cross wins, so the panel
            // reads "5:2".
            int player = m_PlayerSymbol == Tile.TYPE_CIRCLE ? statistics._CircleWin : statistics._CrossWin;
            int opponent = m_PlayerSymbol == Tile.TYPE_CIRCLE ? statistics._CrossWin : statistics._CircleWin;
            _sharedGridView._WinScorePanelScript._WinsScore.text = player + ":" + opponent;
        }

        protected virtual void LogStart()
        {
        }

        protected void SaveStatictics()
        {
            StatisticsHelper.SaveLevelStatictics(new Vector2(m_w, m_h), m_symbolsToWin, m_PlayerSymbol, m_StartTime);
        }

        protected string GetAnalyticstString()
        {
            // Example: "Grid: 3x3 Dif: Easy Sym: 3".
            return $"Grid: {m_w}x{m_h} Dif: {m_Difficuly} Sym: {m_symbolsToWin}";
        }

        #endregion

        #region Boosts

        protected virtual void FillBoosts()
        {
            // Adds one button per unlocked boost, each with its action and the condition under
            // which it can be used.
            foreach (var boost in GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked)
            {
                _sharedGridView._BoostPanel.AddBoost(boost, GetBoostAction(boost), GetBoostCondition(boost));
            }
        }

        protected virtual UnityAction GetBoostAction(BoostType boost)
        {
            // The base screen has no boost actions. Subclasses supply them.
            return null;
        }

        protected virtual Func<bool> GetBoostCondition(BoostType boost)
        {
            var core = InGameCore.Instace;
            switch (boost)
            {
                case BoostType.Inspector:
                    // The inspector can be used once per game, until it is turned on, and only
                    // while the game runs.
                    return () => !m_predictWin && !core._GameCompleted;
                case BoostType.Rewind:
                case BoostType.BlackOut:
                    // Rewind and black out need the player's turn in a running game with at least
                    // one move on the grid.
                    return () => !core._GameCompleted && !core.IsAiTurn() && core._Grid != null && core._Grid.GetMovesCount() > 0;
                default:
                    return null;
            }
        }

        protected void LogBoostUse(BoostType boost, string mode)
        {
            AnalyticsHelper.LogEvent("Boost Use", boost.ToString(), mode);
        }

        /// <summary>
        /// Takes back the last move of each side; returns their tiles for the rewind effect (which clears
        /// them from the view).
        /// </summary>
        protected virtual List<TileView> Rewind()
        {
            var core = InGameCore.Instace;
            // Two moves are undone, normally the last move of each side.
            var tiles = GetTileViews(core.Rewind(2));
            // If the undo leaves the computer to move, its calculation starts again.
            if (core.IsAiTurn())
            {
                core.RunAiMoveCalc();
            }
            return tiles;
        }

        /// <summary>
        /// Takes every stone off the board; returns their tiles for the black out effect (which clears them
        /// from the view).
        /// </summary>
        protected List<TileView> BlackOut()
        {
            return GetTileViews(InGameCore.Instace.ClearStones());
        }

        protected void InspectorTurnOn()
        {
            // The flag is set before the hint is assigned, so the setter animates the first hint.
            m_predictWin = true;
            _sharedGridView._BoostsEffects.PlayEffect(BoostType.Inspector, new EffectOptions { _StartPosition = _sharedGridView._BoostPanel.transform.position });
            _InspectorHintPosition = InGameCore.Instace.GetWinPredictionMoves();
        }

        /// <summary>
        /// The inspector's hint; while the inspector is on, setting it marks the hinted tiles.
        /// </summary>
        protected InspectorHint _InspectorHintPosition
        {
            get { return m_inspectorHint; }
            // The hint is always stored, but animated only while the inspector is on and the
            // effects exist. A null hint clears the marks and uses the blue colour.
            set
            {
                m_inspectorHint = value;
                if (!m_predictWin || _sharedGridView == null || _sharedGridView._BoostsEffects == null)
                {
                    return;
                }

                var grid = InGameCore.Instace._GridSpaceView;
                List<TileView> tiles = null;
                if (value != null && value._PossibleWinningPos != null && grid != null)
                {
                    tiles = value._PossibleWinningPos.Select(p => grid.GetTileView(p._X, p._Y)).ToList();
                }

                _sharedGridView._BoostsEffects.AnimateAffectedTiles(BoostType.Inspector, tiles, new EffectOptions
                {
                    _Player = value != null && value._PlayerTurnHint,
                    _Color = value != null && value._PlayerTurnHint ? new Color(1f, 0.3f, 0.3f) : new Color(0.3f, 0.6f, 1f)
                });
            }
        }

        private static List<TileView> GetTileViews(List<Tile> tiles)
        {
            var grid = InGameCore.Instace._GridSpaceView;
            // With no grid view attached there are no tiles to return, so an empty list is
            // returned.
            if (grid == null)
            {
                return new List<TileView>();
            }
            return tiles.Select(t => grid.GetTileView(t._X, t._Y)).ToList();
        }

        #endregion
    }
}
