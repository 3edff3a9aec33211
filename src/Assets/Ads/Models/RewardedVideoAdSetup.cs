/*
 * Rewarded video unit setup that adds nothing beyond the inherited AdUnitId.
 */
namespace Assets.Ads.Models
{
    public class RewardedVideoAdSetup : AdUnitSetup
    {
    }
} 
