/*
 * Setup screen for a custom game against the computer, with dropdowns for grid size, symbols to
 * win, difficulty and an optional game mode. Init restores the last grid, symbols and difficulty
 * choices from GameModel, rebuilds the symbols list for the grid, and computes the reward. Each
 * change to those three dropdowns stores and saves its index, then recomputes the reward. Play
 * fades to the custom grid screen, passing the game mod as the eighth argument after the screen id
 * and the back screen after it.
 */
using Assets.Main.TicTacToeGlow.src.app.helpers;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.mechanics;
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
    public class CustomSingleplayerScreenView : FadeableGenericBackScreenView
    {
        public Button PlayButton;

        public DropDownList _GridDropDown;
        public DropDownList _SymbolsToWin;
        public DropDownList _ComputerDificulty;
        public DropDownList _GameMode;

        public Text _RewardText;
        public Text _ScoreText;

        /// <summary>
        /// Reward per win computed by RefreshScore and passed along when Play is pressed.
        /// </summary>
        private int m_rewardForWin;

        protected override void Awake()
        {
            base.Awake();
        }

        protected void Start()
        {
            // The game mode is reset to index 0 (no mod) on Start instead of being restored from
            // saved state.
            _GameMode.SelectIndex(0);
            _GameMode.gameObject.Activate();
            PlayButton.onClick.AddListener(() =>
            {
                // The grid is square: only the x of the selected dimension is used, for both
                // sides.
                var selectedGridDimension = (int)GameSettings._GridDimesions[_GridDropDown._IndexSelected].x;
                var selectedWinSymbols = GameSettings._SymbolsToWin[_SymbolsToWin._IndexSelected];
                // Index 0 means no mod; index n maps to static mod n-1.
                var gameMod = _GameMode._IndexSelected <= 0 ? null : InGameCore.Instace._GameMods._StaticGameMods[_GameMode._IndexSelected - 1];
                FadeScreen(ScreenIds.CustomSingleplayerGridScreen, new Vector2(selectedGridDimension, selectedGridDimension), selectedWinSymbols, GetDifficulty(_ComputerDificulty._IndexSelected), m_rewardForWin, null, 0.5f, false, gameMod, m_backScreen);
            });

            _GridDropDown.CHANGE_INDEX.AddListener(ChangeGrid);
            _SymbolsToWin.CHANGE_INDEX.AddListener(ChangeSymbol);
            _ComputerDificulty.CHANGE_INDEX.AddListener(ChangeDificulty);
        }

        /// <summary>
        /// Maps dropdown index to difficulty; 0 and any unlisted index give Easy.
        /// </summary>
        private Difficulty GetDifficulty(int index)
        {
            switch (index)
            {
                case 1: return Difficulty.Medium;
                case 2: return Difficulty.Hard;
                case 3: return Difficulty.Nightmare;
                default: return Difficulty.Easy;
            }
        }

        public override void Back()
        {
            AdsHelper.Instance.Interstitial.Show(Assets.Ads.Models.Enums.InterestPosition.Basic);
            // The back target depends on the saved campaign type: Old goes to CampaignScreen, any
            // other type goes to the campaign screen lookup.
            NavigateBack(GameModel.Instance._GameState._TicTacToeGameState._CampaingType != CampaignType.Old ? ScreenIds.GetCampaingScreen() : ScreenIds.CampaignScreen);
        }

        private void ChangeDificulty(int index)
        {
            GameModel.Instance._GameState._LastCustomSingleplayerDificultyIndex = index;
            GameModel.Instance.Save();
            RefreshScore();
        }

        private void ChangeGrid(int index)
        {
            GameModel.Instance._GameState._LastCustomSingleplayerGridIndex = index;
            // Rebuilding the symbols list can change its selection, so the stored symbols index is
            // re-read from the dropdown before saving.
            DropdownHelper.SetupNumberOfWinSymbolsDropdown(index, _SymbolsToWin);
            GameModel.Instance._GameState._LastCustomSingleplayerSymbolsToWinIndex = _SymbolsToWin._IndexSelected;
            GameModel.Instance.Save();
            RefreshScore();
        }

        private void ChangeSymbol(int index)
        {
            GameModel.Instance._GameState._LastCustomSingleplayerSymbolsToWinIndex = index;
            GameModel.Instance.Save();
            RefreshScore();
        }

        private void RefreshScore()
        {
            // Reward is the grid reward plus the symbols reward, multiplied by the difficulty
            // factor, all indexed by saved state. Example: 10 plus 5, times 2, gives 30, shown as
            // "30" followed by a smaller "/per win" in its localized form.
            m_rewardForWin = (GameSettings._WinRewardForGridDimensions[GameModel.Instance._GameState._LastCustomSingleplayerGridIndex] +
                GameSettings._WinRewardForSymbolsToWin[GameModel.Instance._GameState._LastCustomSingleplayerSymbolsToWinIndex]) *
                GameSettings._WinRewardForDificulty[GameModel.Instance._GameState._LastCustomSingleplayerDificultyIndex];
            _RewardText.text = $"{m_rewardForWin}<size=26>/" + I2.Loc.ScriptLocalization.Get("per win") + "</size>";
        }

        public override void Init(object[] initParams)
        {
            base.Init(initParams);
            // With no init parameters, Back leads to the single-player screen.
            if (initParams.Length == 0)
            {
                SetBackScreen(ScreenIds.SinglePlayerScreen);
            }
            _GridDropDown.SelectIndex(GameModel.Instance._GameState._LastCustomSingleplayerGridIndex);
            _SymbolsToWin.SelectIndex(GameModel.Instance._GameState._LastCustomSingleplayerSymbolsToWinIndex);
            _ComputerDificulty.SelectIndex(GameModel.Instance._GameState._LastCustomSingleplayerDificultyIndex);
            // The symbols list is rebuilt after the saved index is selected, and the stored index
            // then takes the dropdown's value; this change is not saved to disk here.
            DropdownHelper.SetupNumberOfWinSymbolsDropdown(GameModel.Instance._GameState._LastCustomSingleplayerGridIndex, _SymbolsToWin);
            GameModel.Instance._GameState._LastCustomSingleplayerSymbolsToWinIndex = _SymbolsToWin._IndexSelected;
            RefreshScore();
        }
    }
}
