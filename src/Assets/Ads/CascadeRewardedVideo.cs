/*
 * Shows rewarded video ads through a cascade of ad units held in the inherited _adSetupOrder.
 * SetupUnit gives a unit a RewardedVideoAdSetup carrying its UnitId. Show calls ShowRequest, then
 * asks the units in order to show, passing along the caller's callback, and stops at the first
 * that succeeds. Unlike the interstitial cascade, it has no AdsDisabled check and no time limit.
 * AppLovin result events are routed to the matching AppLovin rewarded unit, and the IAd events
 * forward subscriptions to this type's events of the same names.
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

    public class CascadeRewardedVideo : CascadeAdBase<IRewardedVideoUnit>, IRewardedVideo
    {
        public CascadeRewardedVideo(List<SpecificAdUnit> adUnits,
                                    List<string> cascade,
                                    IAdEngineFactory engineFactory) : base(adUnits, cascade, engineFactory)
        {
        }

        protected override void SetupUnit(IRewardedVideoUnit adUnit, SpecificAdUnit unit)
        {
            adUnit.SetupUnit(new RewardedVideoAdSetup
            {
                AdUnitId = unit.UnitId
            });
        }

        /// <summary>
        /// ShowRequest is called on every call, before any unit is tried and whether or not one
        /// shows.
        /// </summary>
        public bool Show(Action<bool> callback)
        {
            this.ShowRequest();
            // The same callback goes to each unit that is tried. The method returns false when
            // _adSetupOrder is empty or when no unit's Show returns true.
            var unitsQueue = new Queue<IRewardedVideoUnit>(this._adSetupOrder);
            bool show = false;
            while (show == false && unitsQueue.Count > 0)
            {
                var unit = unitsQueue.Dequeue();
                show = unit.Show(callback);
            }

            return show;
        }

        /// <summary>
        /// Forwards the event name to the first unit whose setup has both the AppLovin network and
        /// the RewardedVideo type. The cast requires that unit to be an
        /// AppLovinRewardedVideoAdUnit. If no unit matches, nothing happens.
        /// </summary>
        public void _OnVideoResultAdApplovin(string eventName)
        {
            var item = this._adSetupOrder.FirstOrDefault(x => x.GetUnitSetup().Network == AdNetwork.AppLovin && x.GetUnitSetup().Type == AdType.RewardedVideo);
            if (item != null)
            {
                var rewardApplovin = (AppLovinRewardedVideoAdUnit)item;
                rewardApplovin._OnVideoResultAdApplovin(eventName);
            }
            return;
        }

        /// <summary>
        /// This is an explicit IAd implementation: adding or removing a handler through an IAd
        /// reference changes this type's event of the same name.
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
