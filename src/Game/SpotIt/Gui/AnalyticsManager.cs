using Assets.Main.src.app.components;
using UnityEngine;

namespace Game.SpotIt
{
    // The game's analytics events (printed as a line: no analytics service is called) and the rewarded video
    // that refills the hints.
    public class AnalyticsManager
    {
        public static readonly AnalyticsManager Instance = new AnalyticsManager();

        public static void LogEvent(string eventName, string parameter, string value)
        {
            Debug.Log(string.Format("Analytics: {0} {1} {2}", eventName, parameter, value));
        }

        public void RewVideoCascadeShow()
        {
            if (AdsHelper.Instance == null || AdsHelper.Instance.RewardedVideo == null)
            {
                Debug.Log("Analytics: no rewarded video to show");
                return;
            }

            AdsHelper.Instance.RewardedVideo.Show(OnRewardedVideoFinished);
        }

        private void OnRewardedVideoFinished(bool rewarded)
        {
            LogEvent("V2_RewardResult", rewarded.ToString(), string.Empty);
            if (rewarded)
                SpotIt.UseFreeHint(true);
        }
    }
}
