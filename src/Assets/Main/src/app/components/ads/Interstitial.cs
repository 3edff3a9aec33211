/*
 * Shows interstitial ads by trying fixed providers in turn: AdMob floor, Unity, AppLovin, AdMob,
 * then AdColony. Show picks a time limit from the InterestPosition and calls OnShowRequest when
 * the UNIQ_TIME_ID2 check passes. It tries the providers only when the UNIQ_TIME_ID check passes
 * and ShowConsitions is true. Each provider's Show helper checks readiness and shows the ad if it
 * is ready. When a provider fails, Show calls that provider's Load method before trying the next
 * one, and a successful show goes through InterestShown, which sets UNIQ_TIME_ID expired.
 */
namespace Assets.Main.src.app.components.ads
{
    using System;
    using Assets.Ads;
    using Assets.Ads.Models;
    using Assets.Ads.Models.Enums;
    using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
    using GoogleMobileAds.Api;
    using UnityEngine.Advertisements;

    public class Interstitial : Ad, IInterstitial
    {
        private InterstitialAd m_AdmobIterestial;
        private InterstitialAd m_AdmobIterestialFloor;
        private AdColony.InterstitialAd _adColonyInterest;

        public static string APPLOVIN = "applovin";
        public static string ADMOB = "admob";
        public static string ADMOB_FLOOR = "admobFloor";
        public static string UNITY = "unity";
        public static string ADCOLONY = "adcolony";
        private const string UNIQ_TIME_ID = "sanceInTimeId";
        private const string UNIQ_TIME_ID2 = "sanceInTimeId2";

        /// <summary>
        /// Must be true for Show to try any provider. Show itself never sets it.
        /// </summary>
        public bool ShowConsitions;

