/*
 * Server multiplayer settings: switches for quick and hosted games, plus the reward for a win and
 * the penalty for a loss.
 */
using System;

namespace Nordedor.Framework.UnityComponents.Goals.server {
	[Serializable]
	public class MultiplayerConfigVO {

		public bool EnableQuickGameMultiplayer;
		public bool EnableHostGameMultiplayer;

		public int RewardForGameWon = 5;
		public int PenaltyForGameLose = 2;
	}
}
