/*
 * Unity Ads settings add a key that defaults to "DEFAULT". The constructor sets Network to Unity,
 * and Clone copies the key and deep copies of the units.
 */
using System;
using Assets.Ads.Models.Enums;

namespace Assets.Ads.Models.Newtworks
{
    [Serializable]
    public class UnityAdsSettings : AdNetworkSettings
    {
        public string UnityKey = "DEFAULT";

        public UnityAdsSettings()
        {
            Network = AdNetwork.Unity;
        }

        public UnityAdsSettings Clone()
        {
            return new UnityAdsSettings()
            {
                UnityKey = UnityKey,
                AdUnits = CloneUnits()
                
            };
        }
    }
}
