// Stand-in for UnityEngine.Advertisements (Unity Ads): every ad is ready; Show prints a line and, on the next frame,
// reports that the ad was watched to the end (an ad shows and closes).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
        public string gamerSid { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }
        public static string gameId { get; private set; }
        public static bool testMode { get; private set; }
        public static bool isShowing => false;

        public static void Initialize(string gameId) => Initialize(gameId, false);

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            Advertisement.testMode = testMode;
            isInitialized = true;
        }

        /// <summary>
        /// Ready as soon as Initialize has run, whatever the placement, while Unity Ads reports
        /// ready only once an ad for that placement has loaded.
        /// </summary>
        public static bool IsReady() => isInitialized;
        public static bool IsReady(string placementId) => isInitialized;

        public static void Show() => Show(null, null);
        public static void Show(string placementId) => Show(placementId, null);
        public static void Show(ShowOptions showOptions) => Show(null, showOptions);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.Out.WriteLine("[Ads] Unity Ads shown and closed: " + (placementId ?? "default"));
            Action<ShowResult> callback = showOptions?.resultCallback;
            if (callback != null) NextFrame.Post(() => callback(ShowResult.Finished));
        }
    }
}
