/*
 * Error severity levels for analytics, numbered 1 to 5 from Debug to Critical.
 */
namespace GameAnalyticsSDK {
    public enum GAErrorSeverity {
        Debug = 1,
        Info = 2,
        Warning = 3,
        Error = 4,
        Critical = 5
    }
}
