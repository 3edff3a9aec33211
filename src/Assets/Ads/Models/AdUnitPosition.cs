namespace Assets.Ads.Models
{
    /// <summary>
    /// Where a banner sits on screen. The AdMob banner unit casts it to GoogleMobileAds.Api.AdPosition,
    /// so each value has the number of the AdPosition value of the same name.
    /// </summary>
    public enum AdUnitPosition
    {
        Bottom = 1,
    }
}
