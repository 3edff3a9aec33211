/*
 * Maps a configured ad unit to a concrete network-specific unit object. CreateUnit picks a builder
 * by the unit's ad type, and that builder picks a class by the unit's network, passing the same
 * unit description and engine factory to its constructor. A network with no case gives null, and
 * an unmatched ad type gives default(T), so callers must handle an empty result.
 */
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.Ads.Models.Enums;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;

namespace Assets.Ads
{
    /// <summary>
    /// A factory class that creates Ads units for our bare bones ad-handler, primarily the instantiation
    /// of ad-units in this assembly.
    /// </summary>
    public static class AdUnitFactory
    {
        /// <summary>
        /// T must be assignable from the interface that the chosen builder returns, such as
        /// IInterstitialUnit for an Interest unit, because the result is cast to T.
        /// </summary>
        public static T CreateUnit<T>(SpecificAdUnit adUnit, IAdEngineFactory adEngineFactory) where T : IAdUnit
        {
           
            switch (adUnit.Type)
            {
                case AdType.Banner:
                    return (T) CreateBannerUnit(adUnit, adEngineFactory);
                // The Interest type is served by the interstitial builder.
                case AdType.Interest:
                    return (T) CreateInterestialUnit(adUnit, adEngineFactory);
                case AdType.RewardedVideo:
                    return (T) CreateRewardedVideoUnit(adUnit, adEngineFactory);
            }

            // Reached for any ad type without a case, and this is null when T is a reference type.
            return default(T);
        }

        /// <summary>
        /// Four networks are handled: AdMob, AdColony, AppLovin and Unity. Any other network leaves
        /// the result null.
        /// </summary>
        public static IInterstitialUnit CreateInterestialUnit(SpecificAdUnit adUnit, IAdEngineFactory adEngineFactory)
        {
            IInterstitialUnit interUnit = null;

            switch (adUnit.Network)
            {
                case AdNetwork.AdMob:
                    interUnit = new AdUnits.Admob.AdMobInterestialAdUnit(adUnit,adEngineFactory);
                    break;
                case AdNetwork.AdColony:
                    interUnit = new AdUnits.Adcolony.AdColonyInterestialAdUnit(adUnit,adEngineFactory);
                    break;
                case AdNetwork.AppLovin:
                   interUnit = new AdUnits.Applovin.AppLovinInterestialAdUnit(adUnit,adEngineFactory);
                    break;
		      case AdNetwork.Unity:
		            interUnit = new AdUnits.Unity.UnityInterestialAdUnit(adUnit, adEngineFactory);
		            break;
            }

            return interUnit;
        }

        /// <summary>
        /// Only AdMob has a banner class, so a banner unit for any other network comes back null.
        /// </summary>
        public static IBannerUnit CreateBannerUnit(SpecificAdUnit adUnit, IAdEngineFactory adEngineFactory)
        {
            IBannerUnit unit = null;
            switch (adUnit.Network)
            {
                case AdNetwork.AdMob:
                    unit = new AdUnits.Admob.AdMobBannerAdUnit(adUnit,adEngineFactory);
                    break;            
            }

            return unit;
        }

        /// <summary>
        /// Covers the same four networks as the interstitial builder, and any other network yields
        /// null.
        /// </summary>
        public static IRewardedVideoUnit CreateRewardedVideoUnit(SpecificAdUnit adUnit, IAdEngineFactory adEngineFactory)
        {
            var rewardUnit = (IRewardedVideoUnit) null;

            switch (adUnit.Network)
            {
                case AdNetwork.AdMob:
                    rewardUnit= new AdUnits.Admob.AdMobRewardedVideoAdUnit(adUnit,adEngineFactory);
                    break;
                case AdNetwork.AppLovin:
                    rewardUnit = new AdUnits.Applovin.AppLovinRewardedVideoAdUnit(adUnit,adEngineFactory);
                    break;
                case AdNetwork.AdColony:
                    rewardUnit = new AdUnits.Adcolony.AdColonyRewardedVideoAdUnit(adUnit,adEngineFactory);
                    break;
		      case AdNetwork.Unity:
		            rewardUnit = new AdUnits.Unity.UnityRewardedVideoAdUnit(adUnit, adEngineFactory);
		            break;
            }

            return rewardUnit;
        }
    }
}
