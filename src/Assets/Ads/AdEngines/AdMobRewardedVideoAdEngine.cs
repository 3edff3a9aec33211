/*
 * Takes the shared rewarded video instance in Setup, passes Show, LoadAd and IsLoaded through to
 * it, and re-raises its six events, including the reward. Setup must run first because the client
 * field is null until then. Unlike the interstitial wrapper, the unit id comes with each LoadAd
 * rather than at setup.
 */
using System;

using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
	public class AdMobRewardedVideoAdEngine : IAdMobRewardedVideoAdEngine, IAdMobBaseAdEngine
	{
		private RewardBasedVideoAd m_rewardedVideoClient;

		public void Show()
		{
			m_rewardedVideoClient.Show();
		}

		public void LoadAd(AdRequest request, string unitId)
		{
			m_rewardedVideoClient.LoadAd(request, unitId);
		}

		public void Destroy()
		{
			// Returns at once without touching the client, so it can be called even before Setup.
			return;
		}

		public bool IsLoaded()
		{
			return m_rewardedVideoClient.IsLoaded();
		}

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
		public event EventHandler<System.EventArgs> OnAdLoaded = delegate { };
		public event EventHandler<System.EventArgs> OnAdOpening = delegate { };
		public event EventHandler<System.EventArgs> OnAdClosed = delegate { };
		public event EventHandler<System.EventArgs> OnAdLeavingApplication = delegate { };
		public event EventHandler<Reward> OnAdRewarded = delegate { };

		public void Setup()
		{
			// The instance is shared, so a second Setup call adds a second set of forwarders and
			// each event is then raised twice.
			m_rewardedVideoClient = RewardBasedVideoAd.Instance;
			m_rewardedVideoClient.OnAdLoaded += (sender, args) => OnAdLoaded(this, args);
			m_rewardedVideoClient.OnAdFailedToLoad += (sender, args) => OnAdFailedToLoad(this, args);
			m_rewardedVideoClient.OnAdOpening += (sender, args) => OnAdOpening(this, args);
			m_rewardedVideoClient.OnAdClosed += (sender, args) => OnAdClosed(this, args);
			m_rewardedVideoClient.OnAdLeavingApplication += (sender, args) => OnAdLeavingApplication(this, args);
			m_rewardedVideoClient.OnAdRewarded += (sender, args) => OnAdRewarded(this, args);
		}
	}
}
