/*
 * Progression event status, numbered 1 to 3, so no member has value 0.
 */
namespace GameAnalyticsSDK {
    public enum GAProgressionStatus {
        Start = 1,
        Complete = 2,
        Fail = 3
    }
}
