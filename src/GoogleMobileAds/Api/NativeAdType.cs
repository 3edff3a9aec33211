/*
 * Native ad kinds: only CustomTemplate exists, at 0.
 */
namespace GoogleMobileAds.Api {
    public enum NativeAdType {
        CustomTemplate = 0
    }
}
