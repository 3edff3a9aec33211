using System;
using AdColony;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;

namespace Assets.Ads.AdUnits.Adcolony
{
    /// <summary>
    ///     Ad colony RewardedVideo object to manage ad unit
    /// </summary>
    public class AdColonyRewardedVideoAdUnit : AdUnit, IRewardedVideoUnit
    {
        private readonly IAdColonyAdEngine _adColonyEngine;
        private string RewardedVidoeZoneId; 
        private InterstitialAd _ad;
        private Action<bool> SIGNAL_VIDEO_RESAULT;

        public AdColonyRewardedVideoAdUnit(SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base(adUnitId)
        {
            _adColonyEngine = adEngineFactory.GetAdColony();
        }

        /// <summary>
        /// Returns Ad Unit ID for the unit
        /// </summary>
        /// <returns></returns>
        public string GetUnitId()
        {
            return RewardedVidoeZoneId;
        }

        /// <summary>
        /// Returns is its ready
        /// </summary>
        /// <returns></returns>
        public bool IsReady()
        {
            CheckInitialised();

            return _ad != null && !_ad.Expired;
        }

        /// <summary>
        /// Event raised when ad failed to load
        /// </summary>
        public event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };

        /// <summary>
        /// Event raised when ad loaded
        /// </summary>
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };

        /// <summary>
        /// Event raised when ad opened on screen
        /// </summary>
        public event EventHandler<EventArgs> OnAdOpening = delegate { };

        /// <summary>
        /// When ad closed
        /// </summary>
        public event EventHandler<EventArgs> OnAdClosed = delegate { };

        /// <summary>
        /// When ad leave application
        /// </summary>
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };

        /// <summary>
        /// Event raised when ad show start
        /// </summary>
        public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };

        /// <summary>
        /// Event to be raised when ad loading is requested
        /// </summary>
        public event EventHandler<AdUnitEventArguments> OnAdLoading = delegate { };

        /// <summary>
        /// Request to show ad ad
        /// </summary>
        /// <returns></returns>
        public bool Show(Action<bool> callback)
        {
            CheckInitialised();
            ShowRequest();

            if (IsReady())
            {
                SIGNAL_VIDEO_RESAULT = callback;
                _adColonyEngine.ShowAd(_ad);
                _ad = null;
                OnAdShown(this, new AdUnitEventArguments() { _AdUnit = AdUnitId});
                return true;
            }

            Load();
            return false;
        }

        /// <summary>
        /// Setup adunit
        /// </summary>
        /// <param name="setup"></param>
        public void SetupUnit(RewardedVideoAdSetup setup)
        {
            RewardedVidoeZoneId = setup.AdUnitId;

            _adColonyEngine.OnRequestInterstitialFailedWithZone += FailedToload;
            _adColonyEngine.OnRequestInterstitial += RequestInterestialLoaded;
            _adColonyEngine.OnExpiring += RequestInterestialExpiring;
            _adColonyEngine.OnOpened += ad => { if (ad.ZoneId == RewardedVidoeZoneId) OnAdOpening(this, new EventArgs()); };
            _adColonyEngine.OnClosed += ad => { if (ad.ZoneId == RewardedVidoeZoneId) OnAdClosed(this, new EventArgs()); };
            _adColonyEngine.OnRewardGranted += OnVideoResultAdColony;

            _initialised = true;
        }

        /// <summary>
        /// On ad loaded
        /// </summary>
        /// <param name="ad"></param>
        private void RequestInterestialLoaded(InterstitialAd ad)
        {
            if (ad.ZoneId == RewardedVidoeZoneId)
            {
                _ad = ad;
                OnAdLoaded(this, new EventArgs());
            }
        }

        /// <summary>
        /// On ad expiring, load a new one
        /// </summary>
        /// <param name="ad"></param>
        private void RequestInterestialExpiring(InterstitialAd ad)
        {
            if (ad.ZoneId == RewardedVidoeZoneId)
                Load();
        }

        /// <summary>
        /// On ad failed to load
        /// </summary>
        /// <param name="zoneId"></param>
        public void FailedToload(string zoneId)
        {
            if (zoneId == RewardedVidoeZoneId)
                OnAdFailedToLoad(this, new GoogleMobileAds.Api.AdFailedToLoadEventArgs() { Message = "Adcolony fail " + zoneId });
        }

        private void OnVideoResultAdColony(string zoneId, bool success, string name, int amount)
        {
            if (zoneId == RewardedVidoeZoneId)
            {
                SIGNAL_VIDEO_RESAULT(success);
            }
        }

        /// <summary>
        /// Requets load ad
        /// </summary>
        public void Load()
        {
            CheckInitialised();
            OnAdLoading(this, new AdUnitEventArguments() { _AdUnit = AdUnitId });

            _adColonyEngine.RequestInterstitialAd(RewardedVidoeZoneId, new AdOptions() { ShowPostPopup = true });
        }
    }
}
