/*
 * Two banner size choices: CalsicBanner is 0 and SmartBanner is 1.
 */
namespace Assets.Ads.Models
{
    public enum BannerAdSize
    {
        CalsicBanner,
        SmartBanner,
    }
}
