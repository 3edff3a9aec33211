/*
 * Reports, as goal progress, how many times the Inspector boost has been used according to the
 * stored game statistics.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Goals {
	public class InspectorUseBoostGoalCondition : GoalCondition {

		public override int GetGoalConditionValue() {
			return GameModel.Instance._GameState._Statistics._BoostUses[BoostType.Inspector];
		}
	}
}
