/*
 * Wraps an AdMob rewarded-video engine as an ad unit. SetupUnit stores the AdMob unit id, sets up
 * the engine, re-raises its five ad events as this unit's own and marks the unit initialised. Show
 * raises the show request, then either plays a loaded video and keeps the caller's callback, or
 * starts a load and returns false. The callback is cleared the first time a result is reported, so
 * when the reward comes before the close, true is reported once and the close's false goes
 * nowhere. After each close the unit reloads if no video is loaded.
 */
using System;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;

namespace Assets.Ads.AdUnits.Admob
{
    /// <summary>
    /// AdMob rewarded video unit. The callback given to Show hears once per show: true when AdMob
    /// grants the reward, false when the video closes without it.
    /// </summary>
    public class AdMobRewardedVideoAdUnit : AdUnit, IRewardedVideoUnit
    {
        /// <summary>
        /// Set in SetupUnit; Load sends it with every request.
        /// </summary>
        private string _rewardedUnitId;
        private readonly IAdMobRewardedVideoAdEngine m_AdmobRewardedVideo;
        /// <summary>
        /// The pending result callback; it is non-null only between a successful Show and the first
        /// reward or close.
        /// </summary>
        private Action<bool> SIGNAL_VIDEO_RESAULT;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };

        public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };

        public event EventHandler<AdUnitEventArguments> OnAdLoading = delegate { };

        public AdMobRewardedVideoAdUnit(SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base(adUnitId) =>
            m_AdmobRewardedVideo = adEngineFactory.GetAdMobRewardedVideo();

        public string GetUnitId() => _rewardedUnitId;

        public bool IsReady()
        {
            CheckInitialised();
            return m_AdmobRewardedVideo.IsLoaded();
        }

        /// <summary>
        /// Call once. A second call subscribes every handler again, so each event would be
        /// re-raised twice.
        /// </summary>
        public void SetupUnit(RewardedVideoAdSetup setup)
        {
            _rewardedUnitId = setup.AdUnitId;
            m_AdmobRewardedVideo.Setup();
            m_AdmobRewardedVideo.OnAdLoaded += (sender, args) => OnAdLoaded.Invoke(this, args);
            m_AdmobRewardedVideo.OnAdFailedToLoad +=
                (sender, args) => OnAdFailedToLoad.Invoke(this, args);
            m_AdmobRewardedVideo.OnAdOpening += (sender, args) => OnAdOpening.Invoke(this, args);
            m_AdmobRewardedVideo.OnAdClosed += (sender, args) => OnAdClosed.Invoke(this, args);
            m_AdmobRewardedVideo.OnAdLeavingApplication +=
                (sender, args) => OnAdLeavingApplication.Invoke(this, args);
            m_AdmobRewardedVideo.OnAdRewarded += HandleRewarded;
            m_AdmobRewardedVideo.OnAdClosed += HandleRewardedVideoClosed;
            _initialised = true;
        }

        private void HandleRewarded(object sender, Reward reward)
        {
            ReportResult(true);
        }

        private void HandleRewardedVideoClosed(object sender, EventArgs e)
        {
            ReportResult(false);

            // Reloads only when nothing is loaded, so a close does not throw away a video that is
            // already waiting.
            if (IsReady() == false)
            {
                Load();
            }
        }

        /// <summary>
        /// The rewarded video instance is shared by every AdMob rewarded unit, so only a unit that
        /// is waiting for a result reports one, and only once.
        /// </summary>
        private void ReportResult(bool rewarded)
        {
            var callback = SIGNAL_VIDEO_RESAULT;
            SIGNAL_VIDEO_RESAULT = null;

            if (callback != null)
            {
                callback(rewarded);
            }
        }

        /// <summary>
        /// Returns true when a video starts. False means none was ready: a load was started, and
        /// the callback is dropped without ever being called.
        /// </summary>
        public bool Show(Action<bool> callback)
        {
            // The show request goes out on every call, whether a video is ready or not.
            ShowRequest();
            if (IsReady())
            {
                // Stored before the engine's Show, so a reward raised during that call is still
                // delivered.
                SIGNAL_VIDEO_RESAULT = callback;
                m_AdmobRewardedVideo.Show();
                OnAdShown.Invoke(this, new AdUnitEventArguments {_AdUnit = AdUnitId});
                return true;
            }

            Load();
            return false;
        }

        public void Load()
        {
            CheckInitialised();
            OnAdLoading.Invoke(this, new AdUnitEventArguments {_AdUnit = AdUnitId});
            // A fresh, empty request each time, sent with the unit id from SetupUnit.
            m_AdmobRewardedVideo.LoadAd(new AdRequest.Builder().Build(), _rewardedUnitId);
        }
    }
}
