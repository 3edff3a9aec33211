using System;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

namespace Assets.Ads.AdUnits.Unity
{
    /// <summary>
    /// Unity Ads Unit
    /// </summary>
    public class UnityInterestialAdUnit : AdUnit, IInterstitialUnit 
    {
        /// <summary>
        /// Unity Ad Engine
        /// </summary>
        private readonly IUnityAdEngine _unityAdEngine;

        /// <summary>
        /// Unity provided AdID
        /// </summary>
        private string UnityAdId;

        /// <summary>
        /// Triggered when ad has failed to load
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate (object a, AdFailedToLoadEventArgs b) { };

        /// <summary>
        /// Triggered when an ad has loaded
        /// </summary>
        public event EventHandler<EventArgs> OnAdLoaded = delegate (object a, EventArgs b) { };

        /// <summary>
        /// Triggered when an ad is about to open
        /// </summary>
        public event EventHandler<EventArgs> OnAdOpening = delegate (object a, EventArgs b) { };

        /// <summary>
        /// Triggered when an ad has closed
        /// </summary>
        public event EventHandler<EventArgs> OnAdClosed = delegate (object a, EventArgs b) { };

        /// <summary>
        /// Triggered when an ad is leaving application
        /// </summary>
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate (object a, EventArgs b) { };


        /// <summary>
        /// Triggered when an ad has been shown to the user
        /// </summary>
        public event EventHandler<AdUnitEventArguments> OnAdShown = delegate (object a, AdUnitEventArguments b) { };

        /// <summary>
        /// Triggered when an ad is about to load
        /// </summary>
        public event EventHandler<AdUnitEventArguments> OnAdLoading = delegate (object a, AdUnitEventArguments b) { };

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="adUnitId">A type of ad unit</param>
        /// <param name="adEngineFactory">An interface for ad providers</param>
        public UnityInterestialAdUnit(SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) :
            base(adUnitId)
        {
            _unityAdEngine = adEngineFactory.GetUnity();
        }

        /// <summary>
        /// Gets the unit id
        /// </summary>
        /// <returns>The unit's Id</returns>
        public string GetUnitId()
        {
            return UnityAdId;
        }

        /// <summary>
        /// Ads if ready or not
        /// </summary>
        /// <returns>A flag indecating if an ad is ready or not</returns>
        public bool IsReady()
        {
            CheckInitialised();
            return _unityAdEngine.IsReady(UnityAdId);
        }

        /// <summary>
        /// Sets the unit up
        /// </summary>
        /// <param name="setup">Setup data</param>
        public void SetupUnit(InterestialAdUnitSetup setup)
        {
            UnityAdId = setup.AdUnitId;

            _initialised = true;
        }

        /// <summary>
        /// Shows an ad
        /// </summary>
        public bool Show()
        {
            ShowRequest();

            if (IsReady())
            {
                _unityAdEngine.Show(UnityAdId, new UnityAdShowOptions { Options = new ShowOptions { resultCallback = HandleShowResult } });
                return true;
            }
            else
                return false;
        }

        private void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    OnAdShown(this, new AdUnitEventArguments { _AdUnit = AdUnitId });
                    OnAdClosed(this, EventArgs.Empty);
                    break;
                case ShowResult.Skipped:
                    OnAdShown(this, new AdUnitEventArguments { _AdUnit = AdUnitId });
                    OnAdClosed(this, EventArgs.Empty);
                    break;
                case ShowResult.Failed:
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Unity fail to show" });
                    break;
            }
        }

        /// <summary>
        /// Loads an ad unit
        /// </summary>
        public void Load()
        {
            OnAdLoading(this, new AdUnitEventArguments { _AdUnit = AdUnitId });
        }
    }
}
