/*
 * Drives a local two-player game where both players share one device. Init reads grid size and win
 * length from preset tables, starts InGameCore with a random first symbol and fills the boost
 * panel. OnClick plays every accepted tap as the side whose turn it is, and early in a game can
 * show a pass-the-phone panel after a short timer. The score label is ordered from the player's
 * symbol. When the game ends, the ProcessX hooks fill the game-over parameters and ShowScreen
 * wires the popup's replay button to PlayAgain.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.popup;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.view;
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using System.Collections.Generic;
using System.Linq;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
	public class HumanGridScreenView : BaseGridView
	{
		public PassPhonePanel _PassPhone;

		/// <summary>
		/// Handle of the pending pass-phone timeout, or null when none is queued; OnClick replaces
		/// or cancels it so at most one is pending.
		/// </summary>
		private TimeoutElement m_passPhone;

		/// <summary>
		/// Holds -1 after each Init, then the symbol that made the first accepted move.
		/// </summary>
		private int m_playerSymbol;

		protected override ScreenItem GetScreenName()
		{
			return ScreenIds.HumanGridScreen;
		}

		public override void OnClick(int x, int y)
		{
			if (!InGameCore.Instace.IsClicable(x, y))
			{
				return;
			}
			// Both players tap the same board, so the move is always made for whichever symbol is
			// on turn.
			int currentTurn = InGameCore.Instace.GetCurrentTurn();
			if (this.m_playerSymbol == -1)
			{
				this.m_playerSymbol = currentTurn;
			}
			InGameCore.Instace.ProcessMove(x, y, currentTurn);
			// The turn count is read after ProcessMove, so the panel is queued only for the
			// opening moves and only while the tutorial flag is set; removing the old timeout
			// first keeps a fast second tap from showing the panel twice.
			if (InGameCore.Instace._GameControll._TurnCount < 3 && GameModel.Instance._GameState._TicTacToeGameState._TriggerMultiplayerTurotial)
			{
				if (this.m_passPhone != null)
				{
					TimeoutSingleton.Remove(this.m_passPhone);
				}
				this.m_passPhone = TimeoutSingleton.Add(0.6f, new System.Action(this.ShowPassPhone), 0);
			}
			else
			{
				// Clears the tutorial flag in the game state once the opening moves are past, so
				// later clicks take this branch.
				GameModel.Instance._GameState._TicTacToeGameState._TriggerMultiplayerTurotial = false;
				if (this.m_passPhone != null)
				{
					TimeoutSingleton.Remove(this.m_passPhone);
					this.m_passPhone = null;
				}
			}
			// The player's wins come first: if m_PlayerSymbol is circle with 2 circle wins and 1
			// cross win, the label reads "2:1"; otherwise it reads cross wins first.
			this._sharedGridView._WinScorePanelScript._WinsScore.text = ((this.m_PlayerSymbol != Tile.TYPE_CIRCLE) ? (InGameCore.Instace._WinStatistics._CrossWin + ":" + InGameCore.Instace._WinStatistics._CircleWin) : (InGameCore.Instace._WinStatistics._CircleWin + ":" + InGameCore.Instace._WinStatistics._CrossWin));
		}

		private void ShowPassPhone()
		{
			// The handle is cleared before showing, so a later OnClick does not try to remove a
			// timeout that has already fired.
			this.m_passPhone = null;
			this._PassPhone.Show();
		}

		/// <summary>
		/// Passed to the game-over popup as its replay listener; the restart again picks either
		/// symbol to open with, each at even odds.
		/// </summary>
		private new void PlayAgain()
		{
			InGameCore.Instace._GridSpaceView.SetAnimation(GridAnimationType.RefreshToLeft, 1);
			InGameCore.Instace.Restart(Common.src.GameModels.Enums.GameResult.NotSpecified, (Random.value > 0.5f) ? this.m_PlayerSymbol : BoardHelper.ReverseSymbol(this.m_PlayerSymbol), 0);
		}

		protected override void ShowScreen(GameOverPopupParams gameOverParams)
		{
			CamapingGameOverPopupView camapingGameOverPopupView = (CamapingGameOverPopupView)ScreenHolder.Instance.ShowScreen(ScreenIds.CampaingGameOverPopup, new object[]
			{
				base.GetBackScreen(),
				gameOverParams,
				this.m_LevelStats
			});
			camapingGameOverPopupView.Setlisteners(new System.Action(this.PlayAgain), null, null);
		}

		public override void Init(object[] initParams)
		{
			// Player and opponent symbols are fixed to circle and its reverse before base.Init is
			// called with an empty array.
			this.m_PlayerSymbol = Tile.TYPE_CIRCLE;
			this.m_AISymbol = BoardHelper.ReverseSymbol(this.m_PlayerSymbol);
			base.Init(new object[0]);
		
            m_playerSymbol = -1;
			// A non-empty initParams must hold two ints: an index into the grid-size table and an
			// index into the symbols-to-win table.
			if (initParams.Length > 0)
			{
				int index = (int)initParams[0];
				int index2 = (int)initParams[1];
				this.m_w = (int)GameSettings._GridDimesions[index].x;
				this.m_h = (int)GameSettings._GridDimesions[index].y;
				this.m_symbolsToWin = GameSettings._SymbolsToWin[index2];
				InGameCore.Instace.Setup(this.m_w, this.m_h, this.m_symbolsToWin, (Random.value > 0.5f) ? this.m_PlayerSymbol : BoardHelper.ReverseSymbol(this.m_PlayerSymbol), true);
				this._sharedGridView.SetSymbolsToWin(this.m_symbolsToWin);
				// Circle wins come first, matching the player symbol set above.
				this._sharedGridView._WinScorePanelScript._WinsScore.text = InGameCore.Instace._WinStatistics._CircleWin + ":" + InGameCore.Instace._WinStatistics._CrossWin;
				AnalyticsHelper.LogEvent("PlayWithHuman", "Grid:" + this.m_w + "x" + this.m_h, "Symbols: " + this.m_symbolsToWin);
				this._sharedGridView._SelectorSymbol.SetPlayerSymbol(this.m_PlayerSymbol);
				this.FillBoosts();
			}
		}

		protected override void FillBoosts()
		{
			// The Inspector boost is never offered in this mode, even if it is unlocked.
			foreach (BoostType current in from x in GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked
			where x != BoostType.Inspector
			select x)
			{
				this._sharedGridView._BoostPanel.AddBoost(current, this.GetBoostAction(current), this.GetBoostCondition(current), null);
			}
		}

		protected override UnityEngine.Events.UnityAction GetBoostAction(BoostType boost)
		{
			if (boost == BoostType.Rewind)
			{
				return new UnityEngine.Events.UnityAction(this.RewindBoostCallback);
			}
			if (boost != BoostType.BlackOut)
			{
				// Boosts other than Rewind and BlackOut get no action.
				return null;
			}
			return new UnityEngine.Events.UnityAction(this.BlackOutBoostCallback);
		}

		public void RewindBoostCallback()
		{
			base.LogBoostUse(BoostType.Rewind, "Local");
			this._sharedGridView._BoostsEffects.PlayEffect(BoostType.Rewind, null);
			this._sharedGridView._BoostsEffects.AnimateAffectedTiles(BoostType.Rewind, this.Rewind(), null);
		}

		public void BlackOutBoostCallback()
		{
			base.LogBoostUse(BoostType.BlackOut, "Local");
			this._sharedGridView._BoostsEffects.PlayEffect(BoostType.BlackOut, null);
			this._sharedGridView._BoostsEffects.AnimateAffectedTiles(BoostType.BlackOut, this.BlackOut(), null);
		}

		protected override void SetPlayers()
		{
			this._sharedGridView._PlayerThumbnails.SetPlayer(I2.Loc.ScriptLocalization.PLAYER + " 1", this.m_PlayerSymbol);
			this._sharedGridView._PlayerThumbnails.SetOponent(I2.Loc.ScriptLocalization.PLAYER + " 2", this.m_AISymbol);
		}

		/// <summary>
		/// The current turn is saved before the base rewind and restored after it, so the same
		/// player keeps the move; the rewound tiles are returned for the boost animation.
		/// </summary>
		protected override List<TileView> Rewind()
		{
			int currentTurn = InGameCore.Instace.GetCurrentTurn();
			List<TileView> result = base.Rewind();
			InGameCore.Instace.SetPlayerTurn(currentTurn);
			return result;
		}

		protected override void LogStart()
		{
		}

		public override ScreenItem GetBackScreen()
		{
			return ScreenIds.PlayWithHumanScreen;
		}

		protected override void ProcessWin(GameOverPopupParams gameOverParams)
		{
			gameOverParams._GameResult = Common.src.GameModels.Enums.GameResult.Win;
		}

		protected override void ProcessDraw(GameOverPopupParams gameOverParams)
		{
			gameOverParams._GameResult = Common.src.GameModels.Enums.GameResult.Draw;
		}

		protected override void ProcessLose(GameOverPopupParams gameOverParams)
		{
			gameOverParams._GameResult = Common.src.GameModels.Enums.GameResult.Lose;
		}

		protected override void ProcessAditionalParams(GameOverPopupParams gameOverParams, int win)
		{
			gameOverParams._CanShowRateUs = RateUsMediator.Instance.CanRateUse();
			// A positive win value counts as a win and selects that symbol's sprite as the win
			// graphic; zero or below is recorded as a loss with no graphic.
			gameOverParams._GameResult = ((win <= 0) ? Common.src.GameModels.Enums.GameResult.Lose : Common.src.GameModels.Enums.GameResult.Win);
			gameOverParams._UseWinGraphic = (win > 0);
			gameOverParams._WinGraphic = ((win <= 0) ? null : global::Nordedor.Framework.UnityComponents.Goals.DynamicSpritesHolder._Instance.GetPlaySymbol(win));
			gameOverParams._ScoreWin = 0;
			gameOverParams._NextLocked = true;
			AdsHelper.Instance.Interstitial.Show(Ads.Models.Enums.InterestPosition.Basic);
			// The label pads the grid sizes to two digits, so a 3x3 grid needing 3 in a row logs
			// "Grid_Size_03_03_3".
			AnalyticsHelper.LogEvent("99_Local_Progression", string.Format("Grid_Size_{0:D2}_{1:D2}_{2}", this.m_w, this.m_h, this.m_symbolsToWin), gameOverParams._GameResult.ToString());
		}
	}
}
