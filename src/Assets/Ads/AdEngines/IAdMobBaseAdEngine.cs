/*
 * Shared AdMob engine contract: Show and Destroy, plus load, failure, open, close and
 * leave-application events using the Google Mobile Ads argument types.
 */
using System;

using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
    public interface IAdMobBaseAdEngine
    {
        void Show();
        void Destroy();

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;
    }
}
