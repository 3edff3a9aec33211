/*
 * Banner engine contract adding Setup with unit, size and position, LoadAd, Hide and size getters.
 */
using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
    public interface IAdMobBannerAdEngine : IAdMobBaseAdEngine
    {
        void Setup(string adUnitId, AdSize adSize, AdPosition position);
        void LoadAd(AdRequest request);
        void Hide();
        float GetHeight();
        float GetWidth();
    }
}
