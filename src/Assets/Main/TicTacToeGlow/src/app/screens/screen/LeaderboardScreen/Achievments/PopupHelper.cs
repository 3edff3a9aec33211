/*
 * Updates achievement progress from the saved statistics, unlocks and announces those that reach
 * their targets, and shows localized tooltips for boost buttons.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using System.Linq;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine;
using Assets.Main.Common.src.MonoBehaviours;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments
{
	public static class PopupHelper
	{
		/// <summary>
		/// Makes one pass per category over the saved achievements; an achievement stops updating
		/// once Value reaches ValueToAchieve and is announced only on the pass that first unlocks
		/// it.
		/// </summary>
		public static void ProcessAchievements()
		{
			foreach (Achievement current in from x in GameModel.Instance._GameState._Statistics._Achievments
			where x.Category == Category.SinglePlayerWins
			select x)
			{
				if (current.Value < current.ValueToAchieve)
				{
					// Win counts are assigned rather than compared: with a target of 10 and 6
					// campaign plus 5 custom wins, Value becomes 11 and the achievement unlocks.
					current.Value = GameModel.Instance._GameState._Statistics._CampainSinglePlayerWins + GameModel.Instance._GameState._Statistics._CustomSingleplayerWins;
				}
				if (current.Value >= current.ValueToAchieve && !current.Unlocked)
				{
					current.Unlocked = true;
					IndependentPopupHandler._Instance.TriggerAchievementNotification(current);
				}
			}
			foreach (Achievement current2 in from x in GameModel.Instance._GameState._Statistics._Achievments
			where x.Category == Category.MultiplayerWins
			select x)
			{
				if (current2.Value < current2.ValueToAchieve)
				{
					current2.Value = GameModel.Instance._GameState._Statistics._MultiplayerWins;
				}
				if (current2.Value >= current2.ValueToAchieve && !current2.Unlocked)
				{
					current2.Unlocked = true;
					IndependentPopupHandler._Instance.TriggerAchievementNotification(current2);
				}
			}
			foreach (Achievement current3 in from x in GameModel.Instance._GameState._Statistics._Achievments
			where x.Category == Category.WinStreak
			select x)
			{
				// Streak and score only raise Value, so the best value is kept: a stored 4 stays
				// when the current streak is 2.
				if (current3.Value < current3.ValueToAchieve && current3.Value < GameModel.Instance._GameState._Statistics._PlayerWinStreak)
				{
					current3.Value = GameModel.Instance._GameState._Statistics._PlayerWinStreak;
				}
				if (current3.Value >= current3.ValueToAchieve && !current3.Unlocked)
				{
					current3.Unlocked = true;
					IndependentPopupHandler._Instance.TriggerAchievementNotification(current3);
				}
			}
			foreach (Achievement current4 in from x in GameModel.Instance._GameState._Statistics._Achievments
			where x.Category == Category.Score
			select x)
			{
				if (current4.Value < current4.ValueToAchieve && current4.Value < GameModel.Instance._GameState.Experience)
				{
					current4.Value = GameModel.Instance._GameState.Experience;
				}
				if (current4.Value >= current4.ValueToAchieve && !current4.Unlocked)
				{
					current4.Unlocked = true;
					IndependentPopupHandler._Instance.TriggerAchievementNotification(current4);
				}
			}
		}

		/// <summary>
		/// Fills the name and the explanation for Rewind, Inspector or BlackOut; any other boost
		/// shows empty text.
		/// </summary>
		public static void ShowBoostTooltip(BoostType boost, Transform button, bool? flip = null)
		{
			string content = string.Empty;
			string titleContent = string.Empty;
			if (boost == BoostType.Rewind)
			{
				content = I2.Loc.ScriptLocalization.Get("Rewind Boost");
				titleContent = I2.Loc.ScriptLocalization.Get("Rewind Boost Tooltip");
			}
			if (boost == BoostType.Inspector)
			{
				content = I2.Loc.ScriptLocalization.Get("Inspector Boost");
				titleContent = I2.Loc.ScriptLocalization.Get("Inspector Boost Tooltip");
			}
			if (boost == BoostType.BlackOut)
			{
				content = I2.Loc.ScriptLocalization.Get("BlackOut Boost");
				titleContent = I2.Loc.ScriptLocalization.Get("BlackOut Boost Tooltip");
			}
			IndependentPopupHandler._Instance.ShowToolTip(button, content, titleContent, new Vector2(250f, 200f), flip, 0f);
		}

		/// <summary>
		/// Only Rewind and BlackOut have condition texts; other boosts, Inspector included, get
		/// empty strings.
		/// </summary>
		public static void ShowBoostConditionTooltip(BoostType boost, Transform button, bool? flip = null)
		{
			string content = string.Empty;
			string titleContent = string.Empty;
			if (boost == BoostType.Rewind)
			{
				content = I2.Loc.ScriptLocalization.Get("Rewind Boost");
				titleContent = I2.Loc.ScriptLocalization.Get("Rewind Boost Condition");
			}
			if (boost == BoostType.BlackOut)
			{
				content = I2.Loc.ScriptLocalization.Get("BlackOut Boost");
				titleContent = I2.Loc.ScriptLocalization.Get("BlackOut Boost Condition");
			}
			IndependentPopupHandler._Instance.ShowToolTip(button, content, titleContent, new Vector2(250f, 200f), flip, 3f);
		}
	}
}
