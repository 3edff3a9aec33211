/*
 * Runs an online-styled tic-tac-toe match whose opponent moves come from a local AI engine. Init
 * receives the board metadata, an opponent name and an icon index, configures the board through
 * SetupGame, and sets a flag so the next Update starts the game. A player click goes through
 * OnClick to InGameCore. If the game goes on, the AI starts, and its completion signal runs
 * AI_Completed, which waits a delay built from board height and ping time before playing. The
 * m_clickable flag gates input during that delay and while the disconnect panel is up. The win,
 * draw and lose handlers adjust experience, statistics and the leaderboard before the game-over
 * popup appears.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.popup;
using Assets.Main.TicTacToeGlow.src.app.screens.popup.Disconnect;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.app.ui.Grid;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.def;
using DG.Tweening;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.TimeManazment;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using Assets.Main.TicTacToeGlow.src.app.helpers;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using UnityEngine.Playables;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
    public class CustomMultiplayerGridView : BaseGridView
    {
        #region Inspector variables

        [SerializeField] public Multiplayer.TimerScript _Timer;
        [SerializeField] public GameObject _LoadingPanel;
        [SerializeField] public Text _LoadingText;
        [SerializeField] public DisconnectPanelScript _DisconnectPanel;
        public BoardMetadata _Board;
        /// <summary>
        /// Seconds without any click before Update raises the disconnect panel.
        /// </summary>
        [SerializeField] public int _InactivityDelay = 20;
        /// <summary>
        /// Pinged once from Start; either an IP literal or a host name resolved through DNS.
        /// </summary>
        [SerializeField] public string _PingHost = "google.com";

        #endregion

        #region Privte Variables

        /// <summary>
        /// Input gate, cleared while the AI delay runs or the disconnect panel is shown, and set
        /// again afterwards.
        /// </summary>
        bool m_clickable=false;
        /// <summary>
        /// Ping duration measured in Start; WaitingRoutine uses it to scale the AI's reply delay.
        /// </summary>
        System.TimeSpan m_pingTime;
        /// <summary>
        /// Set by Init and consumed by the next Update, which calls NewGame(true) exactly once.
        /// </summary>
        bool m_startGame = false;
        /// <summary>
        /// Started when the player moves and stopped in WaitingRoutine, so its elapsed time counts
        /// against the reply delay.
        /// </summary>
        Stopwatch m_stopwatch;
        /// <summary>
        /// Counts time since the last click; it is created only in Init with parameters, and Update
        /// reads it every frame.
        /// </summary>
        Stopwatch m_inactivityStopwatch;
        private const bool m_multiplayerWait = true;
        /// <summary>
        /// Number of finished games on this screen instance, sent with the multiplayer analytics.
        /// </summary>
        int m_GamesCount;
        /// <summary>
        /// Experience removed on a loss, copied from the server multiplayer config in SetupGame.
        /// </summary>
        int m_penaltyForLose;
        #endregion
        #region Constructor

        public CustomMultiplayerGridView() : base()
        {

        }
        #endregion

        protected void Awake()
        {
            base.Awake();
        }


        public override NordeDor.Unity.Framework.Screen.engine.ScreenItem GetBackScreen()
        {
            return ScreenIds.MultiplayerLobyScreen;
        }

        protected override NordeDor.Unity.Framework.Screen.engine.ScreenItem GetScreenName()
        {
            return ScreenIds.CustomMultiplayerGridScreen;
        }

        protected override void LogStart()
        {

        }

        protected  void Start()
        {
            InternetChecker.Instance.CHANGE_STATUS.AddListener(Disconnect);

            GetInternetSpeed();
        }

        private void GetInternetSpeed()
        {
            System.Net.IPAddress address;
            // A host that parses as an IP address is pinged directly; otherwise the first address
            // from the DNS lookup is used.
            string host = System.Net.IPAddress.TryParse(_PingHost, out address) ? _PingHost : System.Net.Dns.GetHostEntry(_PingHost).AddressList[0].ToString();

            Log.Debug(host);
            Ping pinger = new Ping(host);
            int timeout = 0;

            // Loops until the ping finishes or 5 seconds pass, so m_pingTime ends at roughly 5 s
            // when no reply arrives.
            Stopwatch st = Stopwatch.StartNew();
            System.TimeSpan maxWaitTime = new System.TimeSpan(0, 0, 5);
            while (!pinger.isDone && st.Elapsed < maxWaitTime)
            {
                timeout++;
            }

            m_pingTime = st.Elapsed;

            Log.Debug(m_pingTime + " time elapsed " + st.Elapsed);
        }
        #region Game Callbacks

        public override void Back()
        {
            // Shows a confirmation popup instead of leaving, and logs the board as height:width
            // and win length.
            ScreenHolder.Instance.ShowScreen(ScreenIds.LeaveGamePopup);
            
            AnalyticsHelper.LogEvent("Multiplayer Game Status", string.Format("Game Leave Board {0}:{1} ({2})", m_h, m_w, m_symbolsToWin), string.Empty);
        }

        protected  void Update()
        {
            base.Update();
            if (m_startGame)
            {
                NewGame(true);
                m_startGame = false;
            }

            // Once the inactivity limit is reached, the panel only opens if it is not already
            // showing. Reset stops and zeroes the stopwatch, and InactivityRestart starts it again
            // 5 seconds later. Input is blocked and any inspector hint highlight is cleared.
            if (m_inactivityStopwatch.Elapsed.TotalSeconds >= _InactivityDelay)
            {
                if (!_DisconnectPanel.gameObject.activeSelf)
                {
                    m_inactivityStopwatch.Reset();
                    StartCoroutine(InactivityRestart());
                    _DisconnectPanel.gameObject.Activate();
                    m_clickable = false;
                    if (m_predictWin)
                    {
                        InspectorClear();

                    }
                }

            }
        }

        /// <summary>
        /// Resumes inactivity counting 5 seconds after the panel appears.
        /// </summary>
        IEnumerator InactivityRestart()
        {
            yield return new WaitForSeconds(5);
            m_inactivityStopwatch.Start();
        }

        /// <summary>
        /// Subscribed to internet status changes in Start, and reacts only when the status becomes
        /// false. It shows the loading panel and lets Recconect decide the outcome.
        /// </summary>
        void Disconnect(bool internetStatus)
        {
            if (!internetStatus)
            {
                _LoadingText.text = I2.Loc.ScriptLocalization.Get("Disconnected trying to reconnect") + "...";
                AnalyticsHelper.LogEvent("Multiplayer Game Status", "Game Disconnect", string.Empty);
                _LoadingPanel.gameObject.Activate();
                StartCoroutine(Recconect());

            }
        }

        /// <summary>
        /// Checks after 5 seconds. If the connection is back, the panel is hidden. Otherwise it
        /// shows "Disconnected!" for 1 second and then switches to the multiplayer screen.
        /// </summary>
        IEnumerator Recconect()
        {
            yield return new WaitForSeconds(5);
            if (InternetChecker.Instance.IsInternetAvailable)
            {
                _LoadingPanel.gameObject.Deactivate();
            }
            else
            {
                _LoadingText.text = "Disconnected!";
                yield return new WaitForSeconds(1);
                ScreenHolder.Instance.ShowScreen(ScreenIds.MultiplayerScreen);

            }



        }

        protected override void OnEnable()
        {
            base.OnEnable();
          
            // These three subscriptions are removed in OnDisable, so enabling the screen again
            // does not add duplicate handlers.
            InGameCore.Instace._GridSpaceView.CLICK_ON_GRID.AddListener(OnClick);
            _DisconnectPanel.LEAVE_DISPATCHER.AddListener(Disconect);
            _DisconnectPanel.BACK_DISPATCHER.AddListener(BackFromDisconect);
            _DisconnectPanel.gameObject.Deactivate();
            m_clickable = true;
        }

        
        protected override void OnDisable()
        {
            base.OnDisable();
            InGameCore.Instace._GridSpaceView.CLICK_ON_GRID.RemoveListener(OnClick);
            _DisconnectPanel.BACK_DISPATCHER.RemoveListener(BackFromDisconect);
            _DisconnectPanel.LEAVE_DISPATCHER.RemoveListener(Disconect);
            // Clears inspector highlights so they are not left on the shared grid after this
            // screen goes away.
            if(m_predictWin)
            {
                _sharedGridView._BoostsEffects.AnimateAffectedTiles(BoostType.Inspector,null);
            }

        }

        /// <summary>
        /// Leave button on the disconnect panel; fades back to the lobby screen returned by
        /// GetBackScreen.
        /// </summary>
        private void Disconect()
        {
            FadeScreen(GetBackScreen());
        }

        private void BackFromDisconect()
        {
            if(m_predictWin)
            {
                // Recomputes inspector hints, because InspectorClear removed them when the panel
                // opened.
                InspectorCheck();
            }
            
            // Input comes back after 0.3 s instead of at once, so the click that closed the panel
            // does not also place a symbol.
            TimeoutSingleton.Add(0.3f, () => { m_clickable = true; });
        }

        public override void OnClick(int x, int y)
        {
            // Every click restarts the inactivity timer, even one on an occupied tile or while
            // input is blocked.
            m_inactivityStopwatch.Reset();
            m_inactivityStopwatch.Start();

            if (!InGameCore.Instace.IsClicable(x, y))
            {
                return;
            }

            if (!m_clickable)
            {
                return;
            }

            InGameCore.Instace.ProcessMove(x, y, m_PlayerSymbol);

            // If the move did not end the game, this clears stale hints and starts timing the AI
            // calculation. It also runs the AI and disables boosts until AI_Completed enables them
            // again.
            if (!InGameCore.Instace._GameCompleted)
            {
                _InspectorHintPosition = null;
                m_stopwatch.Start();
                InGameCore.Instace.RunAiMoveCalc();
                _sharedGridView._BoostPanel.Disable();
            }

            RefreshScoreText();
        }

        protected override void ProcessWin(GameOverPopupParams gameOverParams)
        {
            // Adds the server-configured reward to experience, then the leaderboard and
            // achievement checks run on the updated state before saving.
            GameModel.Instance._GameState.Experience += m_RewardFromLevel;
            gameOverParams._ScoreWin = m_RewardFromLevel;
            gameOverParams._PlayerAdvanced = LeaderboardHelper.ProcessLeadearboard();

            gameOverParams._UseWinGraphic = true;
            gameOverParams._WinGraphic = _sharedGridView._PlayerThumbnails._PlayerIcon.sprite;

            GameModel.Instance._GameState._Statistics._PlayerWinStreak++;
            GameModel.Instance._GameState._Statistics._MultiplayerWins++;

            PopupHelper.ProcessAchievements();

            GameModel.Instance.Save();
            gameOverParams._GameResult = GameResult.Win;

            AnalyticsHelper.LogEvent("Multiplayer Game Status", "Win", string.Format("Dificulty {0} Board {1}x{2}({3})", m_Difficuly, m_h, m_w, m_symbolsToWin));
        }

        protected override void ProcessDraw(GameOverPopupParams gameOverParams)
        {
            // A draw breaks the win streak and awards no score.
            GameModel.Instance._GameState._Statistics._PlayerWinStreak = 0;
            gameOverParams._GameResult = GameResult.Draw;
            gameOverParams._ScoreWin = 0;
            AnalyticsHelper.LogEvent("Multiplayer Game Status", "Draw", string.Format("Dificulty {0} Board {1}x{2}({3})", m_Difficuly, m_h, m_w, m_symbolsToWin));
        }

        protected override void ProcessLose(GameOverPopupParams gameOverParams)
        {
            // The same penalty is subtracted from experience and shown as a negative score, for
            // example 10 becomes -10.
            GameModel.Instance._GameState.Experience -= m_penaltyForLose;
            gameOverParams._ScoreWin = -m_penaltyForLose;

            GameModel.Instance._GameState._Statistics._PlayerWinStreak = 0;

            GameModel.Instance.Save();

            // Leaderboard demotion happens only when the leaderboard is active and the internet is
            // reachable, and the score is synced to experience first.
            if (GameModel.Instance._GameState._LeaderboardActive && InternetChecker.Instance.IsInternetAvailable)
            {
                GameModel.Instance._LeaderboardState._Player._Score = GameModel.Instance._GameState.Experience;
                GameModel.Instance._LeaderboardState.DemotePlayer();
            }

            gameOverParams._UseWinGraphic = true;
            gameOverParams._WinGraphic = _sharedGridView._PlayerThumbnails._OponentIcon.sprite;
            gameOverParams._GameResult = GameResult.Lose;

            AnalyticsHelper.LogEvent("Multiplayer Game Status", "Lose", string.Format("Dificulty {0} Board {1}x{2}({3})", m_Difficuly, m_h, m_w, m_symbolsToWin));
        }

        protected override void ProcessAditionalParams(GameOverPopupParams gameOverParams,int win)
        {
            StatisticsHelper.SaveMultiplayerDifficultyStatistics(m_Difficuly,new Vector2(m_h,m_w),m_symbolsToWin,gameOverParams._GameResult);

            m_GamesCount += 1;

            // Random.value lies in [0, 1], so about 15% of games mark the next stage as locked.
            gameOverParams._NextLocked = UnityEngine.Random.value> 0.85f;


            AnalyticsHelper.LogMultiplayerGameStatistics(m_GamesCount, m_Difficuly, new Vector2(m_h, m_w), gameOverParams._GameResult);

            // The D2 format pads dimensions to two digits: width 7, height 6 and 4 to win give
            // "Grid_Size_07_06_4_" followed by the difficulty.
            AnalyticsHelper.LogEvent("99_Online_Progression", string.Format("Grid_Size_{0:D2}_{1:D2}_{2}_{3}", m_w, m_h, m_symbolsToWin, m_Difficuly),gameOverParams._GameResult.ToString());
        }

        protected override void ShowScreen(GameOverPopupParams gameOverParams)
        {
            // The popup's back target is the lobby. Its retry listener turns off the inspector
            // hint and starts NewGame(false).
            var popup = (CamapingGameOverPopupView)ScreenHolder.Instance.ShowScreen(ScreenIds.CampaingGameOverPopup,GetBackScreen(),gameOverParams);

            popup.Setlisteners(() =>
            {
                m_predictWin = false;
                NewGame(false);
            }
            , NextStageListener());
        }
        #endregion

        #region Initialization
        public override void Init(object[] initParams)
        {

            // The player is always circles and the AI gets the opposite symbol.
            m_PlayerSymbol = Tile.TYPE_CIRCLE;
            m_AISymbol = BoardHelper.ReverseSymbol(m_PlayerSymbol);

            base.Init();
            if (initParams.Length > 0)
            {
                // Expects [0] BoardMetadata, [1] opponent name string and [2] icon index int; the
                // casts throw if the entries have other types.
                _Board = (BoardMetadata)initParams[0];
                SetupGame(_Board);
                _sharedGridView._PlayerThumbnails.SetOponent((string)initParams[1], DynamicSpritesHolder._Instance.GetPlayerIcon((int)initParams[2]));

                m_startGame = true;
                _Timer.StartTimer();
                // The stopwatches exist only after this branch, and Update and OnClick use them.
                m_stopwatch = new Stopwatch();
                m_inactivityStopwatch = new Stopwatch();

            }

            // Boosts are filled only when the shared grid view has a boost panel.
            if (_sharedGridView._BoostPanel != null)
            {
                FillBoosts();
                _sharedGridView._BoostPanel.gameObject.Activate();
            }

        }


        protected override void SetPlayers()
        {
            _sharedGridView._PlayerThumbnails.SetPlayer(GameModel.Instance._GameState._PlayerName, DynamicSpritesHolder._Instance.GetPlayerIcon(0));
        }

        #region Debug


        /// <summary>
        /// Plays 50 randomly sized games half a second apart. Each has a random starter and a click
        /// at (0, 0). A z of 0 draws the win length from every _SymbolsToWin entry, and a z of 100
        /// skips the first entry.
        /// </summary>
        public IEnumerator DebugGame(BoardMetadata data)
        {
            for (int i = 0; i < 50; i++)
            {
                Log.Debug("Game " + i);
                try
                {
                    Vector3 val = GameSettings._MultiplayerGrids[UnityEngine.Random.Range(0, GameSettings._MultiplayerGrids.Length)];
                    if (val.z == 0)
                    {
                        val.z = GameSettings._SymbolsToWin[UnityEngine.Random.Range(0, GameSettings._SymbolsToWin.Length)];
                    }
                    if (val.z == 100)
                    {
                        val.z = GameSettings._SymbolsToWin[UnityEngine.Random.Range(1, GameSettings._SymbolsToWin.Length)];
                    }
                    BoardMetadata _boardData = new BoardMetadata()
                    {
                        _Difficulty = Difficulty.MediumHard,
                        _DimensionX = (int)val.x,
                        _DimensionY = (int)val.y,
                        _SymbolsToWin = ((int)val.z),
                    };
                    SetupGame(_boardData);

                    NewGame(UnityEngine.Random.value >= 0.5f);
                    OnClick(0, 0);
                }
                catch(System.Exception ex)
                {
                    throw new System.Exception("ext",ex);
                }
              

                yield return new WaitForSeconds(0.5f);
            }

            yield return null;
        }
        #endregion

        private void SetupGame(BoardMetadata boardData)
        {
            // Width comes from _DimensionX and height from _DimensionY, and analytics and the
            // delay formula use m_h.
            m_Difficuly = m_BaseDiff = boardData._Difficulty;
            m_w = boardData._DimensionX;
            m_h = boardData._DimensionY;
            m_RewardFromLevel = 0;
            m_symbolsToWin = boardData._SymbolsToWin;
            _sharedGridView.SetSymbolsToWin(boardData._SymbolsToWin, m_PlayerSymbol);

            m_AISymbol = BoardHelper.ReverseSymbol(m_PlayerSymbol);

            // Win reward and loss penalty are read from the current server config for every setup.
            m_RewardFromLevel =
                ServerModel.Instance.CurrentServerConfig.MultiplayerConfig.RewardForGameWon;
            m_penaltyForLose =
                ServerModel.Instance.CurrentServerConfig.MultiplayerConfig.PenaltyForGameLose;
        }

        protected override void InitAI()
        {
            IAIEngine m_aiLogic;

            // The AI is built from the current win length, dimensions, AI symbol and the
            // difficulty stored in _Board.
            m_aiLogic = new CustomAIEngine(new CustomAI(m_symbolsToWin,m_w,m_h,m_AISymbol,_Board._Difficulty));

            // Old listeners are removed so each completion signal starts only one AI_Completed
            // coroutine.
            m_aiLogic.SIGNAL_COMPLETED.RemoveAllListeners();
            m_aiLogic.SIGNAL_COMPLETED.AddListener(() =>
            {
                StartCoroutine(AI_Completed());
            });

            InGameCore.Instace.SetupAi(m_aiLogic);

        }

        private void NewGame(bool isNewGame)
        {
            base.NewGame(isNewGame);
            RefreshScoreText();
            // A new game hides the disconnect panel and starts counting inactivity again.
            _DisconnectPanel.gameObject.Deactivate();
            m_inactivityStopwatch.Start();
        }
        #endregion
        IEnumerator AI_Completed()
        {
            var pos = InGameCore.Instace.GetAiMove();
            bool win = false;
            if (pos != null)
            {

                yield return WaitingRoutine();

                // After more than 6 moves, a 1% chance applies the BlackOut boost on the AI's
                // turn. The AI move is then fetched again and played after a 1 second pause.
                if (UnityEngine.Random.value <= 0.01f && InGameCore.Instace.GetMovesCount() > 6)
                {
                    BlackOutBoostCallback();
                    pos = InGameCore.Instace.GetAiMove();
                    yield return new WaitForSeconds(1);
                }

                int x = pos._X;
                int y = pos._Y;
                InGameCore.Instace.ProcessMove(x, y, m_AISymbol);
                win = InGameCore.Instace._GameCompleted;

                // While the inspector is on, hints are refreshed after each AI move that does not
                // end the game.
                if (!win && m_predictWin)
                {

                    _InspectorHintPosition = InGameCore.Instace.GetWinPredictionMoves();

                }
            }
            else
            {
                throw new System.NullReferenceException("Ai psition null");
            }
            

            // Boosts are enabled again here after OnClick disabled them.
            _sharedGridView._BoostPanel.Enable();
        }

        IEnumerator WaitingRoutine()
        {
            m_clickable = false;
            m_stopwatch.Stop();
            System.TimeSpan calcTime = m_stopwatch.Elapsed;

            // The delay is the board-height factor times the ping factor, minus the seconds the AI
            // spent calculating.
            float wait = LeaderboardConstants.MULTIPLAYER_DELAY_BASED_ON_BOARDD_DIMENSON.GetPerformance(m_h)*LeaderboardConstants.MULTIPLAYER_DELAY_BASED_ON_PING_TIMEOUT.GetPerformance(m_pingTime.Milliseconds);

            wait -= calcTime.Seconds;


            Log.Debug("Wait Time " + wait + " CalcTime " + calcTime.Seconds);

            // For example, a wait of 5 gives 2 silent seconds and then 3 seconds of "Waiting for
            // player"; a wait of 2 or less is just a plain pause.
            if (wait > 2)
            {
                yield return new WaitForSeconds(2);

                _LoadingText.text = I2.Loc.ScriptLocalization.Get("Waiting for player") + "...";

                _LoadingPanel.gameObject.Activate();

                yield return new WaitForSeconds(wait-2);
                _LoadingPanel.gameObject.Deactivate();
            }
            else
            {
                yield return new WaitForSeconds(wait);
            }
            m_clickable = true;
        }

        private void RefreshScoreText()
        {
            // Circle wins come first, and the player is circle, so "3:1" means the player won
            // three.
            _sharedGridView._WinScorePanelScript._WinsScore.text = string.Format("{0}" + ":" + "{1}", InGameCore.Instace._WinStatistics._CircleWin, InGameCore.Instace._WinStatistics._CrossWin);
        }

        #region Booosts

        public void RewindBoostCallback()
        {
            // Inspector highlights are cleared before the rewind so they do not mix with the tiles
            // the rewind affects.
            if(m_predictWin)
            {
                _sharedGridView._BoostsEffects.AnimateAffectedTiles(BoostType.Inspector, null);
            }

            LogBoostUse(BoostType.Rewind,"Online");
            _sharedGridView._BoostsEffects.PlayEffect(BoostType.Rewind);
            _sharedGridView._BoostsEffects.AnimateAffectedTiles(BoostType.Rewind, Rewind());
        }

        public void BlackOutBoostCallback()
        {

            // Also runs when AI_Completed triggers it, so the effect is logged and animated for
            // AI-triggered blackouts too.
            if (m_predictWin)
            {
                _sharedGridView._BoostsEffects.AnimateAffectedTiles(BoostType.Inspector, null);
            }



            LogBoostUse(BoostType.BlackOut, "Online");
            _sharedGridView._BoostsEffects.PlayEffect(BoostType.BlackOut);
            _sharedGridView._BoostsEffects.AnimateAffectedTiles(BoostType.BlackOut, BlackOut());
        }

        public void InspectorClear()
        {
            _sharedGridView._BoostsEffects.AnimateAffectedTiles(BoostType.Inspector, null);
        }

        public void InspectorCheck()
        {
            // Stores the current winning-move prediction from InGameCore as the hint position.
            _InspectorHintPosition = InGameCore.Instace.GetWinPredictionMoves();
        }

        public void InspectorTurnOnCallback()
        {
            LogBoostUse(BoostType.Inspector, "Online");
            InspectorTurnOn();
        }

        /// <summary>
        /// Maps each boost type to its callback; any other type returns null.
        /// </summary>
        protected override UnityEngine.Events.UnityAction GetBoostAction(BoostType boost)
        {
            switch (boost)
            {
                case BoostType.Rewind:
                    return RewindBoostCallback;
                case BoostType.Inspector:
                    return InspectorTurnOnCallback;
                case BoostType.BlackOut:
                    return BlackOutBoostCallback;
                default:
                    break;
            }

            return null;
        }
        #endregion

    }
}
