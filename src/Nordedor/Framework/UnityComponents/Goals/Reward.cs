/*
 * Serializable reward entry with an ID, value, reward type and display name.
 */
using System;
using Assets.Main.Common.src.GameModels.Enums;

namespace Nordedor.Framework.UnityComponents.Goals {
	[Serializable]
	public class Reward {
		public int Id;
		public int Value;
		public RewardType RewardType;
		public string Name;
	}
}
