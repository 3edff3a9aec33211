/*
 * Shows ads from an ordered cascade of ad units, so that when one unit is not ready the next one
 * configured can be used. The constructor looks up each cascade name among the supplied units,
 * creates a unit through AdUnitFactory, lets the subclass configure it, and starts every unit
 * loading. Each unit's events are re-raised on this object with the unit as sender, so subscribers
 * can tell which network fired. Subclasses decide which ready unit to show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Assets.Ads
{
    public abstract class CascadeAdBase<T> : Ad where T : IAdUnit
    {
        /// <summary>
        /// Passed to AdUnitFactory for every unit created.
        /// </summary>
        protected readonly IAdEngineFactory _adEngineFactory;
        /// <summary>
        /// Units in cascade priority order; index 0 is tried first by subclasses.
        /// </summary>
        protected List<T> _adSetupOrder;
        /// <summary>
        /// The empty delegate initialisers let the events be raised without a null check, even when
        /// nobody has subscribed.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };
        public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };
        public event EventHandler<AdUnitEventArguments> OnShowRequest = delegate { };
        public event EventHandler<AdUnitEventArguments> OnAdLoading = delegate { };

        protected CascadeAdBase(List<SpecificAdUnit> adUnits, List<string> cascade, IAdEngineFactory engineFactory)
        {
            _adEngineFactory = engineFactory;
            // The units are built before any of them loads, so events from a load can reach
            // handlers attached during setup.
            InitialiseUnits(adUnits, cascade);
            _adSetupOrder.ForEach(x => x.Load());
        }

        public override bool IsReady()
        {
            // True when at least one unit in the cascade can be shown, whatever its position.
            return _adSetupOrder.Any(x => x.IsReady());
        }


        /// <summary>
        /// The list order follows the cascade, not adUnits. A name with no matching unit is logged
        /// and skipped. A name repeated in the cascade yields one unit per occurrence. When several
        /// units share a name, FirstOrDefault takes the first.
        /// </summary>
        private void InitialiseUnits(List<SpecificAdUnit> adUnits, List<string> cascade)
        {
            _adSetupOrder = new List<T>();
            foreach (var item in cascade)
            {
                var unit = adUnits.FirstOrDefault(x => x.UnitName == item);
                if (unit == null)
                {
                    Debug.LogWarning(string.Format("Ad unit not found skipping initialization : Name: {0}", item));
                    continue;
                }
                var adUnit = NewAdUnit(unit);
                // A unit that matches a name but cannot be created stops construction outright
                // instead of being skipped.
                if (adUnit == null)
                {
                    throw new TypeInitializationException(typeof (T).FullName,
                        new Exception(String.Format("Somethign wrong with creating ad unit : Name: {0}, Network: {1}, Type: {2}, Id: {3}",unit.UnitName, unit.Network,unit.Type,unit.UnitId)));
                }
                _adSetupOrder.Add(adUnit);
            }
        }

        protected abstract void SetupUnit(T adUnit, SpecificAdUnit unit);
        
        private T NewAdUnit(SpecificAdUnit unit)
        {
            var adUnit = AdUnitFactory.CreateUnit<T>(unit, _adEngineFactory);

            if (adUnit != null)
            {
                // SetupUnit runs before the relays below are attached, so the subclass configures
                // the unit and attaches its own handlers first.
                SetupUnit(adUnit, unit);

                adUnit.OnAdLoaded += (sender, args) => OnAdLoaded(adUnit, args);
                adUnit.OnAdFailedToLoad += (sender, args) => OnAdFailedToLoad(adUnit,args);
                adUnit.OnAdOpening += (sender, args) => OnAdOpening(adUnit, args);
                adUnit.OnAdClosed += (sender, args) => OnAdClosed(adUnit, args);
                adUnit.OnAdLeavingApplication += (sender, args) => OnAdLeavingApplication(adUnit, args);
                adUnit.OnAdShown += (sender,args) => OnAdShown(adUnit, args);
                adUnit.OnAdLoading += (sender, args) => OnAdLoading(adUnit, args) ;
                adUnit.OnShowRequest += (sender, args) => OnShowRequest(adUnit, args);
            }
          
            return adUnit;
        }

        protected void ShowRequest()
        {
            // Raised with this cascade as sender and empty arguments, unlike the relayed unit
            // events, whose sender is the unit.
            OnShowRequest(this, new AdUnitEventArguments());
        }
    }
}
