// Stand-in for the AdColony SDK (namespace AdColony): zones configure, ads are always filled, a shown ad opens and
// closes (a rewarded one, requested with the reward popups of AdOptions, grants its reward). As in the SDK, the events
// come later: on the next engine frame, in order.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdColony
{
    public class AppOptions
    {
        public string UserId { get; set; }
        public bool TestModeEnabled { get; set; }
    }

    public class AdOptions
    {
        public bool ShowPrePopup { get; set; }
        public bool ShowPostPopup { get; set; }
    }

    public class Zone
    {
        internal Zone(string identifier)
        {
            Identifier = identifier;
            Enabled = true;
        }

        public string Identifier { get; private set; }
        public bool Enabled { get; private set; }
        public bool IsRewarded { get; internal set; }
        /// <summary>
        /// The reward name and amount are fixed values in this stub; in the SDK they come from the
        /// zone's settings.
        /// </summary>
        public string RewardName { get { return IsRewarded ? "reward" : ""; } }
        public int RewardAmount { get { return IsRewarded ? 1 : 0; } }

        public string toJsonString()
        {
            return "{\"zone_id\":\"" + Identifier + "\",\"enabled\":" + (Enabled ? "true" : "false") +
                   ",\"rewarded\":" + (IsRewarded ? "true" : "false") + ",\"reward_name\":\"" + RewardName +
                   "\",\"reward_amount\":" + RewardAmount + "}";
        }
    }

    public class InterstitialAd
    {
        private static int nextId = 1;

        internal InterstitialAd(string zoneId, bool rewarded)
        {
            ZoneId = zoneId;
            Id = (nextId++).ToString();
            Rewarded = rewarded;
        }

        public string ZoneId { get; private set; }
        public string Id { get; private set; }
        public bool Expired { get; internal set; }
        internal bool Rewarded { get; private set; }
    }

    public static class Ads
    {
        private static readonly Dictionary<string, Zone> zones = new Dictionary<string, Zone>();
        private static readonly List<Action> queued = new List<Action>();
        private static AppOptions appOptions;
        private static bool hooked;

        public static event Action<List<Zone>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action OnRequestInterstitialFailed;
        public static event Action<string> OnRequestInterstitialFailedWithZone;
        public static event Action<InterstitialAd> OnOpened;
        public static event Action<InterstitialAd> OnClosed;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<InterstitialAd> OnClicked;
        public static event Action<InterstitialAd> OnLeftApplication;
        public static event Action<string, bool, string, int> OnRewardGranted;

        public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
        {
            if (appOptions != null) Ads.appOptions = appOptions;
            var list = new List<Zone>();
            foreach (var id in zoneIds ?? new string[0])
            {
                if (string.IsNullOrEmpty(id)) continue;
                list.Add(GetOrAddZone(id));
            }
            Later(() => { if (OnConfigurationCompleted != null) OnConfigurationCompleted(list); });
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            if (string.IsNullOrEmpty(zoneId))
            {
                Later(() =>
                {
                    if (OnRequestInterstitialFailed != null) OnRequestInterstitialFailed();
                    if (OnRequestInterstitialFailedWithZone != null) OnRequestInterstitialFailedWithZone(zoneId);
                });
                return;
            }
            // In this stub a request counts as rewarded when either popup is asked for; in the SDK
            // a zone's rewarded status is set for the zone, and AdOptions only controls the
            // popups.
            bool rewarded = adOptions != null && (adOptions.ShowPrePopup || adOptions.ShowPostPopup);
            var zone = GetOrAddZone(zoneId);
            if (rewarded) zone.IsRewarded = true;
            var ad = new InterstitialAd(zoneId, rewarded);
            Later(() => { if (OnRequestInterstitial != null) OnRequestInterstitial(ad); });
        }

        /// <summary>Opens the ad, grants the reward for a rewarded one, closes it; the ad is then used up (Expired).</summary>
        public static void ShowAd(InterstitialAd ad)
        {
            if (ad == null || ad.Expired) return;
            ad.Expired = true;
            Later(() =>
            {
                if (OnOpened != null) OnOpened(ad);
                if (ad.Rewarded && OnRewardGranted != null) OnRewardGranted(ad.ZoneId, true, "reward", 1);
                if (OnClosed != null) OnClosed(ad);
            });
        }

        public static void CancelAd(InterstitialAd ad)
        {
            if (ad != null) ad.Expired = true;
        }

        public static void SetAppOptions(AppOptions options) { appOptions = options; }

        public static AppOptions GetAppOptions() { return appOptions; }

        public static Zone GetZone(string zoneId)
        {
            Zone z;
            return zoneId != null && zones.TryGetValue(zoneId, out z) ? z : null;
        }

        private static Zone GetOrAddZone(string id)
        {
            Zone z;
            if (!zones.TryGetValue(id, out z))
            {
                z = new Zone(id);
                zones[id] = z;
            }
            return z;
        }

        private static void Later(Action a)
        {
            if (!hooked)
            {
                hooked = true;
                Engine.FrameTick += Flush;
            }
            queued.Add(a);
        }

        private static void Flush()
        {
            if (queued.Count == 0) return;
            var now = queued.ToArray();
            queued.Clear();
            foreach (var a in now) a();
        }
    }
}
