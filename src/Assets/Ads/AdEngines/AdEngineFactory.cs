/*
 * Hands each ad unit the engine that calls its network's SDK. Every call makes a new engine: an
 * AdMob interstitial or banner engine holds its own SDK ad object, and the rewarded video and
 * AdColony engines subscribe to shared SDK events once per engine.
 */
namespace Assets.Ads.AdEngines
{
    public class AdEngineFactory : IAdEngineFactory
    {
        public IAppLovinAdEngine GetAppLovin()
        {
            return new AppLovinAdEngine();
        }

        public IAdColonyAdEngine GetAdColony()
        {
            return new AdColonyAdEngine();
        }

        public IUnityAdEngine GetUnity()
        {
            return new UnityAdEngine();
        }

        public IAdMobBannerAdEngine GetAdMobBanner()
        {
            return new AdMobBannerAdEngine();
        }

        public IAdMobInterestAdEngine GetAdMobInterest()
        {
            return new AdMobInterestialAdEngine();
        }

        public IAdMobRewardedVideoAdEngine GetAdMobRewardedVideo()
        {
            return new AdMobRewardedVideoAdEngine();
        }
    }
}
