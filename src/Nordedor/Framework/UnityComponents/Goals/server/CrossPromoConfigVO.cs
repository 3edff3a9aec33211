/*
 * Server cross-promo settings: an on/off switch, when it applies, allowed types, impression caps
 * per session and in total, and the first session it shows from.
 */
using System;

namespace Nordedor.Framework.UnityComponents.Goals.server {
	[Serializable]
	public class CrossPromoConfigVO {
		public bool Enabled;

		public float EnabledSessionStart;

		public float EnabledSessionEnd;

		public float EnabledInGame;

		public int[] Types;

		public int MaxImpressionOnSession = 5;
		public int MaxImpressionTotal = 30;
		public int ShowFromSession = 10;

		public string OverrideCrossPromoPackageName = string.Empty;
	}
}
