/*
 * Zone kinds with implicit values: Interstitial 0, Banner 1, Native 2.
 */
namespace AdColony
{
    public enum AdZoneType
    {
        AdColonyZoneTypeInterstitial,
        AdColonyZoneTypeBanner,
        AdColonyZoneTypeNative
    }
}
