/*
 * AdMob settings add an AppId. The constructor sets Network to AdMob, and Clone returns a new
 * instance with the same AppId and deep copies of the ad units.
 */
using System;
using Assets.Ads.Models.Enums;

namespace Assets.Ads.Models.Newtworks
{
    [Serializable]
    public class AdMobSettings : AdNetworkSettings
    {
        public string AppId;

        public AdMobSettings()
        {
            Network = AdNetwork.AdMob;
        }

        public AdMobSettings Clone()
        {
            return new AdMobSettings()
            {
                AppId = AppId,
                AdUnits = CloneUnits()
            };
        }
    }
}
