/*
 * Four ad networks with implicit values, from Unity 0 to AppLovin 3.
 */
namespace Assets.Ads.Models.Enums
{
    public enum AdNetwork
    {
        Unity,
        AdColony,
        AdMob,
        AppLovin
    }
}
