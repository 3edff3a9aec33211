/*
 * Wraps a Google Mobile Ads BannerView so callers can show and hide a banner and read its pixel
 * size. ShowBanner is the entry point: it returns early when ads are disabled, requests an ad if
 * none is loaded, then shows the view. The load callback sets the loaded flag and the shared
 * static visibility flag, and the close callback clears the loaded flag. Static helpers pick
 * banner limits and heights from the screen size, scaled by the dpi divided by 160 and rounded.
 */
using System;
using Assets.Ads;
using Assets.Ads.Interfaces;
using Assets.Ads.Models;
using GoogleMobileAds.Api;
using UnityEngine;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;

namespace Assets.Main.src.app.components.ads
{
    public class Banner : Ad, IBanner
    {
        private BannerView m_Banner;
        /// <summary>
        /// Set false before each load request and on close; set true only in the load callback.
        /// </summary>
        private bool m_BannerLoaded;
        private DateTime m_InitTime;
        private static float m_bannerShift = 0;

        public bool _BannerLoaded
        {
            get
            {
                return m_BannerLoaded;
            }
        }

        /// <summary>
        /// Static, so every Banner instance shares one visibility state; HideBanner clears it.
        /// </summary>
        public static bool _BannerVisibe = false;

        public Banner()
            : base()
        {
            m_InitTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad =
                (a, b) => { };

        public event EventHandler<EventArgs> OnAdLoaded = (a, b) => { };

        public event EventHandler<EventArgs> OnAdOpening = (a, b) => { };

        public event EventHandler<EventArgs> OnAdClosed = (a, b) => { };

        public event EventHandler<EventArgs> OnAdLeavingApplication = (a, b) => { };

        public event EventHandler<AdUnitEventArguments> OnAdShown = (a, b) => { };

        public event EventHandler<ResetBannerShiftEventArguments> OnSizeChanged = (a, b) => { };

        public event EventHandler<AdUnitEventArguments> OnAdLoading = (a, b) => { };

        public event EventHandler<AdUnitEventArguments> OnShowRequest = (a, b) => { };

        private void DisableBannerFromInapp(Action onDisabledAction)
        {
            HideBanner();
        }

        public bool IsVisible()
        {
            return _BannerVisibe;
        }

        public float GetHeightInPixels()
        {
            return m_Banner.GetHeightInPixels();
        }

        public float GetWidthInPixels()
        {
            return m_Banner.GetWidthInPixels();
        }

        /// <summary>
        /// At dpi 320 the scale is 2, so the height must be 800 to 1440 px and the width at least
        /// 640 px; below dpi 80 the scale rounds to 0 and this returns false for any positive
        /// height.
        /// </summary>
        public static bool CanShowClassicBanner()
        {
            return Screen.height >= (400 * Mathf.RoundToInt(Screen.dpi / 160f)) && 
                Screen.height <= (720 * Mathf.RoundToInt(Screen.dpi / 160f)) &&
                        Screen.width >= (320 * Mathf.RoundToInt(Screen.dpi / 160f));
        }

        public void ShowBanner()
        {
            if (AdsDisabled)
            {
                return;
            }

            // Runs before the loaded check, which dereferences the view when loading.
            InitBanner();

            if (!m_BannerLoaded)
            {
                LoadBanner();
            }

            if (m_Banner != null)
            {
                m_Banner.Show();

                // Showing an unloaded banner leaves the flag false, because AdMobBannerLoaded sets
                // it once the ad arrives.
                if (m_BannerLoaded)
                {
                    _BannerVisibe = true;
                }
            }
        }

        private void LoadBanner()
        {
            m_BannerLoaded = false;
            AdRequest adRequest = new AdRequest.Builder().Build();
            m_Banner.LoadAd(adRequest);
        }

        private void InitBanner()
        {
            if (m_Banner == null)
            {
                m_Banner.OnAdLoaded += AdMobBannerLoaded;
                m_Banner.OnAdClosed += AdMobBannerClosed;
                m_Banner.Hide();
            }
        }

        public void AdMobBannerLoaded(object sender, EventArgs args)
        {
            m_BannerLoaded = true;
            _BannerVisibe = true;
            RefreshShift();
        }

        public void AdMobBannerClosed(object sender, EventArgs args)
        {
            m_BannerLoaded = false;
        }

        /// <summary>
        /// Stores the result in m_bannerShift and returns it; at dpi 320 and a height of 1200 px,
        /// 1200 is at most 1440, so the result is 50 × 2 = 100 px.
        /// </summary>
        public static float CalculateBannerHeight()
        {
            if (Screen.height <= (400 * Mathf.RoundToInt(Screen.dpi / 160f)))
            {
                m_bannerShift = 32 * Mathf.RoundToInt(Screen.dpi / 160f);
            }
            else if (Screen.height <= (720 * Mathf.RoundToInt(Screen.dpi / 160f)))
            {
                m_bannerShift = 50 * Mathf.RoundToInt(Screen.dpi / 160f);
            }
            else
            {
                m_bannerShift = 90 * Mathf.RoundToInt(Screen.dpi / 160f);
            }

            float shift = m_bannerShift / Screen.height;

            return m_bannerShift;
        }

        public void HideBanner()
        {
            // With no view, the visibility flag is left unchanged.
            if (m_Banner != null)
            {
                m_Banner.Hide();
                _BannerVisibe = false;
            }
        }

        /// <summary>
        /// Reports ready whatever the load state.
        /// </summary>
        public override bool IsReady()
        {
            return true;
        }

        public void ResetShift()
        {
            RefreshShift();
        }

        public void RefreshShift()
        {
        }
    }
}
