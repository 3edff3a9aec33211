/*
 * Builds banner, interstitial and rewarded-video placements from one configured unit list, giving
 * each only the units of its own kind plus the caller's ordered network cascade and the shared
 * engine factory.
 */
namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Assets.Ads;
    using Assets.Ads.AdEngines;
    using Assets.Ads.Models;
    using Assets.Ads.Models.Enums;

    public class CascadeAdUnitFactory
    {
        private IAdEngineFactory _adsEngineFactory;
        private List<SpecificAdUnit> _AdUnits;

        public CascadeAdUnitFactory(IAdEngineFactory adsEngineFactory, List<SpecificAdUnit> adUnits)
        {
            this._adsEngineFactory = adsEngineFactory;
            // The caller's list is kept by reference, so later changes to it reach placements
            // created afterwards.
            this._AdUnits = adUnits;
        }

        public IBanner CreateBanner(List<string> cascade)
        {
            // ToList copies the filtered units, so each placement gets its own list.
            return new CascadeBanner(_AdUnits.Where(x => x.Type == AdType.Banner).ToList(), cascade, _adsEngineFactory);
        }

        public IInterstitial CreateInterestial(List<string> cascade, Func<InterestPosition, float> timingFunction)
        {
            // Interstitials match AdType.Interest; timingFunction is passed through unchanged.
            return new CascadeInterestial(_AdUnits.Where(x => x.Type == AdType.Interest).ToList(), cascade, _adsEngineFactory, timingFunction); 
        }

        public IRewardedVideo CreateRewardedVideo(List<string> cascade)
        {
            return new CascadeRewardedVideo(_AdUnits.Where(x => x.Type == AdType.RewardedVideo).ToList(), cascade, _adsEngineFactory);
        }
    }
}
