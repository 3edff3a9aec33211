/*
 * Common event and readiness surface shared by every ad kind. Load failure carries Google Mobile
 * Ads error arguments, and the platform-level events carry plain EventArgs. The loading, shown and
 * show-request events carry AdUnitEventArguments.
 */
using System;
using Assets.Ads.Models;
using GoogleMobileAds.Api;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces {
    /// <summary>
    ///     Generic interface for ads.
    /// </summary>
    public interface IAd {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;
        event EventHandler<AdUnitEventArguments> OnAdLoading;
        event EventHandler<AdUnitEventArguments> OnAdShown;
        event EventHandler<AdUnitEventArguments> OnShowRequest;
        
        bool IsReady();
    }
}
