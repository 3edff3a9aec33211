/*
 * Platform client contract for a native express ad view. It creates the view at a position, loads
 * or preloads requests, and shows, hides and destroys it. Events report loading, failure, opening,
 * closing and leaving the app.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface INativeExpressAdClient
    {
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);
        /// <summary>
        /// Same as the overload above, with an added vertical margin Ymargin.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position, int Ymargin);
        void LoadAd(AdRequest request);
        void PreloadAd(AdRequest request);
        void ShowNativeExpressAdView();
        void HideNativeExpressAdView();
        void DestroyNativeExpressAdView();
    }
}
