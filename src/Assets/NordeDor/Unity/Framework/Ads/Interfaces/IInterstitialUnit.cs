/*
 * Per-unit interstitial, set up from InterestialAdUnitSetup, with a bool Show and its unit id.
 */
using Assets.Ads.Models;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces {
    public interface IInterstitialUnit : IAdUnit, IAd {
        void SetupUnit(InterestialAdUnitSetup setup);

        bool Show();

        string GetUnitId();
    }
}
