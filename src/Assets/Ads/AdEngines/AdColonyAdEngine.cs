/*
 * Each call goes straight to the static AdColony.Ads class, and its events are re-raised. The
 * SDK's events are shared by every zone, so each listener checks the zone of the ad it gets.
 */
using System;
using System.Collections.Generic;

using AdColony;

namespace Assets.Ads.AdEngines
{
	/// <summary>
	/// A wrapper class that "calls AdColony SDK"
	/// Purpose is to mock these calls in unit tests
	/// </summary>
	public class AdColonyAdEngine : IAdColonyAdEngine
	{
		public event Action<InterstitialAd> OnRequestInterstitial
		{
			add { AdColony.Ads.OnRequestInterstitial += value; }
			remove { AdColony.Ads.OnRequestInterstitial -= value; }
		}

		public event Action<string> OnRequestInterstitialFailedWithZone
		{
			add { AdColony.Ads.OnRequestInterstitialFailedWithZone += value; }
			remove { AdColony.Ads.OnRequestInterstitialFailedWithZone -= value; }
		}

		public event Action<InterstitialAd> OnOpened
		{
			add { AdColony.Ads.OnOpened += value; }
			remove { AdColony.Ads.OnOpened -= value; }
		}

		public event Action<InterstitialAd> OnClosed
		{
			add { AdColony.Ads.OnClosed += value; }
			remove { AdColony.Ads.OnClosed -= value; }
		}

		public event Action<InterstitialAd> OnExpiring
		{
			add { AdColony.Ads.OnExpiring += value; }
			remove { AdColony.Ads.OnExpiring -= value; }
		}

		public event Action<List<Zone>> OnConfigurationCompleted
		{
			add { AdColony.Ads.OnConfigurationCompleted += value; }
			remove { AdColony.Ads.OnConfigurationCompleted -= value; }
		}

		public event Action<InterstitialAd> OnClicked
		{
			add { AdColony.Ads.OnClicked += value; }
			remove { AdColony.Ads.OnClicked -= value; }
		}

		/// <summary>
		/// Not forwarded: no unit listens for in-app purchase engagements, and the AdColony stand-in
		/// does not raise them, so this event is never raised.
		/// </summary>
		public event Action<InterstitialAd, string, AdsIAPEngagementType> OnIAPOpportunity = delegate { };

		public event Action<string, bool, string, int> OnRewardGranted
		{
			add { AdColony.Ads.OnRewardGranted += value; }
			remove { AdColony.Ads.OnRewardGranted -= value; }
		}

		public void RequestInterstitialAd(string zoneId, AdOptions adOptions)
		{
			AdColony.Ads.RequestInterstitialAd(zoneId, adOptions);
		}

		public void ShowAd(InterstitialAd ad)
		{
			AdColony.Ads.ShowAd(ad);
		}

		public void SetAppOptions(AppOptions options)
		{
			AdColony.Ads.SetAppOptions(options);
		}

		public AppOptions GetAppOptions()
		{
			return AdColony.Ads.GetAppOptions();
		}

		public Zone GetZone(string zoneId)
		{
			return AdColony.Ads.GetZone(zoneId);
		}

		public void CancelAd(InterstitialAd ad)
		{
			AdColony.Ads.CancelAd(ad);
		}
	}
}
