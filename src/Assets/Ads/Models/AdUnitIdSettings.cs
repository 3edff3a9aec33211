/*
 * Maps bundle names to per-bundle tables of unit ids keyed by SpecificAdUnit, and BundleId selects
 * the active bundle. A bundle must be added before SetActiveBundle can select it. AddUnit without
 * a bundle and GetUnitId both need an active bundle, or they throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Ads.Models
{
    public class AdUnitIdSettings
    {
        public string BundleId;

        /// <summary>
        /// Keys compare by Network, Type and UnitName only, so two units that differ only in UnitId
        /// are the same key, and a second Add of that key throws.
        /// </summary>
        public Dictionary<string, Dictionary<SpecificAdUnit, string>> Settings = new Dictionary<string, Dictionary<SpecificAdUnit, string>>();

        public void SetActiveBundle(string adBundle)
        {
            if(Settings.ContainsKey(adBundle))
            {
                BundleId = adBundle;
            }else
            {
                throw new ArgumentException("No adbundle like " +adBundle +" exists");
            }
        }

        public void AddBundle(string adBundle)
        {

            // A new bundle starts as a copy of whichever bundle the dictionary enumerates first.
            // Adding a name that already exists throws ArgumentException.
            if (Settings.Count > 0)
            {
                // Copy values over to new bundle
                Settings.Add(adBundle, new Dictionary<SpecificAdUnit, string>(Settings.First().Value));
            }else{
                
                Settings.Add(adBundle, new Dictionary<SpecificAdUnit, string>());
            }
        }

        public IEnumerable<string> GetBundles()
        {
            return Settings.Keys;
        }

        public void AddUnit(SpecificAdUnit unit,string unitId)
        {
           CheckBundleSet();

            Settings[BundleId].Add(unit,unitId);
        }

        public void AddUnit(string bundle,SpecificAdUnit unit, string unitId)
        {
            if(Settings.ContainsKey(bundle))
            {
                Settings[bundle].Add(unit,unitId);
            } else {
                throw new KeyNotFoundException("Bundle not present " + bundle);
            }
        }

        public string GetUnitId(string unitName)
        {
        	CheckBundleSet();
        	
            // Returns the id of the first key with that UnitName and throws
            // InvalidOperationException when none matches.
            return Settings[BundleId].First(x => x.Key.UnitName.Equals(unitName)).Value;
        }

        private void CheckBundleSet()
        {
           
        	if (string.IsNullOrEmpty(BundleId)) {
        		throw new InvalidOperationException("Bundle id not set");
        	}
        }
    }
}
