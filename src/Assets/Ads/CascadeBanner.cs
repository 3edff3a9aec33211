/*
 * Drives a bottom banner through a cascade of banner units. The shown unit is always the
 * highest-priority unit that is ready at the moment ShowBanner runs. ShowBanner is rerun whenever
 * any unit loads, and when the unit currently shown fails to load, so a better unit replaces a
 * lower one once it becomes available. After each change, OnSizeChanged reports the current
 * banner's pixel size, or default arguments when nothing could be shown, so listeners can shift
 * their layout. The IAd events are implemented explicitly and forward to the base class events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Assets.Ads
{
    public class CascadeBanner : CascadeAdBase<IBannerUnit>, IBanner
    {
        /// <summary>
        /// Reports the banner's pixel size after a show. Default arguments are passed when no unit
        /// was ready.
        /// </summary>
        public event EventHandler<ResetBannerShiftEventArguments> OnSizeChanged = delegate { };

        /// <summary>
        /// The unit last shown. It stays set after a show attempt in which no unit was ready.
        /// </summary>
        private IBannerUnit _currentUnit;

        public CascadeBanner(List<SpecificAdUnit> adUnits, List<string> cascade, IAdEngineFactory engineFactory) : base(adUnits, cascade, engineFactory)
        {
        
        }

        protected override void SetupUnit(IBannerUnit adUnit, SpecificAdUnit unit)
        {
            // Every unit is placed at the bottom; only the size depends on the unit.
            adUnit.SetupUnit(new BannerAdUnitSetup()
            {
                AdUnitId = unit.UnitId,
                AdPosition = AdUnitPosition.Bottom,
                AdSize = GetBannerSize(unit)
            });


            // Any unit finishing a load restarts selection from the top of the cascade, so loading
            // a higher-priority unit moves the banner to it.
            adUnit.OnAdLoaded += OnBannerUnitLoaded;
            adUnit.OnAdFailedToLoad += (sender, args) => OnBannerUnitFailedToLoaded(adUnit, args);
        }

        private BannerAdSize GetBannerSize(SpecificAdUnit unit)
        {
            // Only units whose name contains "Classic" can get CalsicBanner, and only on a screen
            // that passes CanShowClassicBanner; all other units use SmartBanner.
            if (unit.UnitName.Contains("Classic") && CanShowClassicBanner())
            {
                return BannerAdSize.CalsicBanner;
            }

            return BannerAdSize.SmartBanner;
        }

        public bool IsVisible()
        {
            return _currentUnit != null && _currentUnit.IsVisible();
        }

        private void OnBannerUnitLoaded(object bannerUnit, EventArgs args)
        {
            ShowBanner();
        }

        private void OnBannerUnitFailedToLoaded(IBannerUnit bannerUnit, AdFailedToLoadEventArgs args)
        {
            if (bannerUnit != null)
            {
                IAdUnit unit = bannerUnit;
                // Units are compared by their setup, not by reference. A failure of a unit that is
                // not currently shown is ignored here.
                if (_currentUnit != null && _currentUnit.GetUnitSetup().Equals(unit.GetUnitSetup()))
                {
                    ShowBanner();
                }
            }
        }
        
        public static bool CanShowClassicBanner()
        {
            // The bounds scale by dpi/160 rounded to an integer. At 320 dpi the factor is 2, so
            // the height must be 800 to 1440 and the width at least 640. When the factor rounds to
            // 0 (dpi at or below 80), the upper bound is 0, so any positive height fails.
            return Screen.height >= 400 * Mathf.RoundToInt(Screen.dpi / 160F) &&
                   Screen.height <= 720 * Mathf.RoundToInt(Screen.dpi / 160F) &&
                   Screen.width >= 320 * Mathf.RoundToInt(Screen.dpi / 160F);
        }

        public void ShowBanner()
        {
            if (AdsDisabled)
            {
                return;
            }

            // Raised before any ready check, so it fires even when nothing ends up shown.
            ShowRequest();
            // A fresh queue of the cascade each call. Units ahead of the first ready one get Load
            // called; units after it are left untouched.
            var queue = new Queue<IBannerUnit>(_adSetupOrder);
            var visible = false;
            while (!visible && queue.Count > 0)
            {
                var unit = queue.Dequeue();
                visible = unit.IsReady();
                if (visible)
                {
                    // A previously shown unit with a different setup is hidden before the new one
                    // shows, so only one banner is visible at a time.
                    if (_currentUnit != null && !_currentUnit.GetUnitSetup().Equals(unit.GetUnitSetup()))
                    {
                        HideBanner();
                    }

                    _currentUnit = unit;
                    unit.Show();
                    ResetSize();
                }
                else
                {
                    unit.Load();
                }

            }

            if (!visible)
            {
                OnSizeChanged(this, new ResetBannerShiftEventArguments());
            }
        }

        public void HideBanner()
        {
            if (_currentUnit != null)
            {
                _currentUnit.Hide();
            }
        }

        public void ResetSize()
        {
            OnSizeChanged(this, CalculateBannerSize());
        }

        public float GetHeightInPixels()
        {
            // Returns 0 until some unit has been shown.
            return _currentUnit == null ? 0 : _currentUnit.GetHeightInPixels();
        }

        public float GetWidthInPixels()
        {
            return _currentUnit == null ? 0 : _currentUnit.GetWidthInPixels();
        }

        public ResetBannerShiftEventArguments CalculateBannerSize()
        {
            if (_currentUnit != null)
            {
                return new ResetBannerShiftEventArguments
                {
                    _Height = _currentUnit.GetHeightInPixels(),
                    _Width = _currentUnit.GetWidthInPixels(),
                };
            }

            // The same empty arguments that ShowBanner sends when no unit is ready.
            return new ResetBannerShiftEventArguments();
        }

        public IBannerUnit GetCurrentUnit()
        {
            return _currentUnit;
        }

        /// <summary>
        /// Explicit implementations route IAd subscriptions to the base class events, so both views
        /// share one set of handlers.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> IAd.OnAdFailedToLoad
        {
            add { OnAdFailedToLoad += value; }
            remove { OnAdFailedToLoad -= value; }
        }

        event EventHandler<EventArgs> IAd.OnAdLoaded
        {
            add { OnAdLoaded += value; }
            remove { OnAdLoaded -= value; }
        }

        event EventHandler<EventArgs> IAd.OnAdOpening
        {
            add { OnAdOpening += value; }
            remove { OnAdOpening -= value; }
        }

        event EventHandler<EventArgs> IAd.OnAdClosed
        {
            add { OnAdClosed += value; }
            remove { OnAdClosed -= value; }
        }

        event EventHandler<EventArgs> IAd.OnAdLeavingApplication
        {
            add { OnAdLeavingApplication += value; }
            remove { OnAdLeavingApplication -= value; }
        }

        event EventHandler<AdUnitEventArguments> IAd.OnAdLoading
        {
            add { OnAdLoading += value; }
            remove { OnAdLoading -= value; }
        }

        event EventHandler<AdUnitEventArguments> IAd.OnAdShown
        {
            add { OnAdShown += value; }
            remove { OnAdShown -= value; }
        }

        event EventHandler<AdUnitEventArguments> IAd.OnShowRequest
        {
            add { OnShowRequest += value; }
            remove { OnShowRequest -= value; }
        }
    }
}
