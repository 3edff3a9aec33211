/*
 * Rewarded video engine contract; the unit id goes to LoadAd rather than Setup, and OnAdRewarded
 * carries a Reward.
 */
using System;

using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
    public interface IAdMobRewardedVideoAdEngine : IAdMobBaseAdEngine
    {
        void Setup();
        void LoadAd(AdRequest request, string adUnit);
        bool IsLoaded();
        event EventHandler<Reward> OnAdRewarded;
    }
}
