/*
 * Reports, as goal progress, the index of the last completed mission, taken from the tic-tac-toe
 * mission statistics.
 */
using Assets.Main.Common.src;
using Assets.Main.TicTacToeGlow.src.app.model;
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Goals {
	public class LevelReachedGoalCondition : GoalCondition {

		public override int GetGoalConditionValue() {
			return GameModel.Instance._GameState._TicTacToeGameState._MissionStats.LastCompletedIndex();
		}
	}
}
