/*
 * Two IAP engagement kinds: end card as 0 and overlay as 1.
 */
namespace AdColony
{
    public enum AdsIAPEngagementType
    {
        AdColonyIAPEngagementEndCard = 0,
        AdColonyIAPEngagementOverlay = 1
    }
}
