/*
 * Banner contract that shows and hides the banner and reports its visibility and pixel size. It
 * raises OnSizeChanged with ResetBannerShiftEventArguments when the banner's size changes.
 */
using System;
using Assets.Ads.Models;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces {
    public interface IBanner : IAd {
        void ShowBanner();

        void HideBanner();

        event EventHandler<ResetBannerShiftEventArguments> OnSizeChanged;

        bool IsVisible();

        float GetHeightInPixels();

        float GetWidthInPixels();
    }
}
