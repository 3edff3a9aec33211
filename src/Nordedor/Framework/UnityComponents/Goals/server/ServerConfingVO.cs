/*
 * Root server configuration: config and required app versions, nested cross-promo, ad and
 * multiplayer settings, an update message, and a lines distribution value.
 */
using System;

namespace Nordedor.Framework.UnityComponents.Goals.server {
	[Serializable]
	public class ServerConfingVO {
		public int Version;
		public int AppVersionRequired;

		public CrossPromoConfigVO CrossPromoConfig;
		public AdsConfigVO AdsConfig;
		public MultiplayerConfigVO MultiplayerConfig;

		public bool ShowUpdateMessage;
		public string UpdateMessage;


		public float LinesDistribution = 0.5f;

	}
}
