/*
 * Event data naming the SpecificAdUnit that an ad event refers to.
 */
namespace Assets.Ads.Models
{
    using System;

    public class AdUnitEventArguments : EventArgs
    {
        public SpecificAdUnit _AdUnit;
    }
} 
