/*
 * Interstitial contract whose Show takes a placement zone and returns a bool.
 */
using Assets.Ads.Models.Enums;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces {
    public interface IInterstitial : IAd {
        bool Show(InterestPosition placementZone);
    }
}
