/*
 * One list per ad format, each holding names in cascade order; all three start empty rather than
 * null.
 */
using System;
using System.Collections.Generic;

namespace Assets.Ads.Models
{
    [Serializable]
    public class AdsCascadeSettings
    {
        public List<string> BannerCascade  = new List<string>();

        public List<string> InterestCascade = new List<string>();

        public List<string> RewardedVideoCasade = new List<string>();
    }
}
