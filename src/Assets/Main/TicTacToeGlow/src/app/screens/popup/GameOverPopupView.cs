/*
 * Runs the end-of-game popup: it shows the score, the winner or a draw, stars or a winner panel,
 * level progress, leaderboard movement and boost offers, and it routes button clicks out through
 * signals. Awake wires the buttons once. Callers then register handlers with Setlisteners and
 * AddBackToMenuCallback. Init fills the popup from the source screen, a GameOverPopupParams and an
 * optional LevelStatsVO. Every click closes the popup before it dispatches its signal, and
 * m_sourcePage, set in Init, both labels analytics events and chooses the screen to go back to.
 */
using Assets.Ads.Models.Enums;
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.Undo;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using I2.Loc;
using strange.extensions.signal.impl;
using System;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Assets.Main.Common.src.MonoBehaviours;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
  public class GameOverPopupView : BasePopupScreen
  {
    public Signal SIGNAL_PLAY_AGAIN = new Signal();
    public Signal SIGNAL_NEXT_STAGE = new Signal();
    public Signal SIGNAL_UNDO = new Signal();
    public Signal SIGNAL_CLEANUP = new Signal();
    public Signal BACK_CALLBACK = new Signal();
    public Signal REMATCH_CALLBACK = new Signal();
    public Button _CloseButton;
    public Button _PlayAgainButton;
    public Button _BackToMenuButton;
    public Button _NextStageButton;
    public UndoButtonScript _UndoButton;
    public StarsPanel _StarsPanel;
    public GameObject _WinnerPanel;
    public Text _Score;
    public GameOverButtonScript _ScoreInfoButton;
    public Text _ScoreInfo;
    public Text _WinsInfo;
    public Text _Tittle;
    public Text _PlayAgainButtonText;
    public BoostPanelScript _BoostPanel;
  
    public SpriteSheet _SpriteSheetCircle;
    public SpriteSheet _SpriteSheetCross;
    public GameObject _Draw;
    public GameObject _OnBoardingPanel;
    public Button _OnBoardingButton;
    /// <summary>
    /// Screen that opened the popup, set by Init. GetSource and the navigation calls read it, so
    /// button clicks assume Init has already run.
    /// </summary>
    private ScreenItem m_sourcePage;
    /// <summary>
    /// Kept for the life of this instance, so the "Get Boosts" tooltip appears at most once no
    /// matter how often Init runs.
    /// </summary>
    private bool m_boostTipShown;

    protected override void Awake()
    {
      base.Awake();
      this._CloseButton.onClick.AddListener(new UnityAction(this.CloseButtonClick));
      this._BackToMenuButton.onClick.AddListener(new UnityAction(this.Back));
      // The popup closes first, then SIGNAL_PLAY_AGAIN fires and then REMATCH_CALLBACK.
      // ClearListeners leaves REMATCH_CALLBACK alone, so listeners added to it elsewhere outlive
      // Setlisteners.
      this._PlayAgainButton.onClick.AddListener((UnityAction) (() =>
      {
        AnalyticsHelper.LogEvent("Button - Click", this.GetSource(this.m_sourcePage) + " - Play Again", string.Empty);
        ScreenHolder.Instance.CloseLastPopup();
        this.SIGNAL_PLAY_AGAIN.Dispatch();
        this.REMATCH_CALLBACK.Dispatch();
      }));
      this._NextStageButton.onClick.AddListener((UnityAction) (() =>
      {
        AnalyticsHelper.LogEvent("Button - Click", this.GetSource(this.m_sourcePage) + " - Next Stage", string.Empty);
        ScreenHolder.Instance.CloseLastPopup();
        this.SIGNAL_NEXT_STAGE.Dispatch();
      }));
      this._ScoreInfoButton.AddListener((UnityAction) (() =>
      {
        AnalyticsHelper.LogEvent("Button - Click", this.GetSource(this.m_sourcePage) + " - Leaderboard", string.Empty);
        ScreenHolder.Instance.CloseLastPopup();
        this.BACK_CALLBACK.Dispatch();
        // BACK_CALLBACK is dispatched before navigating. The leaderboard opens only when
        // LeaderboardHelper reports a score; otherwise the player is sent to PlaySomeGamesScreen.
        ScreenHolder.Instance.ShowScreen(!LeaderboardHelper.HasLeaderboradScore() ? ScreenIds.PlaySomeGamesScreen : ScreenIds.LeaderboardScreen, this.m_sourcePage, true);
      }));
      this._OnBoardingButton.onClick.AddListener((UnityAction) (() =>
      {
        AnalyticsHelper.LogEvent("Button - Click", this.GetSource(this.m_sourcePage) + " - Leaderboard Onboarding", string.Empty);
        ScreenHolder.Instance.CloseLastPopup();
        this.BACK_CALLBACK.Dispatch();

        ScreenHolder.Instance.ShowScreen(ScreenIds.LeaderboardScreen, this.m_sourcePage, true);
        // Clearing the trigger and saving means later popups no longer activate _OnBoardingPanel
        // in ProcessScoreAndLeaderboard.
        GameModel.Instance._GameState._TriggerLeaderboardOnBoarding = false;
        GameModel.Instance.Save();
      }));
      this._UndoButton.AddListener((UnityAction) (() =>
      {
        AnalyticsHelper.LogEvent("Button - Click", this.GetSource(this.m_sourcePage) + " - Undo", string.Empty);
        AnalyticsHelper.LogEvent("Undo - Click", "GameOverScreen", string.Empty);
        // Closing the popup and dispatching SIGNAL_UNDO happen only when the undo button invokes
        // the callback passed to Click.
        this._UndoButton.Click((System.Action) (() =>
        {
          ScreenHolder.Instance.CloseLastPopup();
          this.SIGNAL_UNDO.Dispatch();
        }));
      }));
    }

    /// <summary>
    /// Unlike CloseButtonClick, this notifies BACK_CALLBACK listeners, shows an interstitial and
    /// returns to the source screen.
    /// </summary>
    public override void Back()
    {
      ScreenHolder.Instance.CloseLastPopup();
      this.BACK_CALLBACK.Dispatch();
      AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic);
      AnalyticsHelper.LogEvent("Button - Click", this.GetSource(this.m_sourcePage) + " - Back To menu", string.Empty);
      ScreenHolder.Instance.ShowScreen(this.m_sourcePage);
    }

    private void CloseButtonClick()
    {
      ScreenHolder.Instance.CloseLastPopup();
      AnalyticsHelper.LogEvent("Button - Click", this.GetSource(this.m_sourcePage) + " - Close", string.Empty);
    }

    private string GetSource(ScreenItem screen)
    {
      // CustomSinglePlayerScreen maps to "GameOverCustomSingleplayer" and PlayWithHumanScreen to
      // "GameOverHumanMultiplayer". Any other screen falls back to "GameOverHuman".
      return screen._ScreenId != ScreenIds.CustomSinglePlayerScreen._ScreenId ? (screen._ScreenId != ScreenIds.PlayWithHumanScreen._ScreenId ? "GameOverHuman" : "GameOverHumanMultiplayer") : "GameOverCustomSingleplayer";
    }

    private void ClearListeners()
    {
      this.SIGNAL_PLAY_AGAIN.RemoveAllListeners();
      this.SIGNAL_NEXT_STAGE.RemoveAllListeners();
      this.SIGNAL_UNDO.RemoveAllListeners();
      this.SIGNAL_CLEANUP.RemoveAllListeners();
      // BACK_CALLBACK is cleared here, so AddBackToMenuCallback must be called after Setlisteners
      // or its callback is lost.
      this.BACK_CALLBACK.RemoveAllListeners();
    }

    /// <summary>
    /// Replaces every handler from a previous game, so each popup use starts clean. A null action
    /// leaves its signal with no listener, and clicking that button then only closes the popup.
    /// </summary>
    public void Setlisteners(System.Action playAgainButton, System.Action nextStageButton, System.Action undoButton, System.Action cleanudpAction = null)
    {
      this.ClearListeners();
      if (playAgainButton != null)
        this.SIGNAL_PLAY_AGAIN.AddListener(playAgainButton);
      if (nextStageButton != null)
        this.SIGNAL_NEXT_STAGE.AddListener(nextStageButton);
      if (undoButton != null)
        this.SIGNAL_UNDO.AddListener(undoButton);
      if (cleanudpAction != null)
        this.SIGNAL_CLEANUP.AddListener(cleanudpAction);
    }

    public void AddBackToMenuCallback(System.Action backAction)
    {
      this.BACK_CALLBACK.AddListener(backAction);
    }

    public override void Init(object[] initParams)
    {
      // Shows the running totals as "circle:cross", for example "3:1".
      this._Score.text = InGameCore.Instace._WinStatistics._CircleWin.ToString() + ":" + InGameCore.Instace._WinStatistics._CrossWin;
      this._SpriteSheetCircle.gameObject.SetActive(false);
      this._SpriteSheetCross.gameObject.SetActive(false);
      this._Draw.SetActive(false);
      // All three result visuals are hidden first, and then only the one that matches the last
      // winner is shown, with its sprite sheet restarted at frame 0.
      if (InGameCore.Instace._WinStatistics._LastWinner == Tile.TYPE_CROSS)
      {
        this._SpriteSheetCross.gameObject.SetActive(true);
        this._SpriteSheetCross.GotoAndPlay(0);
      }
      if (InGameCore.Instace._WinStatistics._LastWinner == Tile.TYPE_CIRCLE)
      {
        this._SpriteSheetCircle.gameObject.SetActive(true);
        this._SpriteSheetCircle.GotoAndPlay(0);
      }
      if (InGameCore.Instace._WinStatistics._LastWinner == Tile.TYPE_NONE)
        this._Draw.SetActive(true);
      // initParams must hold, in order, the source ScreenItem, a GameOverPopupParams and a
      // LevelStatsVO that may be null.
      this.m_sourcePage = (ScreenItem) initParams[0];
      GameOverPopupParams gameOverPopupParams = (GameOverPopupParams) initParams[1];
      LevelStatsVO levelStats = (LevelStatsVO) initParams[2];
      int score = gameOverPopupParams._Score;
      int scoreWin = gameOverPopupParams._ScoreWin;
      bool canGoToNextLevel = gameOverPopupParams._CanGoToNextLevel;
      bool nextLocked = gameOverPopupParams._NextLocked;
      bool canShowRateUs = gameOverPopupParams._CanShowRateUs;
      bool playerAdvanced = gameOverPopupParams._PlayerAdvanced;
      bool owerideWin = gameOverPopupParams._OwerideWin;
      // The title is "Try Again" only when scoreWin is 0 or less and no override win is set. For
      // example, scoreWin 0 with owerideWin true still shows "Congratulation".
      this._Tittle.text = ScriptLocalization.Get(scoreWin <= 0 && !owerideWin ? "Try Again" : "Congratulation");
      if (!canShowRateUs)
        TimeoutSingleton.Add(1f, (Action) (() => AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic)));
      this.ProcessStageButtons(canGoToNextLevel, nextLocked);
      this.ProcessStars(gameOverPopupParams);
      // Boosts are offered only for a result other than a win.
      this.InitBoosts(gameOverPopupParams._GameResult != GameResult.Win, scoreWin, owerideWin);
      if (levelStats != null)
        this.ProcessOldLevelStats(levelStats, canGoToNextLevel);
      else
        this._WinsInfo.text = string.Empty;
      this.ProcessScoreAndLeaderboard(score, scoreWin, playerAdvanced);
    }

    private void ProcessScoreAndLeaderboard(int score, int newScore, bool playerAdvanced)
    {
      this._ScoreInfoButton.Clear();
      // The button is cleared before the new score values are set.
      this._ScoreInfoButton.SetScore(score, newScore);
      // Rank movement and the onboarding panel are updated only while the leaderboard is active.
      // Otherwise _OnBoardingPanel keeps whatever state it already had.
      if (GameModel.Instance._GameState._LeaderboardActive)
      {
        this._ScoreInfoButton.SetPlayerRankMove(playerAdvanced, GameModel.Instance._LeaderboardState._Player._Rank, GameModel.Instance._LeaderboardState._League);
        if (GameModel.Instance._GameState._TriggerLeaderboardOnBoarding)
          this._OnBoardingPanel.gameObject.Activate();
        else
          this._OnBoardingPanel.gameObject.Deactivate();
      }
    }

    private void ProcessStars(GameOverPopupParams parameters)
    {
      // Zero or more stars shows the stars panel. A negative value shows the winner panel instead.
      if (parameters._Stars >= 0)
      {
        this._StarsPanel.gameObject.Activate();
        this._StarsPanel.SetStars(parameters._Stars);
        this._WinnerPanel.Deactivate();
      }
      else
      {
        this._StarsPanel.gameObject.Deactivate();
        this._WinnerPanel.Activate();
      }
    }

    private void ProcessStageButtons(bool canGoNextLevel, bool nextLocked)
    {
      // Next Stage replaces Play Again only when both flags are true. The label depends on
      // nextLocked alone, so canGoNextLevel false with nextLocked true shows the Play Again button
      // labelled "Next Game".
      if (canGoNextLevel && nextLocked)
      {
        this._NextStageButton.gameObject.SetActive(true);
        this._PlayAgainButton.gameObject.SetActive(false);
      }
      else
      {
        this._NextStageButton.gameObject.SetActive(false);
        this._PlayAgainButton.gameObject.SetActive(true);
      }
      this._PlayAgainButtonText.text = ScriptLocalization.Get(!nextLocked ? "Play Again" : "Next Game");
    }

    private void ProcessOldLevelStats(LevelStatsVO levelStats, bool canGoNextLevel)
    {
      if (canGoNextLevel)
      {
        // On draw-win levels draws count toward progress. The "/required" suffix is added only
        // when wins alone equal the requirement; for example, 2 wins, 1 draw and 3 required shows
        // "Draw or Wins: 3".
        if (GameSettings.GetLevelDefinition(levelStats._LevelId)._DrawWinGame)
        {
          if (levelStats._Wins == GameSettings.GetLevelDefinition(levelStats._LevelId)._WinsRequired)
            this._WinsInfo.text = string.Format("{0}: {1}/{2}", ScriptLocalization.Get("Draw or Wins"), (levelStats._Wins + levelStats._Draw), GameSettings.GetLevelDefinition(levelStats._LevelId)._WinsRequired);
          else
            this._WinsInfo.text = string.Format("{0}: {1}", ScriptLocalization.Get("Draw or Wins"), (levelStats._Wins + levelStats._Draw));
        }
        else if (levelStats._Wins == GameSettings.GetLevelDefinition(levelStats._LevelId)._WinsRequired)
          this._WinsInfo.text = string.Format("{0}: {1}/{2}", ScriptLocalization.Get("Wins"), levelStats._Wins, GameSettings.GetLevelDefinition(levelStats._LevelId)._WinsRequired);
        else
          this._WinsInfo.text = string.Format("{0}: {1}", ScriptLocalization.Get("Wins"), levelStats._Wins);
        this._WinsInfo.gameObject.GetComponent<ScaleComponent>().animateScale = false;
      }
      else
      {
        // When the player can't advance, the text pulses and shows a red "need" prefix with
        // progress over the requirement, for example "need: Wins 1/3".
        this._WinsInfo.gameObject.GetComponent<ScaleComponent>().animateScale = true;
        if (GameSettings.GetLevelDefinition(levelStats._LevelId)._DrawWinGame)
          this._WinsInfo.text = string.Format("<size=25 ><color=red>{0}: </color></size> {1} {2}/{3}", ScriptLocalization.Get("need"), ScriptLocalization.Get("Draw or Wins"), (levelStats._Wins + levelStats._Draw), GameSettings.GetLevelDefinition(levelStats._LevelId)._WinsRequired);
        else
          this._WinsInfo.text = string.Format("<size=25 ><color=red>{0}: </color></size> {1} {2}/{3}", ScriptLocalization.Get("need"), ScriptLocalization.Get("Wins"), levelStats._Wins, GameSettings.GetLevelDefinition(levelStats._LevelId)._WinsRequired);
      }
    }

    private void InitBoosts(bool showBoosts, int newScore, bool owerideWinScore)
    {
      // Boosts appear only for a lost or drawn game with no new score and no override. In every
      // other case the panel is hidden.
      if (showBoosts && newScore == 0 && !owerideWinScore)
      {
        // -1 means no usable boost was added; the first usable boost raises it to 0, and each
        // added button's remaining uses are summed on top.
        int remainingUses = -1;
        foreach (BoostType current in GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked)
        {
          // Unlocked boosts without an action from GetBoostAction are skipped.
          if (this.GetBoostAction(current) != null)
          {
            remainingUses = remainingUses >= 0 ? remainingUses : 0;
            GameObject boostButton = this._BoostPanel.AddBoost(current, this.GetBoostAction(current));
            this._BoostPanel.gameObject.Activate();
            remainingUses += boostButton.GetComponent<BoostButtonScript>()._RemainingUses;
          }
        }
        // The tooltip shows only when usable boosts were added and all of them have zero uses
        // left. When none were added, the total stays at -1 and no tip appears.
        if (remainingUses == 0 && !this.m_boostTipShown)
        {
          IndependentPopupHandler._Instance.ShowToolTip(this._BoostPanel.transform, "Get Boosts", "Get boosts to revert game result", new Vector2(130f, 120f), new bool?(true));
          this.m_boostTipShown = true;
        }
      }
      else
        this._BoostPanel.gameObject.Deactivate();
    }

    /// <summary>
    /// Rewind closes the popup and fires SIGNAL_UNDO, and BlackOut closes it and fires
    /// SIGNAL_CLEANUP. Every other type returns null, which tells InitBoosts to leave that boost
    /// out. Subclasses can override this to map boosts differently.
    /// </summary>
    protected virtual UnityAction GetBoostAction(BoostType boost)
    {
      if (boost == BoostType.Rewind)
        return new UnityAction(() =>
        {
          ScreenHolder.Instance.CloseLastPopup();
          this.SIGNAL_UNDO.Dispatch();
        });
      return boost == BoostType.BlackOut ? new UnityAction(() =>
      {
        ScreenHolder.Instance.CloseLastPopup();
        this.SIGNAL_CLEANUP.Dispatch();
      }) : (UnityAction) null;
    }
  }
}
