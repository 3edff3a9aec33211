/*
 * Holds one banner view, created in Setup from the ad unit id, size and position. Show, Hide,
 * LoadAd, Destroy and the pixel sizes pass straight through to it, and its five events are
 * re-raised. Setup must run before any other call, because the banner field stays null until then.
 */
using System;

using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
	public class AdMobBannerAdEngine : IAdMobBannerAdEngine
	{
		private BannerView m_Banner;

		public void Show()
		{
			m_Banner.Show();
		}

		public void Hide()
		{
			m_Banner.Hide();
		}

		public void LoadAd(AdRequest request)
		{
			m_Banner.LoadAd(request);
		}

		public void Destroy()
		{
			m_Banner.Destroy();
		}

		public float GetHeight()
		{
			return m_Banner.GetHeightInPixels();
		}

		public float GetWidth()
		{
			return m_Banner.GetWidthInPixels();
		}

		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
		public event EventHandler<System.EventArgs> OnAdLoaded = delegate { };
		public event EventHandler<System.EventArgs> OnAdOpening = delegate { };
		public event EventHandler<System.EventArgs> OnAdClosed = delegate { };
		public event EventHandler<System.EventArgs> OnAdLeavingApplication = delegate { };

		public void Setup(string adUnitId, AdSize adSize, AdPosition position)
		{
			m_Banner = new BannerView(adUnitId, adSize, position);
			m_Banner.OnAdLoaded += (sender, args) => OnAdLoaded(this, args);
			m_Banner.OnAdFailedToLoad += (sender, args) => OnAdFailedToLoad(this, args);
			m_Banner.OnAdOpening += (sender, args) => OnAdOpening(this, args);
			m_Banner.OnAdClosed += (sender, args) => OnAdClosed(this, args);
			m_Banner.OnAdLeavingApplication += (sender, args) => OnAdLeavingApplication(this, args);
		}
	}
}
