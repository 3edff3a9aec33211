/*
 * Declares an ad engine contract over AdColony types. It covers interstitial requests per zone
 * with AdOptions, showing or cancelling an InterstitialAd, and reading or setting app options and
 * zones. Events report request results, open, close, expiry, clicks, IAP opportunities, rewards
 * and completed configuration.
 */
using System;
using System.Collections.Generic;

using AdColony;

namespace Assets.Ads.AdEngines
{
    public interface IAdColonyAdEngine
    {
        event Action<InterstitialAd> OnRequestInterstitial;
        event Action<string> OnRequestInterstitialFailedWithZone;
        event Action<InterstitialAd> OnOpened;
        event Action<InterstitialAd> OnClosed;
        event Action<InterstitialAd> OnExpiring;
        event Action<List<Zone>> OnConfigurationCompleted;

        event Action<InterstitialAd> OnClicked;
        event Action<InterstitialAd, string, AdsIAPEngagementType> OnIAPOpportunity;
        /// <summary>
        /// Reward details arrive as untyped string, bool, string and int values.
        /// </summary>
        event Action<string, bool, string, int> OnRewardGranted;

        void RequestInterstitialAd(string zoneId, AdOptions adOptions);
        void ShowAd(InterstitialAd ad);

        void SetAppOptions(AppOptions options);
        AppOptions GetAppOptions();
        Zone GetZone(string zoneId);

        void CancelAd(InterstitialAd ad);
    }
}