        /// <summary>
        /// Each event starts with an empty handler, so it can be raised with no subscribers.
        /// Because these events are declared new, code that subscribes through an Ad-typed
        /// reference reaches Ad's member rather than these.
        /// </summary>
        public new event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
        public new event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public new event EventHandler<EventArgs> OnAdOpening = delegate { };
        public new event EventHandler<EventArgs> OnAdClosed = delegate { };
        public new event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };
        public new event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };
        public new event EventHandler<AdUnitEventArguments> OnShowRequest = delegate { };
        public new event EventHandler<AdUnitEventArguments> OnAdLoading = delegate { };

        public override bool IsReady()
        {
            return false;
        }

        public bool Show(InterestPosition placementZone)
        {
            if (this.AdsDisabled)
            {
                return false;
            }

            // Time limit by placement: MenuShow and InGame use 60, ExitGame uses 40, Test uses 5,
            // and any other placement uses 70. For example, ExitGame passes 40 to both checks
            // below.
            float timeConstraint = 70;
            if (placementZone == InterestPosition.MenuShow || placementZone == InterestPosition.InGame)
            {
                timeConstraint = 60;
            }

            if (placementZone == InterestPosition.ExitGame)
            {
                timeConstraint = 40;
            }

            if (placementZone == InterestPosition.Test)
            {
                timeConstraint = 5;
            }

            // This is raised before and independently of the display check, so a request can be
            // signalled even when no ad ends up shown.
            if (SanceInTime.Check(UNIQ_TIME_ID2, timeConstraint, 1f, false))
            {
                OnShowRequest(this, new AdUnitEventArguments());
            }

            // SanceInTime.Check is evaluated before ShowConsitions, so the check still runs when
            // ShowConsitions is false.
            if (SanceInTime.Check(UNIQ_TIME_ID, timeConstraint, 1f, true) && ShowConsitions)
            {
                // The first provider whose Show returns true wins, and the providers after it are
                // neither shown nor loaded.
                var result = ShowAdMobFloor();
                if (result)
                {
                    InterestShown("AdMobFloor");
                    return true;
                }

                LoadAdMobFloor();
                result = ShowUnity();
                if (result)
                {
                    InterestShown("Unity");
                    return true;
                }
                LoadUnity();
                result = ShowApplovin();
                if (result)
                {
                    InterestShown("Applovin");
                    return true;
                }
                LoadApplovin();
                result = ShowAdMob();
                if (result)
                {
                    InterestShown("AdMob");
                    return true;
                }
                LoadAdMob();
                result = ShowAdColony();
                if (result)
                {
                    InterestShown("AdColony");
                    return true;
                }

                // Reaching here means no provider showed an ad: false is returned and UNIQ_TIME_ID
                // is not expired.
                LoadAdColony();
                return false;
            }

            return false;
        }

        private void InterestShown(string provider)
        {
            SanceInTime.SetExpired(UNIQ_TIME_ID);
        }
       
        /// <summary>
        /// The AdMob readiness helpers call methods on m_AdmobIterestial and
        /// m_AdmobIterestialFloor, so those fields must be non-null before Show reaches them.
        /// </summary>
        private bool IsAdMobReady()
        {
            return m_AdmobIterestial.IsLoaded();
        }

        private bool IsAdMobFloorReady()
        {
            return m_AdmobIterestialFloor.IsLoaded();
        }

        private bool IsApplovinReady()
        {
            return AppLovin.HasPreloadedInterstitial();
        }

        /// <summary>
        /// AdColony counts as ready only when an ad object is held and that ad has not expired.
        /// </summary>
        private bool IsAdColonyReady()
        {
            return _adColonyInterest != null && !_adColonyInterest.Expired;
        }

        private bool IsUnityReady()
        {
            return false;
        }
        #region AdMob

        /// <summary>
        /// Shows the ad when it is loaded; otherwise it starts a new AdMob load with a default
        /// AdRequest and reports false.
        /// </summary>
        private bool ShowAdMob()
        {
            if (this.IsAdMobReady())
            {
                this.m_AdmobIterestial.Show();
                return true;
            }

            this.LoadAdMob();
            return false;
        }

        private void LoadAdMob()
        {
            this.m_AdmobIterestial.LoadAd(new AdRequest.Builder().Build());
        }


        private void LoadAdMobFloor()
        {
            this.m_AdmobIterestialFloor.LoadAd(new AdRequest.Builder().Build());
        }

        private void HandleInterstitialClosed(object sender, EventArgs e)
        {
            if (!this.IsAdMobReady())
            {
            }
        }

        private void HandleInterstitialFloorClosed(object sender, EventArgs e)
        {
            if (!this.IsAdMobFloorReady())
            {
            }
        }

        /// <summary>
        /// Follows the same pattern as ShowAdMob, but for the floor interstitial.
        /// </summary>
        private bool ShowAdMobFloor()
        {
            if (this.IsAdMobFloorReady())
            {
                this.m_AdmobIterestialFloor.Show();
                return true;
            }

            this.LoadAdMobFloor();
            return false;
        }

        #endregion

        #region Applovin
        /// <summary>
        /// Uses the static AppLovin plugin API: it shows a preloaded interstitial, or asks for one
        /// to be preloaded and reports false.
        /// </summary>
        private bool ShowApplovin()
        {
            if (this.IsApplovinReady())
            {
                AppLovin.ShowInterstitial();
                return true;
            }

            this.LoadApplovin();
            return false;
        }

        private void LoadApplovin()
        {
            AppLovin.PreloadInterstitial();
        }
        #endregion

        #region AdColony

        /// <summary>
        /// Unlike the other helpers, this does not request a load when the ad is not ready.
        /// </summary>
        private bool ShowAdColony()
        {
            if (this.IsAdColonyReady())
            {
                AdColony.Ads.ShowAd(this._adColonyInterest);
                return true;
            }

            return false;
        }

        private void LoadAdColony()
        {
        }
        #endregion

        #region Unity

        private void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    break;
                case ShowResult.Skipped:
                    break;
                case ShowResult.Failed:
                    break;
            }
        }

        private bool ShowUnity()
        {
            if (IsUnityReady())
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                return true;
            }

            return false;
        }

        private void LoadUnity()
        {
        }
        #endregion
    }
}
