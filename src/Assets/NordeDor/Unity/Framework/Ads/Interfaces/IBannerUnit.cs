/*
 * Per-unit banner contract that adds to IAdUnit a setup from BannerAdUnitSetup, show and hide,
 * visibility, and size queries both as BannerAdSize and in pixels. Listing IAd again beside
 * IAdUnit changes nothing, since IAdUnit already extends it.
 */
using Assets.Ads.Models;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces {
    /// <summary>
    /// Interface for banner unit ads.
    /// </summary>
    public interface IBannerUnit : IAdUnit, IAd {
        /// <summary>
        /// Setups this instance.
        /// </summary>
        void SetupUnit(BannerAdUnitSetup setup);

        /// <summary>
        /// Show the banner.
        /// </summary>
        void Show();

        /// <summary>
        /// Hides the banner.
        /// </summary>
        void Hide();

        BannerAdSize GetSize();

        float GetHeightInPixels();

        float GetWidthInPixels();

        bool IsVisible();
    }
}
