/*
 * Event data carrying a banner shift's width and height as floats.
 */
namespace Assets.Ads.Models
{
    using System;
    
    public class ResetBannerShiftEventArguments : EventArgs
    {
        public float _Width;
        public float _Height;
    }
} 
