/*
 * Gender values for analytics, starting at 1, so the zero default names no member.
 */
namespace GameAnalyticsSDK {
    public enum GAGender {
        Male = 1,
        Female = 2
    }
}
