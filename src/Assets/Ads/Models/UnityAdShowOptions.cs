/*
 * Wraps one Unity Ads ShowOptions value so it can be passed around as a model.
 */
using UnityEngine.Advertisements;

namespace Assets.Ads.Models
{
    public class UnityAdShowOptions
    {
        public ShowOptions Options;

    }
}
