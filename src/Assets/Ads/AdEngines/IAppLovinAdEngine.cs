/*
 * AppLovin engine contract with paired load, readiness and show calls for plain and rewarded
 * interstitials.
 */
namespace Assets.Ads.AdEngines
{
    public interface IAppLovinAdEngine
    {
        bool HasPreloadedInterstitial();
        void ShowInterstitial();
        void PreloadInterstitial();

        bool IsIncentInterstitialReady();
        void ShowRewardedInterstitial();
        void LoadRewardedInterstitial();
    }
}
