/*
 * Base setup for an ad unit, holding only its unit id.
 */
namespace Assets.Ads.Models
{
    public class AdUnitSetup
    {
        public string AdUnitId;
    }
} 
