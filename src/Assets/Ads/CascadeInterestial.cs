/*
 * Shows interstitial ads through a cascade of ad units, trying the units in the inherited
 * _adSetupOrder until one of them displays. SetupUnit is the override that gives a unit an
 * InterestialAdUnitSetup carrying its UnitId. Show first checks AdsDisabled and then takes a time
 * limit for the InterestPosition from the supplied function. It checks two SanceInTime ids: one
 * gates the ShowRequest call, and the other gates the actual display and is set expired after a
 * success. The IAd events are explicit implementations that pass subscriptions on to this type's
 * events of the same names.
 */
namespace Assets.Ads
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Assets.Ads.AdEngines;
    using Assets.Ads.AdUnits.Applovin;
    using Assets.Ads.Models;
    using Assets.Ads.Models.Enums;
    using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
    using UnityEngine;

    public class CascadeInterestial : CascadeAdBase<IInterstitialUnit>, IInterstitial
    {
        /// <summary>
        /// Maps a placement to the time limit passed to SanceInTime.Check. It may be null, in which
        /// case Show uses 70.
        /// </summary>
        private readonly Func<InterestPosition, float> _timeConstraintFunction;
        /// <summary>
        /// These id strings are the same ones Interstitial uses. UNIQ_TIME_ID gates the display and
        /// is expired after a success, while UNIQ_TIME_ID2 only gates the ShowRequest call.
        /// </summary>
        private const string UNIQ_TIME_ID = "sanceInTimeId";
        private const string UNIQ_TIME_ID2 = "sanceInTimeId2";

        public CascadeInterestial(List<SpecificAdUnit> adUnits,
                                  List<string> cascade,
                                  IAdEngineFactory engineFactory,
                                  Func<InterestPosition, float> timeConstraintFunction) : base(adUnits, cascade, engineFactory)
        {
            this._timeConstraintFunction = timeConstraintFunction;
        }

        /// <summary>
        /// The setup carries only AdUnitId, which is taken from unit.UnitId.
        /// </summary>
        protected override void SetupUnit(IInterstitialUnit adUnit, SpecificAdUnit unit)
        {
            adUnit.SetupUnit(new InterestialAdUnitSetup
            {
                AdUnitId = unit.UnitId
            });
        }

        /// <summary>
        /// Forwards an AppLovin event name to the first unit in _adSetupOrder whose setup network
        /// is AppLovin. The cast requires that unit to be an AppLovinInterestialAdUnit, or it
        /// throws InvalidCastException. If there is no AppLovin unit, the call does nothing.
        /// </summary>
        public void _OnAdApplovin(string eventName)
        {
            var item = this._adSetupOrder.FirstOrDefault(x => x.GetUnitSetup().Network == AdNetwork.AppLovin);
            if (item != null)
            {
                ((AppLovinInterestialAdUnit) item)._OnAdApplovin(eventName);
            }
        }

        /// <summary>
        /// Returns true only when a unit actually showed. For example, if the function returns 40
        /// for the zone, both checks below receive 40 as their constraint.
        /// </summary>
        public bool Show(InterestPosition placementZone)
        {
            if (this.AdsDisabled)
            {
                return false;
            }

            float timeConstraint = 70;
            if (this._timeConstraintFunction != null)
            {
                timeConstraint = this._timeConstraintFunction(placementZone);
            }

            // The two checks differ in their last argument (false here, true below). This one only
            // decides whether ShowRequest is called, independently of whether any ad is shown.
            if (SanceInTime.Check(UNIQ_TIME_ID2, timeConstraint, 1f, false))
            {
                this.ShowRequest();
            }

            if (SanceInTime.Check(UNIQ_TIME_ID, timeConstraint, 1f, true))
            {
                // Units are tried in _adSetupOrder order, and the loop stops at the first whose
                // Show returns true, so later units are not asked. An empty order leaves show
                // false.
                var unitsQueue = new Queue<IInterstitialUnit>(this._adSetupOrder);
                var show = false;
                while (show == false && unitsQueue.Count > 0)
                {
                    var adUnit = unitsQueue.Dequeue();
                    show = adUnit.Show();
                }
                if (show)
                {
                    // Only a successful display expires UNIQ_TIME_ID. Failed attempts leave it
                    // unchanged.
                    SanceInTime.SetExpired(UNIQ_TIME_ID);
                }

                return show;
            }

            return false;
        }

        /// <summary>
        /// The IAd events are explicit implementations, so adding or removing a handler through an
        /// IAd reference changes this type's event of the same name.
        /// </summary>
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> IAd.OnAdFailedToLoad
        {
            add
            {
                this.OnAdFailedToLoad += value;
            }

            remove
            {
                this.OnAdFailedToLoad -= value;
            }
        }

        event EventHandler<EventArgs> IAd.OnAdLoaded
        {
            add
            {
                this.OnAdLoaded += value;
            }

            remove
            {
                this.OnAdLoaded -= value;
            }
        }

        event EventHandler<EventArgs> IAd.OnAdOpening
        {
            add
            {
                this.OnAdOpening += value;
            }

            remove
            {
                this.OnAdOpening -= value;
            }
        }

        event EventHandler<EventArgs> IAd.OnAdClosed
        {
            add
            {
                this.OnAdClosed += value;
            }

            remove
            {
                this.OnAdClosed -= value;
            }
        }

        event EventHandler<EventArgs> IAd.OnAdLeavingApplication
        {
            add
            {
                this.OnAdLeavingApplication += value;
            }

            remove
            {
                this.OnAdLeavingApplication -= value;
            }
        }

        event EventHandler<AdUnitEventArguments> IAd.OnAdLoading
        {
            add
            {
                this.OnAdLoading += value;
            }

            remove
            {
                this.OnAdLoading -= value;
            }
        }

        event EventHandler<AdUnitEventArguments> IAd.OnAdShown
        {
            add
            {
                this.OnAdShown += value;
            }

            remove
            {
                this.OnAdShown -= value;
            }
        }

        event EventHandler<AdUnitEventArguments> IAd.OnShowRequest
        {
            add
            {
                this.OnShowRequest += value;
            }

            remove
            {
                this.OnShowRequest -= value;
            }
        }
    }
}
