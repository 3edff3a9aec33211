/*
 * Rewarded video whose Show also reports the outcome through a bool callback.
 */
using System;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces {
    public interface IRewardedVideo : IAd {
        bool Show(Action<bool> callback);

        void _OnVideoResultAdApplovin(string eventName);
    }
}
