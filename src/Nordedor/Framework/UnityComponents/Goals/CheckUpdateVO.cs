/*
 * Serializable record of an update check: the old version and whether the update was rewarded.
 */
using System;

namespace Nordedor.Framework.UnityComponents.Goals {

	[Serializable]
	public class CheckUpdateVO {

		public bool _RewardedUpdate;

		public int _OldVersion;

	}
}
