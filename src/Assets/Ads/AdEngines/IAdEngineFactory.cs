/*
 * Declares one getter for each ad engine interface: AppLovin, AdColony, Unity and three AdMob
 * engines.
 */
namespace Assets.Ads.AdEngines
{
    public interface IAdEngineFactory
    {
        IAppLovinAdEngine GetAppLovin();
        IAdColonyAdEngine GetAdColony();
        IUnityAdEngine GetUnity();
        IAdMobBannerAdEngine GetAdMobBanner();
        IAdMobInterestAdEngine GetAdMobInterest();
        IAdMobRewardedVideoAdEngine GetAdMobRewardedVideo();
    }
}
