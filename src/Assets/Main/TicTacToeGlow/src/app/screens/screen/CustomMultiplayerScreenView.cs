/*
 * Lobby screen where the player picks a grid size and a win length, then starts a match. Play runs
 * CreateGame, which shows a loading panel through two random pauses and builds BoardMetadata from
 * a random difficulty and the dropdown choices. It then fades to the grid screen. Changing the
 * grid dropdown rebuilds the win-length dropdown options.
 */
using Assets.Main.TicTacToeGlow.src.app.helpers;
using DG.Tweening;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.Main.TicTacToeGlow.src.app.ui.Grid;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.src.app.components;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
    public class CustomMultiplayerScreenView : InternetMandatoryScreenView
    {
        #region Inspector Variables

        public Button PlayButton;

        [SerializeField] public GameObject _LoadingPanel;
        [SerializeField] public Text _LoadingText;
        [SerializeField] public DropDownList _GridDropDown;
        [SerializeField] public DropDownList _SymbolsToWin;

        #endregion

        #region Inherited Methods
        protected void Start()
        {
            base.Start();

           

            // Each click starts its own CreateGame coroutine.
            PlayButton.onClick.AddListener(() => { StartCoroutine(CreateGame()); });
            _GridDropDown.CHANGE_INDEX.AddListener(SetupNumberOfWinSymbols);
        }


        private void OnEnable()
        {
            // Hides a loading panel left from an earlier CreateGame whenever the screen is shown
            // again.
            _LoadingPanel.Deactivate();
        }
       
        IEnumerator CreateGame()
        {
            _LoadingPanel.gameObject.Activate();
            _LoadingText.text = I2.Loc.ScriptLocalization.Get("Creating game")+ " ...";
            // The float Random.Range gives pauses between 0.5 and 1.8 seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.8f));
            _LoadingText.text = I2.Loc.ScriptLocalization.Get("Waiting for player");
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.8f));
            var _boardData = new BoardMetadata()
            {
                _Difficulty = (Assets.Main.TicTacToeGlow.src.game.ai.Difficulty)UnityEngine.Random.Range(0, 8),
                _DimensionX = (int)GameSettings._GridDimesions[_GridDropDown._IndexSelected].x,
                _DimensionY = (int)GameSettings._GridDimesions[_GridDropDown._IndexSelected].y,
                _SymbolsToWin = GameSettings._SymbolsToWin[_SymbolsToWin._IndexSelected],
            };
            AnalyticsHelper.LogEvent("Multiplayer", "Create Game Click", string.Format("Board size {0}x{1} ({2}) ", _boardData._DimensionX, _boardData._DimensionY, _boardData._SymbolsToWin));

            // The grid screen's Init reads these as board metadata, opponent name and icon index
            // 1.
            FadeScreen(ScreenIds.CustomMultiplayerGridScreen, _boardData,Assets.Main.TicTacToeGlow.src.game.leaderboard.LeaderboardHelper.GetUsername(),1);
        }

        void SetupNumberOfWinSymbols(int gridIndex)
        {
            DropdownHelper.SetupNumberOfWinSymbolsDropdown(gridIndex, _SymbolsToWin);
        }
     
        public override void Init(object[] initParams)
        {
            base.Init();

            // Syncs the win-length dropdown to the grid that is already selected.
            SetupNumberOfWinSymbols(_GridDropDown._IndexSelected);
            
        }
     
        public override void RefreshConnection()
        {
            Log.Debug("Connection Restored");
        }
        #endregion

        #region Button Callback

        public override void Back()
        {
            // Shows an interstitial ad before returning to the multiplayer screen.
            AdsHelper.Instance.Interstitial.Show(Assets.Ads.Models.Enums.InterestPosition.Basic);
            FadeScreen(ScreenIds.MultiplayerScreen);
        }

      
        #endregion
    }
}
