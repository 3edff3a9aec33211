/*
 * Models a single ad unit: its network, format, name and id. Equality covers network, type and
 * name, so a unit can key dictionaries. UnitId is left out of Equals and GetHashCode, and Clone
 * makes a field-by-field copy.
 */
using System;
using Assets.Ads.Models.Enums;

namespace Assets.Ads.Models
{
    [Serializable]
    public class SpecificAdUnit
    {
        public AdNetwork Network;

        public AdType Type;

        public string UnitName;
        
        public string UnitId;

        public SpecificAdUnit()
        {
        }

        protected bool Equals(SpecificAdUnit other)
        {
            return Network == other.Network && Type == other.Type && string.Equals(UnitName, other.UnitName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type check, so an instance of a subclass never equals a base instance even
            // when the fields match.
            if (obj.GetType() != GetType()) return false;
            return Equals((SpecificAdUnit) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Example: with Network 1, Type 2 and a null UnitName, (1*397)^2 = 399, then
                // 399*397 = 158403. The unchecked block lets large products wrap instead of
                // throwing.
                var hashCode = (int) Network;
                hashCode = (hashCode*397) ^ (int) Type;
                hashCode = (hashCode*397) ^ (UnitName != null ? UnitName.GetHashCode() : 0);
                return hashCode;
            }
        }

        public SpecificAdUnit Clone()
        {
            return new SpecificAdUnit
            {
                Network = Network, 
                Type = Type,
                UnitId = UnitId,
                UnitName = UnitName
            };
        }

        public override string ToString()
        {
            return string.Format("Name: {0}, Network: {1}, Type: {2}, UnitId:{3}", UnitName, Network, Type, UnitId);
        }
    }
}
