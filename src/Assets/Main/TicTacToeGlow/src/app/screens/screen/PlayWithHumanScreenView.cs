/*
 * Lets two human players pick a grid size and a symbols-to-win count from two dropdowns, then
 * opens the human grid screen with both selected indices. Both choices are written into the saved
 * game state as soon as they change, and Init restores them when the screen opens. Changing the
 * grid rebuilds the symbols dropdown for that grid. Back shows an interstitial ad before fading to
 * the multiplayer screen.
 */
using Assets.Ads.Models.Enums;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.helpers;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
  public class PlayWithHumanScreenView : FadeableScreenView
  {
    public Button PlayButton;
    public DropDownList _GridDropDown;
    public DropDownList _SymbolsToWin;

    protected void Start()
    {
        PlayButton.onClick.AddListener(() =>
        {
            // Passes the dropdown indices, not the grid size or symbol count, so the receiving
            // screen must map them back through the same option lists.
            FadeScreen(ScreenIds.HumanGridScreen, _GridDropDown._IndexSelected, _SymbolsToWin._IndexSelected);
        });
      _GridDropDown.CHANGE_INDEX.AddListener(new Action<int>(this.ChangeGrid));
      _SymbolsToWin.CHANGE_INDEX.AddListener(new Action<int>(this.ChangeSymbol));
    }

    public override void Back()
    {
      Assets.Main.src.app.components.AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic);
      this.FadeScreen(ScreenIds.MultiplayerScreen);
    }

    private void ChangeGrid(int index)
    {
      GameModel.Instance._GameState._LastMultiplayerGridIndex = index;
      // Rebuilds the symbols options for the new grid index before saving.
      DropdownHelper.SetupNumberOfWinSymbolsDropdown(index, this._SymbolsToWin);
      GameModel.Instance.Save();
    }

    private void ChangeSymbol(int index)
    {
      GameModel.Instance._GameState._LastMultiplayerSymbolsToWinIndex = index;
      GameModel.Instance.Save();
    }

    public override void Init(object[] initParams)
    {
      this._GridDropDown.SelectIndex(GameModel.Instance._GameState._LastMultiplayerGridIndex);
      this._SymbolsToWin.SelectIndex(GameModel.Instance._GameState._LastMultiplayerSymbolsToWinIndex);
      // Runs after both indices are selected, so the symbols list is rebuilt for the stored grid
      // rather than left as it was built in the scene.
      DropdownHelper.SetupNumberOfWinSymbolsDropdown(GameModel.Instance._GameState._LastMultiplayerGridIndex, this._SymbolsToWin);
      base.Init();
    }
  }
}
