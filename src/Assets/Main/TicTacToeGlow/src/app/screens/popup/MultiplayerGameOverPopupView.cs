/*
 * Drives the game-over popup shown after an online match: it shows the running circle:cross score,
 * either the winner's icon and name or a draw marker, a localized title chosen by the score
 * change, and a score and rank summary. Init fills all of this from a positional initParams array
 * plus the shared InGameCore and GameModel singletons, and may show an interstitial ad after a
 * delay. Awake wires the buttons to screen changes through ScreenHolder. The rematch button only
 * dispatches SIGNAL_PLAY_AGAIN, so whoever opens the popup must call Setlisteners to give that
 * signal a handler.
 */
using System;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.TimeManazment;
using strange.extensions.signal.impl;
using strange.framework.api;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
	public class MultiplayerGameOverPopupView : Assets.NordeDor.Unity.Framework.Screen.engine.Base.BasePopupScreen
	{
		public Button _CloseButton;

		public Button _PlayQuickMatchButton;

		public Button _ReMatchButton;

		public Button _BackToMenuButton;

		public PlayerIconScript _WinnerIcon;

		public Text _Score;

		public Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.GameOverButtonScript _ScoreInfoButton;

		public Text _ScoreInfo;

		public Text _Tittle;

		public Text _WinnerUsername;

		public GameObject _Draw;

		public Signal SIGNAL_PLAY_AGAIN = new Signal();

		public Signal SIGNAL_NEXT_STAGE = new Signal();

		public Signal SIGNAL_UNDO = new Signal();

		/// <summary>
		/// Each handler logs an analytics event, then closes this popup with CloseLastPopup before
		/// showing the next screen or dispatching a signal.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			this._CloseButton.onClick.AddListener(new UnityAction(this.CloseButtonClick));
			this._BackToMenuButton.onClick.AddListener(new UnityAction(Back));
			this._ReMatchButton.onClick.AddListener(delegate ()
			{
				AnalyticsHelper.LogEvent("Button - Click", "Game Over Multiplayer - Play Again", string.Empty);
				Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.CloseLastPopup();
				this.SIGNAL_PLAY_AGAIN.Dispatch();
			});
			// Opens the leaderboard if the player has a leaderboard score, otherwise
			// PlaySomeGamesScreen. In both cases it passes MultiplayerScreen and true as that
			// screen's init parameters.
			this._ScoreInfoButton.AddListener(delegate ()
			{
				AnalyticsHelper.LogEvent("Button - Click", "Game Over Multiplayer - Leaderboard", string.Empty);
				Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.CloseLastPopup();
				Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.ShowScreen(LeaderboardHelper.HasLeaderboradScore() ? Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.LeaderboardScreen : Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.PlaySomeGamesScreen, new object[]
				{
					Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.MultiplayerScreen,
					true
				});
			});
			this._PlayQuickMatchButton.onClick.AddListener(delegate ()
			{
				AnalyticsHelper.LogEvent("Button - Click", "Game Over Multiplayer - Play Again", string.Empty);
				Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.CloseLastPopup();
				Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.ShowScreen(Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.MultiplayerLobyScreen, Array.Empty<object>());
			});
		}

		/// <summary>
		/// Closes the popup, shows a Basic-position interstitial, logs the event and goes back to
		/// MultiplayerScreen. Both the back-to-menu button and Back use this path.
		/// </summary>
		public override void Back()
		{
			Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.CloseLastPopup();
			Assets.Main.src.app.components.AdsHelper.Instance.Interstitial.Show(Assets.Ads.Models.Enums.InterestPosition.Basic);
			AnalyticsHelper.LogEvent("Button - Click", "Game Over Multiplayer - Back To menu", string.Empty);
			Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.ShowScreen(Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.MultiplayerScreen, Array.Empty<object>());
		}

		private void CloseButtonClick()
		{
			Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.CloseLastPopup();
			AnalyticsHelper.LogEvent("Button - Click", "Game Over Multiplayer - Close", string.Empty);
		}

		private void ClearListeners()
		{
			this.SIGNAL_PLAY_AGAIN.RemoveAllListeners();
			this.SIGNAL_NEXT_STAGE.RemoveAllListeners();
			this.SIGNAL_UNDO.RemoveAllListeners();
		}

		/// <summary>
		/// Clears the earlier listeners first, so calling this on each show replaces the handlers
		/// instead of piling them up. A null action leaves its signal with no listener.
		/// </summary>
		public void Setlisteners(Action playAgainButton, Action nextStageButton, Action undoButton)
		{
			this.ClearListeners();
			if (playAgainButton != null)
			{
				this.SIGNAL_PLAY_AGAIN.AddListener(playAgainButton);
			}
			if (nextStageButton != null)
			{
				this.SIGNAL_NEXT_STAGE.AddListener(nextStageButton);
			}
			if (undoButton != null)
			{
				this.SIGNAL_UNDO.AddListener(undoButton);
			}
		}

		/// <summary>
		/// initParams must hold at least four entries: an int won score, an int score delta, a bool
		/// skip-interstitial and a bool new-rank. Entries 4 (an int icon id) and 5 (a string
		/// username) are read only when there is a winner. A missing or wrongly typed entry throws
		/// when it is cast.
		/// </summary>
		public override void Init(object[] initParams)
		{
			// Circle wins come first, then a colon, then cross wins, so 3 circle wins and 1 cross
			// win show as "3:1".
			this._Score.text = string.Concat(new string[]
			{
				InGameCore.Instace._WinStatistics._CircleWin.ToString(),
				":",
				InGameCore.Instace._WinStatistics._CrossWin.ToString()
			});
			this._Draw.SetActive(false);
			// A _LastWinner of TYPE_NONE means a draw: the draw object is shown and the winner
			// icon and name are hidden.
			if (InGameCore.Instace._WinStatistics._LastWinner != Tile.TYPE_NONE)
			{
				int winnerIconId = (int)initParams[4];
				string username = (string)initParams[5];
				this._Draw.Deactivate();
				this._WinnerIcon.gameObject.Activate();
				this._WinnerIcon.SetIconOverride(winnerIconId);
				this._WinnerUsername.text = username;
				this._WinnerUsername.gameObject.Activate();
			}
			else
			{
				this._Draw.Activate();
				this._WinnerIcon.gameObject.Deactivate();
				this._WinnerUsername.gameObject.Deactivate();
			}
			int wonScore = (int)initParams[0];
			int scoreDelta = (int)initParams[1];
			bool skipInterstitial = (bool)initParams[2];
			bool newRank = (bool)initParams[3];
			// Only a positive delta counts as a win for the title. A delta of 0 or -5 shows "Try
			// Again".
			this._Tittle.text = ((scoreDelta > 0) ? I2.Loc.ScriptLocalization.Get("Congratulation") : I2.Loc.ScriptLocalization.Get("Try Again"));
			if (!skipInterstitial)
			{
				// Waits 1 second, through TimeoutSingleton, before showing the interstitial, so
				// the popup is on screen before the ad.
				TimeoutSingleton.Add(1f, new Action(delegate ()
				{
					Assets.Main.src.app.components.AdsHelper.Instance.Interstitial.Show(Assets.Ads.Models.Enums.InterestPosition.Basic);
				}), 0);
			}
			// Clears the score button before setting the score and the optional rank move, so
			// nothing from the last game stays on it.
			this._ScoreInfoButton.Clear();
			this._ScoreInfoButton.SetScore(wonScore, scoreDelta);
			if (GameModel.Instance._GameState._LeaderboardActive)
			{
				this._ScoreInfoButton.SetPlayerRankMove(newRank, GameModel.Instance._LeaderboardState._Player._Rank, GameModel.Instance._LeaderboardState._League);
			}
			// Random.value lies in [0, 1], so the rematch button is shown in about 70% of cases
			// and hidden in the rest.
			var tick = UnityEngine.Random.value;
			Log.Debug(tick);
			this._ReMatchButton.gameObject.SetActive(tick <= 0.7f); 
		}
	}
}
