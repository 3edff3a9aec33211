using System;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

namespace Assets.Ads.AdUnits.Unity
{
    /// <summary>
    /// Rewarded video Ad Unit
    /// </summary>
    public class UnityRewardedVideoAdUnit : AdUnit, IRewardedVideoUnit
    {
        /// <summary>
        /// Unity Ad Engine
        /// </summary>
        private readonly IUnityAdEngine _unityAdEngine;
		
		private Action<bool> SIGNAL_VIDEO_RESAULT;

        /// <summary>
        /// Unity provided Rewarded video id
        /// </summary>
        private string UnityRewardedVideoId;

        /// <summary>
        /// Returns the unit id
        /// </summary>
        /// <returns>Unit Id</returns>
        public string GetUnitId()
        {
            return UnityRewardedVideoId;
        }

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
        public UnityRewardedVideoAdUnit(SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) :
            base(adUnitId)
        {
            _unityAdEngine = adEngineFactory.GetUnity();
        }

        /// <summary>
        /// Ads if ready or not
        /// </summary>
        /// <returns>A flag indecating if an ad is ready or not</returns>
        public bool IsReady()
        {
            CheckInitialised();
            return _unityAdEngine.IsReady(UnityRewardedVideoId);
        }

        /// <summary>
        /// Sets the unit up
        /// </summary>
        /// <param name="setup">Setup data</param>
        public void SetupUnit(RewardedVideoAdSetup setup)
        {
            UnityRewardedVideoId = setup.AdUnitId;

            _initialised = true;
        }

        private void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    SIGNAL_VIDEO_RESAULT(true);
                    OnAdClosed(this, EventArgs.Empty);
                    break;
                case ShowResult.Skipped:
                    SIGNAL_VIDEO_RESAULT(false);
                    OnAdClosed(this, EventArgs.Empty);
                    break;
                case ShowResult.Failed:
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
                    break;
            }
        }

        /// <summary>
        /// Shows an ad
        /// </summary>
        public bool Show(Action<bool>callback)
        {
            ShowRequest();
			
			SIGNAL_VIDEO_RESAULT = callback;

            if (IsReady())
            {
                _unityAdEngine.Show(UnityRewardedVideoId, new UnityAdShowOptions { Options = new ShowOptions { resultCallback = HandleShowResult } });
                OnAdShown(this, new AdUnitEventArguments { _AdUnit = AdUnitId });
                return true;
            }
            else
                return false;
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
