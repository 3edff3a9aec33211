// The old Banner (components/ads/Banner.cs) imports Assets.Ads.Interfaces; the ad interfaces it uses
// live in Assets.NordeDor.Unity.Framework.Ads.Interfaces, so this namespace holds nothing.
namespace Assets.Ads.Interfaces
{
}
