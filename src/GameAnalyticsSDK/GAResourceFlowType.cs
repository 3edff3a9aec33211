/*
 * Resource flow direction, Source or Sink, numbered from 1.
 */
namespace GameAnalyticsSDK {
    public enum GAResourceFlowType {
        Source = 1,
        Sink = 2
    }
}
