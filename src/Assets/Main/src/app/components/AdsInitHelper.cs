using Assets.Ads.Scriptableobjects;
using Assets.External_Assets.Utils;
using UnityEngine;

namespace Assets.Main.src.app.components
{
    /// <summary>
    /// Sets the ads up at game start (MainContext.Start) and shows the banner, except to players who
    /// bought ad removal: for them ads are disabled and the banner hidden, as when the shop reports
    /// the purchase later.
    /// </summary>
    public static class AdsInitHelper
    {
        public static void InitAds()
        {
            var adsHelper = AdsHelper.Instance;
            if (adsHelper == null)
            {
                Log.Debug("Ads: no AdsHelper in the scene, ads are not set up");
                return;
            }

            // Disabled before the setup, so a banner that loads during it is not shown.
            var adsFree = Purchaser.Instance != null && Purchaser.Instance.IsAdsFree();
            if (adsFree)
            {
                AdsHelper._AdsDisabled = true;
            }

            // Not set up yet: the helper waits to be set up by code, or its own Start has not run.
            if (adsHelper.Banner == null)
            {
                if (adsHelper._IdSettings == null)
                {
                    adsHelper._IdSettings = Resources.Load<AdIdSettings>("AdSettings");
                }

                // Its Start must not set the ads up a second time. Same bundle as its Start would use.
                adsHelper._OverrideInitByCode = true;
                adsHelper.Initialise(adsHelper._Bundle);
            }

            if (adsFree)
            {
                adsHelper.Banner.HideBanner();
            }
            else
            {
                adsHelper.Banner.ShowBanner();
            }
        }
    }
}
