/*
 * Drives one AdMob interstitial through an engine taken from the factory, and re-raises the
 * engine's events with this unit as sender. Readiness is read from the engine's own loaded state
 * rather than kept here. SetupUnit must run before IsReady or Load. Besides forwarding events, it
 * adds a close handler that requests a new ad whenever the engine reports none loaded. Show
 * displays the ad and returns true when one is ready; otherwise it starts a load and returns
 * false.
 */
using System;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;

namespace Assets.Ads.AdUnits.Admob
{
    public class AdMobInterestialAdUnit : AdUnit, IInterstitialUnit
    {
        /// <summary>
        /// Null until SetupUnit stores the id, so GetUnitId returns null before setup.
        /// </summary>
        private string _interetUnitId;
        private readonly IAdMobInterestAdEngine m_AdmobIterestial;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };

        public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };

        public event EventHandler<AdUnitEventArguments> OnAdLoading = delegate { };

        public AdMobInterestialAdUnit(SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base(adUnitId) =>
            m_AdmobIterestial = adEngineFactory.GetAdMobInterest();

        public string GetUnitId() => _interetUnitId;

        public bool IsReady()
        {
            CheckInitialised();
            return m_AdmobIterestial.IsLoaded();
        }

        public void SetupUnit(InterestialAdUnitSetup setup)
        {
            _interetUnitId = setup.AdUnitId;
            m_AdmobIterestial.Setup(setup.AdUnitId);
            m_AdmobIterestial.OnAdLoaded += (sender, args) => OnAdLoaded.Invoke(this, args);
            m_AdmobIterestial.OnAdFailedToLoad +=
                (sender, args) => OnAdFailedToLoad.Invoke(this, args);
            m_AdmobIterestial.OnAdOpening += (sender, args) => OnAdOpening.Invoke(this, args);
            m_AdmobIterestial.OnAdClosed += (sender, args) => OnAdClosed.Invoke(this, args);
            m_AdmobIterestial.OnAdLeavingApplication +=
                (sender, args) => OnAdLeavingApplication.Invoke(this, args);
            m_AdmobIterestial.OnAdClosed += HandleInterstitialClosed;
            _initialised = true;
        }

        private void HandleInterstitialClosed(object sender, EventArgs e)
        {
            // If the engine reports nothing loaded after a close, a fresh load is requested so the
            // next Show has an ad to display.
            if (IsReady() == false)
            {
                Load();
            }
        }

        public bool Show()
        {
            // Called before the readiness check, so it runs even when Show ends up returning
            // false.
            ShowRequest();
            if (IsReady())
            {
                m_AdmobIterestial.Show();
                OnAdShown.Invoke(this, new AdUnitEventArguments {_AdUnit = AdUnitId});
                return true;
            }

            // When no ad is ready, this requests one and returns false; the caller has to call
            // Show again once OnAdLoaded fires.
            Load();
            return false;
        }

        public void Load()
        {
            CheckInitialised();
            OnAdLoading.Invoke(this, new AdUnitEventArguments {_AdUnit = AdUnitId});
            m_AdmobIterestial.LoadAd(new AdRequest.Builder().Build());
        }
    }
}
