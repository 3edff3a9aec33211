/*
 * AdMob engine contract adding Setup by unit id, LoadAd and an IsLoaded readiness check.
 */
using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
    public interface IAdMobInterestAdEngine : IAdMobBaseAdEngine
    {
        void Setup(string adUnitId);
        bool IsLoaded();
        void LoadAd(AdRequest request);
    }
}
