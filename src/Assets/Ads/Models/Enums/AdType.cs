/*
 * Ad format kinds: Banner 0, Interest 1, RewardedVideo 2, by implicit numbering.
 */
namespace Assets.Ads.Models.Enums
{
    public enum AdType
    {
        Banner,
        Interest,
        RewardedVideo
    }
}
