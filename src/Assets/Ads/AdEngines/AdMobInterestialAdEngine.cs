/*
 * Holds one interstitial, created in Setup from the given ad unit id. Show, LoadAd, Destroy and
 * IsLoaded pass straight through to it, and its five events are re-raised. Setup must run before
 * any other call, because the interstitial field stays null until then.
 */
using System;

using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
	public class AdMobInterestialAdEngine : IAdMobInterestAdEngine, IAdMobBaseAdEngine
	{
		private InterstitialAd m_Interestial;

		public void Show()
		{
			m_Interestial.Show();
		}

		public void LoadAd(AdRequest request)
		{
			m_Interestial.LoadAd(request);
		}

		public void Destroy()
		{
			m_Interestial.Destroy();
		}

		public bool IsLoaded()
		{
			return m_Interestial.IsLoaded();
		}

		/// <summary>
		/// Each event starts with an empty handler, so the forwarding lambdas can raise it even
		/// when nothing outside has subscribed.
		/// </summary>
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
		public event EventHandler<System.EventArgs> OnAdLoaded = delegate { };
		public event EventHandler<System.EventArgs> OnAdOpening = delegate { };
		public event EventHandler<System.EventArgs> OnAdClosed = delegate { };
		public event EventHandler<System.EventArgs> OnAdLeavingApplication = delegate { };

		public void Setup(string adUnitId)
		{
			m_Interestial = new InterstitialAd(adUnitId);
			m_Interestial.OnAdLoaded += (sender, args) => OnAdLoaded(this, args);
			m_Interestial.OnAdFailedToLoad += (sender, args) => OnAdFailedToLoad(this, args);
			m_Interestial.OnAdOpening += (sender, args) => OnAdOpening(this, args);
			m_Interestial.OnAdClosed += (sender, args) => OnAdClosed(this, args);
			m_Interestial.OnAdLeavingApplication += (sender, args) => OnAdLeavingApplication(this, args);
		}
	}
}
