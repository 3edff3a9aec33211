/*
 * AdColony settings add a version and a key to the shared unit list, and the constructor sets
 * Network to AdColony. Clone copies the version, the key and deep copies of the units into a new
 * instance.
 */
using System;
using Assets.Ads.Models.Enums;

namespace Assets.Ads.Models.Newtworks
{
    [Serializable]
    public class AdColonySettings : AdNetworkSettings
    {
        /// <summary>
        /// Format template with a single {0} placeholder followed by fixed store text.
        /// </summary>
        public const string SetupVersionStringTemplate = "version:{0},store:google";
        public string Version;
        public string AdColonyKey;

        public AdColonySettings()
        {
            Network = AdNetwork.AdColony;
        }

        public AdColonySettings Clone()
        {
            return new AdColonySettings()
            {
                Version = Version,
                AdColonyKey = AdColonyKey,
                AdUnits = CloneUnits(),
            };
        }
    }
}
