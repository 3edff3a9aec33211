/*
 * Shows a rewarded video by trying Unity, then AdMob, then AdColony, and stops at the first that
 * reports ready. Whether the player earned the reward goes back through the callback given to
 * Show. Unity's show result, AdColony's reward event and AppLovin's event strings each invoke that
 * stored callback. AdMob outcomes are kept in m_AdmobRewardedState, which its events set to
 * showing, rewarded or closed, and are reported on close. AppLovin load failures trigger a bounded number of reloads.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using AdColony;
using Assets.Ads;
using Assets.Ads.Models;
using Assets.Ads.Models.Enums;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;

namespace Assets.Main.src.app.components.ads
{
    public class RewardedVideo : Ad, IRewardedVideo
    {
        /// <summary>
        /// Network names are taken from Interstitial, so both ad formats use the same identifiers.
        /// </summary>
        public static string APPLOVING = Interstitial.APPLOVIN;
        public static string ADMOB = Interstitial.ADMOB;
        public static string UNITY = Interstitial.UNITY;
        public static string ADCOLONY = Interstitial.ADCOLONY;

        /// <summary>
        /// Occurs when the rewarded video failed to load.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };

        /// <summary>
        /// Occurs when the rewarded video is loaded.
        /// </summary>
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };

        /// <summary>
        /// Occurs when the rewarded video is opened.
        /// </summary>
        public event EventHandler<EventArgs> OnAdOpening = delegate { };

        /// <summary>
        /// Occurs when the rewarded video is closed.
        /// </summary>
        public event EventHandler<EventArgs> OnAdClosed = delegate { };

        /// <summary>
        /// Every event starts with an empty handler, so it can be raised without a null check.
        /// </summary>
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };

        public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };

        /// <summary>
        /// Occurs when the ad is requested from the SDK
        /// </summary>
        public event EventHandler<AdUnitEventArguments> OnShowRequest = delegate { };

        public event EventHandler<AdUnitEventArguments> OnAdLoading = delegate { };

        /// <summary>
        /// Bound for AppLovin reloads. The check is m_loads &lt;= LOAD_RETRY, so counts 0 through
        /// 10 all reload, which gives eleven attempts before later failures are ignored.
        /// </summary>
        public const int LOAD_RETRY = 10;

        /// <summary>
        /// Set by the latest Show call. Result handlers invoke it without a null check, so Show
        /// must run before any network reports a result.
        /// </summary>
        private Action<bool> SIGNAL_VIDEO_RESAULT;

        private RewardBasedVideoAd m_RewardBasedVideoAdClient;
        private AdColony.InterstitialAd _adColonyVideo;
        /// <summary>
        /// Holds ADMOB_CLOSE, ADMOB_REWARDED or ADMOB_SHOWING. ADMOB_CLOSE is never assigned, so it
        /// keeps 0, which is also the initial state.
        /// </summary>
        private int m_AdmobRewardedState;
        private int ADMOB_CLOSE;
        private int ADMOB_REWARDED;
        private int ADMOB_SHOWING;
        /// <summary>
        /// Counts consecutive AppLovin load failures and is reset to 0 after a successful show or a
        /// rewarded close.
        /// </summary>
        private int m_loads;
        private bool m_rewardApproved;

        /// <summary>
        /// Subscribes to AdColony's static reward event and to the shared AdMob rewarded-video
        /// instance, so each new RewardedVideo adds another handler to those shared sources.
        /// </summary>
        public RewardedVideo() {
            ADMOB_REWARDED = 1;
            ADMOB_SHOWING = 2;
            AdColony.Ads.OnRewardGranted += OnVideoResultAdColony;
            m_RewardBasedVideoAdClient = RewardBasedVideoAd.Instance;
            m_RewardBasedVideoAdClient.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
            m_RewardBasedVideoAdClient.OnAdClosed += this.HandleRewardBasedVideoClosed;
        }

        /// <summary>
        /// Sets the state to ADMOB_CLOSE (0) and, when an AdMob video was showing, reports to the
        /// callback whether a reward came first.
        /// </summary>
        private void HandleRewardBasedVideoClosed(object sender, EventArgs e)
        {
            var wasShown = m_AdmobRewardedState != ADMOB_CLOSE;
            var rewarded = m_AdmobRewardedState == ADMOB_REWARDED;
            m_AdmobRewardedState = ADMOB_CLOSE;
            if (wasShown)
            {
                SIGNAL_VIDEO_RESAULT(rewarded);
            }
        }

        void Finis(bool obj)
        {
        }

        private void LoadUnity()
        {
        }

      
        private void LoadAdColony()
        {
        }

        public override bool IsReady()
        {
            return false;
        }

        /// <summary>
        /// Tries networks in a fixed order: Unity, AdMob, AdColony. When a network is not ready,
        /// its load method runs before the next one is tried. Returns true as soon as one network
        /// accepts the show; the reward outcome arrives later through callback.
        /// </summary>
        public bool Show(Action<bool> callback)
        {
            // Stored before any attempt so that whichever network shows can report back.
            SIGNAL_VIDEO_RESAULT = callback;
            var show = ShowUnity();
            if (show)
            {
                VideoShown("Unity");
                return true;
            }
            LoadUnity();
            show = ShowAdMob();
            if (show)
            {
                VideoShown("AdMob");
                return true;
            }
            LoadRewardedAdMob();
            show = ShowAdColony();
            if (show)
            {
                VideoShown("AdColony");
                return true;
            }
            LoadAdColony();
            return false;
        }

        private void VideoShown(string provider)
        {
        }

        private void HandleRewardBasedVideoRewarded(object sender, Reward args)
        {
            m_AdmobRewardedState = ADMOB_REWARDED;
        }

        private bool IsAdMobReady()
        {
            return m_RewardBasedVideoAdClient.IsLoaded();
        }

        private bool IsApplovinReady()
        {
            return AppLovin.IsIncentInterstitialReady();
        }

        private bool IsAdColonyReady()
        {
            // Ready only when an AdColony ad exists and has not expired; _adColonyVideo stays null
            // until something assigns it.
            return _adColonyVideo != null && !_adColonyVideo.Expired;
        }

        private bool ShowAdMob()
        {
            if (IsAdMobReady())
            {
                // Set before Show so the later rewarded and closed handlers move the state on from
                // showing.
                m_AdmobRewardedState = ADMOB_SHOWING;
                m_RewardBasedVideoAdClient.Show();
                return true;
            }
            LoadRewardedAdMob();
            return false;
        }

        private void LoadRewardedAdMob()
        {
        }

        /// <summary>
        /// When ready, shows the ad, requests the next one at once and resets the failure count;
        /// otherwise only requests a load.
        /// </summary>
        private bool ShowApplovin()
        {
            if (IsApplovinReady())
            {
                m_rewardApproved = false;
                AppLovin.ShowRewardedInterstitial();
                LoadApplovin();
                m_loads = 0;
                return true;
            }
            LoadApplovin();
            return false;
        }

        private void LoadApplovin()
        {
        }

        /// <summary>
        /// Dispatches on substrings of the AppLovin event name. Example: after three failed loads
        /// m_loads is 3; a "HIDDENREWARDED" event resets it to 0, reports to the callback whether a
        /// "REWARDAPPROVEDINFO" event came before it, and requests another ad.
        /// </summary>
        public void _OnVideoResultAdApplovin(string eventName)
        {
            // Checked first, so an info event only approves the reward even if its name also contains
            // one of the later substrings.
            if (eventName.Contains("REWARDAPPROVEDINFO"))
            {
                m_rewardApproved = true;
                return;
            }
            if (eventName.Contains("HIDDENREWARDED"))
            {
                m_loads = 0;
                SIGNAL_VIDEO_RESAULT(m_rewardApproved);
                m_rewardApproved = false;
                AppLovin.LoadRewardedInterstitial();
            }
            else if (eventName.Contains("LOADREWARDEDFAILED"))
            {
                // Once m_loads passes LOAD_RETRY, failures stop triggering reloads until a show or
                // a rewarded close resets the count.
                if (m_loads <= LOAD_RETRY)
                {
                    m_loads++;
                    AppLovin.LoadRewardedInterstitial();
                }
            }
        }

        private bool ShowAdColony()
        {
            if (IsAdColonyReady())
            {
                AdColony.Ads.ShowAd(_adColonyVideo);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes AdColony's success flag straight to the callback; zone, name and amount are not
        /// used.
        /// </summary>
        private void OnVideoResultAdColony(string zoneId, bool success, string name, int amount)
        {
            SIGNAL_VIDEO_RESAULT(success);
        }

        private bool IsUnityReady()
        {
            return false;
        }

        /// <summary>
        /// Only Finished reports a reward. Skipped and failed shows never invoke the callback, so
        /// the caller gets no result in those cases.
        /// </summary>
        private void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    SIGNAL_VIDEO_RESAULT(true);
                    break;
                case ShowResult.Skipped:
                    //non rewarded
                    break;
                case ShowResult.Failed:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns true exactly when IsUnityReady does, after building options that route the show
        /// result to HandleShowResult.
        /// </summary>
        private bool ShowUnity()
        {
            if (IsUnityReady())
            {
                var options = new ShowOptions()
                {
                    resultCallback = HandleShowResult
                };
                return true;
            }
            return false;
        }
    }
}
