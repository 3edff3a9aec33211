/*
 * Banner unit setup that adds the banner's size and screen position.
 */
namespace Assets.Ads.Models
{
    using Assets.Ads.Models.Enums;

    public class BannerAdUnitSetup : AdUnitSetup
    {
        public BannerAdSize AdSize;
        public AdUnitPosition AdPosition;
    }
} 
