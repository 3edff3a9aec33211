/*
 * Drives one AdMob banner through an engine taken from the factory in the constructor, and
 * re-raises the engine's events as this unit's own. SetupUnit has to run first: it records the
 * size, configures the engine, subscribes the handlers and leaves the banner hidden. Load clears
 * the loaded flag and sends a request; the engine's loaded callback sets the flag again, and its
 * failure callback clears it and hides the banner. Visibility needs both the shown and loaded
 * flags, so a banner shown before its load finishes reports not visible until the load completes.
 */
using System;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;

namespace Assets.Ads.AdUnits.Admob
{
    public class AdMobBannerAdUnit : AdUnit, IBannerUnit
    {
        private readonly IAdMobBannerAdEngine m_Banner;
        /// <summary>
        /// Set only by the engine's loaded callback; cleared by Load and by a failed load.
        /// </summary>
        private bool _isLoaded;
        private bool _shown;
        private BannerAdSize _adSize;

        public AdMobBannerAdUnit(SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base(adUnitId) =>
            m_Banner = adEngineFactory.GetAdMobBanner();

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };

        public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };

        public event EventHandler<AdUnitEventArguments> OnAdLoading = delegate { };

        public bool IsReady() => _isLoaded;

        public BannerAdSize GetSize() => _adSize;

        public void SetupUnit(BannerAdUnitSetup setup)
        {
            _adSize = setup.AdSize;
            // The position is cast by numeric value, so the two position enums must keep matching
            // values.
            m_Banner.Setup(setup.AdUnitId, ConvertSize(setup.AdSize), (AdPosition) setup.AdPosition);

            m_Banner.OnAdOpening += (sender, args) => OnAdOpening.Invoke(this, args);
            m_Banner.OnAdLeavingApplication += (sender, args) => OnAdLeavingApplication.Invoke(this, args);
            m_Banner.OnAdLoaded += AdMobBannerLoaded;
            m_Banner.OnAdClosed += AdMobBannerClosed;
            m_Banner.OnAdFailedToLoad += AdMobBannerFailedToLoad;
            m_Banner.Hide();
            _initialised = true;
        }

        public void Show()
        {
            CheckInitialised();
            ShowRequest();
            m_Banner.Show();
            // Set even when no ad has loaded yet; IsVisible stays false until the load callback
            // sets _isLoaded.
            _shown = true;
            OnAdShown.Invoke(this, new AdUnitEventArguments {_AdUnit = AdUnitId});
        }

        public void Hide()
        {
            m_Banner.Hide();
            _shown = false;
        }

        public void Load()
        {
            CheckInitialised();
            _isLoaded = false;

            var request = new AdRequest.Builder()
                            .Build();

            OnAdLoading.Invoke(this, new AdUnitEventArguments {_AdUnit = AdUnitId});
            m_Banner.LoadAd(request);
        }

        public void AdMobBannerLoaded(object sender, EventArgs args)
        {
            _isLoaded = true;
            OnAdLoaded(sender, args);
        }

        public void AdMobBannerClosed(object sender, EventArgs args)
        {
            m_Banner.Hide();
            // _isLoaded is kept, so IsReady stays true after the banner is closed.
            _shown = false;
            OnAdClosed(sender, args);
        }

        public void AdMobBannerFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            _isLoaded = false;
            // Because _shown is cleared, a later successful load still needs a new Show call
            // before IsVisible returns true.
            _shown = false;
            m_Banner.Hide();
            OnAdFailedToLoad(sender, args);
        }

        private AdSize ConvertSize(BannerAdSize adSize)
        {
            switch (adSize)
            {
                case BannerAdSize.SmartBanner:
                    return AdSize.SmartBanner;

                // Every BannerAdSize value other than SmartBanner maps to the standard
                // AdSize.Banner.
                default:
                    return AdSize.Banner;
            }
        }

        public float GetHeightInPixels() => m_Banner.GetHeight();

        public float GetWidthInPixels() => m_Banner.GetWidth();

        public bool IsVisible() => _shown && _isLoaded;
    }
}
