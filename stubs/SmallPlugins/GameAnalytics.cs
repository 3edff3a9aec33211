// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK.GameAnalytics): design events go nowhere.
namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) { }
    }
}
