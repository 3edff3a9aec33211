using Nordedor.Framework.Utils.TimeManazment;
using strange.extensions.signal.impl;

namespace Assets.Main.src.app.components
{
    /// <summary>
    /// Hands out the reward of a watched rewarded video. Callers add the reward to
    /// SIGNAL_REWARDED_AD_FINISHED (AddOnce) and set _TriggerReward; the signal is dispatched on the
    /// next frame of the game's update loop (UpdateSingleton, driven by MainContext), so an ad
    /// callback never runs the reward itself.
    /// </summary>
    public static class AdsSignalDispatcher
    {
        public static readonly Signal SIGNAL_REWARDED_AD_FINISHED = new Signal();

        public static bool _TriggerReward;

        static AdsSignalDispatcher()
        {
            UpdateSingleton.Instance.Add(DispatchTriggeredReward);
        }

        private static void DispatchTriggeredReward()
        {
            if (!_TriggerReward)
            {
                return;
            }

            _TriggerReward = false;
            SIGNAL_REWARDED_AD_FINISHED.Dispatch();
        }
    }
}
