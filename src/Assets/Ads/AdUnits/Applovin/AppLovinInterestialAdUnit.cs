/*
 * Wraps the AppLovin engine from the factory as an interstitial ad unit. Show, IsReady and Load
 * call the engine directly and raise this unit's events around those calls. Plugin notifications
 * arrive later as text names through _OnAdApplovin, which turns them into the load, open and close
 * events. SetupUnit must run before IsReady, Show or Load, since those go through
 * CheckInitialised.
 */
using System;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;

namespace Assets.Ads.AdUnits.Applovin
{
    public class AppLovinInterestialAdUnit : AdUnit, IInterstitialUnit
    {
        private readonly IAppLovinAdEngine _appLovinAdEngine;

        /// <summary>
        /// Each private event starts with an empty delegate, so it can be invoked directly without
        /// a null check even when nobody has subscribed.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> _OnAdFailedToLoad = delegate {};
        event EventHandler<EventArgs> _OnAdLoaded = delegate {};
        event EventHandler<EventArgs> _OnAdOpening = delegate {};
        event EventHandler<EventArgs> _OnAdClosed = delegate {};
        event EventHandler<EventArgs> _OnAdLeavingApplication = delegate {};
        event EventHandler<AdUnitEventArguments> _OnAdShown = delegate {};
        event EventHandler<AdUnitEventArguments> _OnAdLoading = delegate {};
        
        public AppLovinInterestialAdUnit(SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base(adUnitId)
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
            return _appLovinAdEngine.HasPreloadedInterstitial();
        }

        /// <summary>
        /// These public accessors only forward add and remove to the matching private event fields
        /// above.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { _OnAdFailedToLoad += value; } remove { _OnAdFailedToLoad -= value; } }
        public event EventHandler<EventArgs> OnAdLoaded { add { _OnAdLoaded += value; } remove { _OnAdLoaded -= value; } }
        public event EventHandler<EventArgs> OnAdOpening { add { _OnAdOpening += value; } remove { _OnAdOpening -= value; } }
        public event EventHandler<EventArgs> OnAdClosed { add { _OnAdClosed += value; } remove { _OnAdClosed -= value; } }
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { _OnAdLeavingApplication += value; } remove { _OnAdLeavingApplication -= value; } }
        public event EventHandler<AdUnitEventArguments> OnAdShown { add { _OnAdShown += value; } remove { _OnAdShown -= value; } }
        public event EventHandler<AdUnitEventArguments> OnAdLoading { add { _OnAdLoading += value; } remove { _OnAdLoading -= value; } }

        /// <summary>
        /// The setup argument is not read. The only effect is marking the unit initialised for the
        /// CheckInitialised calls in IsReady and Load.
        /// </summary>
        public void SetupUnit(InterestialAdUnitSetup setup)
        {
            _initialised = true;
        }

        // The plugin's interstitial events, which reach AdsHelper's listener object.
        public void _OnAdApplovin(string eventName)
        {
            // Names are matched by substring in this order, and a name with none of the four
            // markers raises nothing. A failed load passes the whole event name on as the message.
            if (eventName.Contains("LOADEDINTER")) {
                _OnAdLoaded(this, EventArgs.Empty);
            } else if (eventName.Contains("LOADINTERFAILED")) {
                _OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = eventName });
            } else if (eventName.Contains("DISPLAYEDINTER")) {
                _OnAdOpening(this, EventArgs.Empty);
            } else if (eventName.Contains("HIDDENINTER")) {
                _OnAdClosed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// ShowRequest runs first on every attempt. If nothing is preloaded, the unit starts a
        /// preload and returns false instead of waiting.
        /// </summary>
        public bool Show()
        {
            ShowRequest();

            if (IsReady())
            {
                _appLovinAdEngine.ShowInterstitial();
                // OnAdShown is raised right after the show request, not from a plugin callback.
                // OnAdOpening follows only when DISPLAYEDINTER reaches _OnAdApplovin.
                _OnAdShown(this, new AdUnitEventArguments { _AdUnit = AdUnitId });
                return true;
            }
            
            Load();

            return false;
        }
        public void Load()
        {
            CheckInitialised();
            // OnAdLoading is raised before the preload request. The result comes back through
            // _OnAdApplovin as LOADEDINTER or LOADINTERFAILED.
            _OnAdLoading(this, new AdUnitEventArguments { _AdUnit = AdUnitId });
            _appLovinAdEngine.PreloadInterstitial();
        }
    }
}
