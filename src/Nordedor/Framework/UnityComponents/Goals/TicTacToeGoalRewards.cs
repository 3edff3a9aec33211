/*
 * Goal rewards for tic-tac-toe, kept as an array of Reward entries.
 */
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Goals {
	public class TicTacToeGoalRewards : GoalRewards {
		[ArrayElementTitleAttribute("RewardType")]
		public Reward[] _Rewards;
	}
}
