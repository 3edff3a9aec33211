/*
 * Reports the player's current win streak from the game statistics as goal progress.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Goals {
	public class WinStreakGoalCondition : GoalCondition {

		public override int GetGoalConditionValue() {
			return GameModel.Instance._GameState._Statistics._PlayerWinStreak;
		}
	}
}
