/*
 * Fills an online lobby with a few simulated opponent rows that appear one at a time after random
 * delays. Each row carries the board passed in through Init, or its own random board when none was
 * passed. Init and RefreshConnection only set the m_refresh flag, and Update turns that flag into
 * a single Refresh coroutine. The m_refreshing guard keeps a second Refresh from starting while
 * rows are still being built. CheckLast clears that guard and hides the loading image once the row
 * count reaches the chosen number. Picking a row fades to the grid screen with that row's board,
 * opponent name and icon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Ads.Models.Enums;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
    public class MultiplayerLobyScreenView : InternetMandatoryScreenView
    {

        public GameObject _OponentRowPrefab;
        public GameObject _OponentsPanel;

        /// <summary>
        /// Rows currently on screen. Awake replaces this with an empty list, and ClearRows destroys
        /// every row and empties it.
        /// </summary>
        public List<GameObject> _OponentRows;

        public Button _RefreshButton;
        public Button _HostButton;

        public Image _LoadingImage;

        /// <summary>
        /// How many rows the current Refresh will create. CheckLast compares the list count against
        /// it to detect the end of a build.
        /// </summary>
        public int _NumberOfOponents;

        /// <summary>
        /// Board handed over by Init. When it is null, CreateOponent gives each row its own random
        /// board.
        /// </summary>
        private BoardMetadata m_boardData;
        /// <summary>
        /// Running total of seconds waited across refreshes; the shown code only adds to it. Once
        /// it exceeds 3, CreateOponent stops delaying new rows.
        /// </summary>
        private int m_waited;

        /// <summary>
        /// Set by Init and RefreshConnection, then consumed by Update, so the Refresh coroutine
        /// starts on the next frame.
        /// </summary>
        public bool m_refresh;
        public bool m_refreshing;
        public bool m_createdGame;

        public override void Init(object[] initParams)
        {
            base.Init();
            if (_OponentRows.Any())
            {
                ClearRows();
            }
            if(InternetChecker.Instance.IsInternetAvailable)
            {
                _LoadingImage.gameObject.Activate();
                m_refresh = true;
            }
            // Any non-empty initParams must have a BoardMetadata first, or the cast throws.
            // m_createdGame only changes the analytics label logged when a row is chosen.
            if(initParams.Length > 0)
            {
                this.m_boardData = (BoardMetadata)initParams[0];
                m_createdGame = true;
            }
            else
            {
                this.m_boardData = null;
                m_createdGame = false;
            }
        }

        public override void Back()
        {
            AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic);
            m_boardData = null;
            StopAllCoroutines();
            m_refreshing = false;
            AnalyticsHelper.LogMultiplayerDifficultyStatistics();
            FadeScreen(ScreenIds.MultiplayerScreen);
        }

        /// <summary>
        /// The grid's x and y give the board size. A z of 0 means any symbols-to-win entry may be
        /// drawn, 100 means any entry except the first, and any other z is kept. The integer
        /// Random.Range excludes its upper bound, so difficulty runs from Easy up to the value just
        /// below HardCore.
        /// </summary>
        private BoardMetadata CreateRandomBoard()
        {
            Vector3 dim = GameSettings._MultiplayerGrids[UnityEngine.Random.Range(0, GameSettings._MultiplayerGrids.Length)];
            if (dim.z == 0)
            {
                dim.z = GameSettings._SymbolsToWin[UnityEngine.Random.Range(0, GameSettings._SymbolsToWin.Length)];
            }
            else if(dim.z == 100)
            {
                dim.z = GameSettings._SymbolsToWin[UnityEngine.Random.Range(1, GameSettings._SymbolsToWin.Length)];
            }
            BoardMetadata boardData = new BoardMetadata();
            boardData._Difficulty = (Difficulty)UnityEngine.Random.Range((int)Difficulty.Easy, (int)Difficulty.HardCore);
            boardData._DimensionX = (int)dim.x;
            boardData._DimensionY = (int)dim.y;
            boardData._SymbolsToWin = (int)dim.z;

            return boardData;
        }

        protected override void Awake()
        {
            base.Awake();
            _OponentRows = new List<GameObject>();
        }
        
        protected void Start()
        {
            base.Start();
            _RefreshButton.onClick.AddListener(() =>
            {
                AnalyticsHelper.LogEvent("Button - Click", "Multiplayer Game", "Refresh Button");
                AnalyticsHelper.LogEvent("Multiplayer", "Online", "Refresh Oponents");
               
                // Stopping coroutines and clearing the guard lets the new Refresh run even if a
                // build is half done. The new run clears the partial rows itself.
                StopAllCoroutines();
                m_refreshing = false;
                StartCoroutine(Refresh());
            });
            
            _HostButton.onClick.AddListener(() =>
            {
                AnalyticsHelper.LogEvent("Button - Click", "Multiplayer Game", "Host Button");
                AnalyticsHelper.LogEvent("Multiplayer", "Online", "Host Game");

                StopAllCoroutines();
                m_refreshing = false;
                ScreenHolder.Instance.FadeScreen(ScreenIds.CustomMultiplayerScreen);
            });
        }
        
        private IEnumerator Refresh()
        {
            if (m_refreshing)
            {
                yield break;
            }

            ClearRows();
            m_refreshing = true;
            _LoadingImage.gameObject.Activate();
            // The integer Random.Range excludes 5, so this gives 3 or 4 opponents.
            _NumberOfOponents = UnityEngine.Random.Range(3, 5);
            int wait = 1;
            Log.Debug("Wait = " + wait);
            yield return new WaitForSeconds(wait);
            m_waited += 1;

            for (int i = 0; i < _NumberOfOponents; i++)
            {
                yield return CreateOponent(i);
            }
        }

        private void ClearRows()
        {
            _OponentRows.ForEach(UnityEngine.Object.Destroy);
            _OponentRows.Clear();
        }

        private IEnumerator CreateOponent(int oponentNumber)
        {
            // Opponents 0 and 1 draw from 0 to 2 seconds, and later ones from 0 to oponentNumber
            // seconds. The next line subtracts oponentNumber/2 and clamps at 0. Example: opponent
            // 3 draws 0 to 3, subtracts 1, and waits 0 to 2 seconds.
            int wait = UnityEngine.Random.Range(0, oponentNumber < 2 ? 3 : oponentNumber + 1);
            Log.Debug("Oponent " + oponentNumber + " basic wait " + wait);
            wait = wait - oponentNumber / 2 > 0 ? wait - oponentNumber / 2 : 0;
            Log.Debug("Oponent " + oponentNumber + " wait " + wait);
            // After more than 3 total seconds the delay is skipped, but the drawn wait is still
            // added to the total.
            yield return new WaitForSeconds(m_waited > 3 ? 0 : wait);
            m_waited += wait;
            GameObject oponentRow = Instantiate(_OponentRowPrefab);
            oponentRow.transform.SetParent(_OponentsPanel.transform, false);
            OponentRowScript script = oponentRow.GetComponent<OponentRowScript>();
            script.RandomPlayer();
            script._BoardData = m_boardData ?? CreateRandomBoard();
            // The lambda captures this row's script, so each row opens the grid with its own
            // board, name and icon.
            script.AddListener(() =>
            {
                FadeScreen(ScreenIds.CustomMultiplayerGridScreen, script._BoardData, script.GetUsername(), script.GetIcon());
                AnalyticsHelper.LogEvent("Multiplayer", "Chose Game " + (!m_createdGame ? "Random Generated" : "Created"), string.Format("Board size {0}x{1} ({2}) ", script._BoardData._DimensionX, script._BoardData._DimensionY, script._BoardData._SymbolsToWin));
            });
            _OponentRows.Add(oponentRow);
            // Runs after the row is added so the final row ends the refresh.
            CheckLast();
        }

        private void CheckLast()
        {
            if (_NumberOfOponents == _OponentRows.Count)
            {
                m_refreshing = false;
                _LoadingImage.gameObject.Deactivate();
            }
        }

        void OnEnable()
        {
            // With no player name stored, the name popup opens 0.2 seconds after the screen is
            // enabled.
            if (string.IsNullOrEmpty(GameModel.Instance._GameState._PlayerName))
            {
                StartCoroutine(EnterName());
            }
        }

        private IEnumerator EnterName()
        {
            yield return new WaitForSeconds(.2f);
            ScreenHolder.Instance.ShowScreen(ScreenIds.EnterNamePopup);
        }

        protected void Update()
        {
            if (m_refresh)
            {
                StartCoroutine(Refresh());
                m_refresh = false;
            }
        }

        public override void RefreshConnection()
        {
            m_refresh = true;
        }
    }
}
