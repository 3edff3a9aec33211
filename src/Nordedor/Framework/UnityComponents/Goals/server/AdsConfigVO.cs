/*
 * Server ad configuration: timeouts for fullscreen and exit ads, and the priority lists of ad
 * settings for interstitials and rewarded videos.
 */
using System;
using System.Collections.Generic;
using Assets.Main.src.app.model.server;

namespace Nordedor.Framework.UnityComponents.Goals.server {
	[Serializable]
	public class AdsConfigVO {
		public float FullscreenAdsTimeout = 75f;
		public float ExitAddTimeout = 20f;

		public List<AdSettingVO> _InterestsPriority = new List<AdSettingVO>();
		public List<AdSettingVO> _RewardedVideoPriority = new List<AdSettingVO>();
	}
}
