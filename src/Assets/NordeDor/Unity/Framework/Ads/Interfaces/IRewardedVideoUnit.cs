/*
 * Per-unit rewarded video, set up from RewardedVideoAdSetup, shown with a bool callback, and
 * exposing its unit id.
 */
using System;
using Assets.Ads.Models;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces {
    public interface IRewardedVideoUnit : IAdUnit, IAd {
        void SetupUnit(RewardedVideoAdSetup setup);

        bool Show(Action<bool> callback);

        string GetUnitId();
    }
}
