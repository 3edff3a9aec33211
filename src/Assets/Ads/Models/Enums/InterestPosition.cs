/*
 * Named positions for Interest ads, implicitly numbered from Basic 0 to MenuShow 4.
 */
namespace Assets.Ads.Models.Enums
{
    public enum InterestPosition
    {
        Basic,
        ExitGame,
        InGame,
        Test,
        MenuShow
    }
}
