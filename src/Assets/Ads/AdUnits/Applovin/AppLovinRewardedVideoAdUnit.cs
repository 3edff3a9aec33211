/*
 * Wraps the AppLovin engine's rewarded interstitial as a rewarded-video unit that reports to a
 * caller-supplied callback whether a reward was earned. Show stores the callback and starts
 * playback. Plugin event names then arrive at _OnVideoResultAdApplovin, which records reward
 * approval, delivers the result on hide and reloads. The same handler retries failed loads up to a
 * fixed limit. SetupUnit must run before Show or Load, since both go through CheckInitialised.
 */
using System;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;

namespace Assets.Ads.AdUnits.Applovin
{
    public class AppLovinRewardedVideoAdUnit : AdUnit, IRewardedVideoUnit
    {
        private readonly IAppLovinAdEngine _appLovinAdEngine;
        /// <summary>
        /// Holds the callback from the latest successful Show. It is invoked when HIDDENREWARDED
        /// arrives.
        /// </summary>
        Action<bool>             SIGNAL_VIDEO_RESAULT;
        public const  int        LOAD_RETRY = 10;
        /// <summary>
        /// Counts automatic reloads after failures. It is reset to zero when an ad is shown or
        /// hidden.
        /// </summary>
        private       int        m_loads;
        /// <summary>
        /// Cleared on Show and again after the callback runs, so an approval never carries over
        /// into the next view.
        /// </summary>
        private       bool       m_rewardApproved;
        event EventHandler<AdFailedToLoadEventArgs> _OnAdFailedToLoad = delegate {};
        event EventHandler<EventArgs> _OnAdLoaded = delegate {};
        event EventHandler<EventArgs> _OnAdOpening = delegate {};
        event EventHandler<EventArgs> _OnAdClosed = delegate {};
        event EventHandler<EventArgs> _OnAdLeavingApplication = delegate {};
        event EventHandler<AdUnitEventArguments> _OnAdShown = delegate {};
        event EventHandler<AdUnitEventArguments> _OnAdLoading = delegate {};
        
        public AppLovinRewardedVideoAdUnit(SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base(adUnitId)
        {
            _appLovinAdEngine = adEngineFactory.GetAppLovin();
        }

        public string GetUnitId()
        {
            return string.Empty;
        }

        public bool IsReady()
        {
            CheckInitialised();
            return _appLovinAdEngine.IsIncentInterstitialReady();
        }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { _OnAdFailedToLoad += value; } remove { _OnAdFailedToLoad -= value; } }
        public event EventHandler<EventArgs> OnAdLoaded { add { _OnAdLoaded += value; } remove { _OnAdLoaded -= value; } }
        public event EventHandler<EventArgs> OnAdOpening { add { _OnAdOpening += value; } remove { _OnAdOpening -= value; } }
        public event EventHandler<EventArgs> OnAdClosed { add { _OnAdClosed += value; } remove { _OnAdClosed -= value; } }
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { _OnAdLeavingApplication += value; } remove { _OnAdLeavingApplication -= value; } }
        public event EventHandler<AdUnitEventArguments> OnAdShown { add { _OnAdShown += value; } remove { _OnAdShown -= value; } }
        public event EventHandler<AdUnitEventArguments> OnAdLoading { add { _OnAdLoading += value; } remove { _OnAdLoading -= value; } }

        /// <summary>
        /// The setup argument is not read. This only marks the unit initialised.
        /// </summary>
        public void SetupUnit(RewardedVideoAdSetup setup)
        {
            _initialised = true;
        }

		public void _OnVideoResultAdApplovin(string eventName)
        {
            // An approval only sets the flag; the result is delivered when the ad is hidden.
            if (eventName.Contains ("REWARDAPPROVEDINFO")) {
                m_rewardApproved = true;
            } else if (eventName.Contains ("HIDDENREWARDED")) {
                // On hide the retry counter is reset, the flag is passed to the callback and
                // cleared, and the next ad is loaded. For example, approval then hide passes true,
                // while hide alone passes false.
                m_loads = 0;
                SIGNAL_VIDEO_RESAULT (m_rewardApproved);
                m_rewardApproved = false;
                Load ();
            } else if (eventName.Contains ("LOADREWARDEDFAILED")) {
                // The check is <=, so failures seen at counts 0 through 10 each trigger a reload.
                // After 11 failed retries the count is 11 and loading stops until a show or hide
                // resets it.
                if (m_loads <= LOAD_RETRY) {
                    m_loads++;
                    Load ();
                }
            }
        }
        /// <summary>
        /// The callback is stored only when an ad is ready. If nothing is ready, a load is started
        /// and false is returned, and that callback is never called.
        /// </summary>
        public bool Show(Action<bool> callback)
        {
            ShowRequest();
            if (IsReady())
            {
                SIGNAL_VIDEO_RESAULT = callback;
                m_rewardApproved = false;
                _appLovinAdEngine.ShowRewardedInterstitial();

                _OnAdShown(this, new AdUnitEventArguments { _AdUnit = AdUnitId });
                m_loads = 0;
                return true;
            }
            else
            {
                Load();
            }

            return false;
        }
        public void Load()
        {
            CheckInitialised();
            // OnAdLoading is raised before the request. Load failures come back through
            // _OnVideoResultAdApplovin, which decides whether to retry.
            _OnAdLoading(this, new AdUnitEventArguments { _AdUnit = AdUnitId });
            _appLovinAdEngine.LoadRewardedInterstitial();
        }
        
    }
}
