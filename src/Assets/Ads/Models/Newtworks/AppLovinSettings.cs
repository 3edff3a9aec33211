/*
 * AppLovin settings add a key. The constructor sets Network to AppLovin, and Clone returns a new
 * instance carrying the same key and deep copies of the ad units.
 */
using System;
using Assets.Ads.Models.Enums;

namespace Assets.Ads.Models.Newtworks
{
      [Serializable]
      public class AppLovinSettings : AdNetworkSettings
      {
          public string AppLovinKey;

          public AppLovinSettings()
          {
              Network = AdNetwork.AppLovin;
          }

          public AppLovinSettings Clone()
          {
              return new AppLovinSettings()
              {
                  AppLovinKey = AppLovinKey,
                  AdUnits = CloneUnits()
              };
          }
      }
}
