/*
 * Base model for one ad network's settings: the network, its ad units and a bundle id. Subclasses
 * set Network in their constructors. Units are added, looked up and removed by UnitName.
 * CloneUnits gives subclasses deep copies of the unit list for their own Clone methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Ads.Models.Enums;

namespace Assets.Ads.Models
{
    [Serializable]
    public abstract class AdNetworkSettings
    {
        public AdNetwork Network;

        public List<SpecificAdUnit> AdUnits = new List<SpecificAdUnit>();

        public string BundleId;

        protected AdNetworkSettings()
        {
        }

        /// <summary>
        /// Overwrites UnitId on the caller's object and stores that same object, which keeps
        /// whatever Network it already had.
        /// </summary>
        public void AddUnit(SpecificAdUnit unit,string unitId)
        {
            unit.UnitId = unitId;
            AdUnits.Add(unit);
        }

        /// <summary>
        /// New units copy this object's Network, so a subclass constructor must have set it first.
        /// </summary>
        public void AddUnit(string unitName,AdType unityType,string unitId)
        {
            AdUnits.Add(new SpecificAdUnit
            {
                Network = Network,
                Type = unityType,
                UnitName = unitName,
                UnitId = unitId
            });
        }

        public SpecificAdUnit GetUnit(string unitName)
        {
            // Throws InvalidOperationException when no unit has that name.
            return AdUnits.First(x=>x.UnitName.Equals(unitName));
        }

        public void RemoveUnit(string unitName)
        {
            var unit = AdUnits.FirstOrDefault(x => x.UnitName == unitName);

            if (unit != null)
            {
                AdUnits.Remove(unit);
            }
        }

        protected List<SpecificAdUnit> CloneUnits()
        {
            return AdUnits.Select(x => x.Clone()).ToList();
        }
    }
}
