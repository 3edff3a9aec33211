/*
 * A single ad unit that loads on demand and exposes its SpecificAdUnit setup.
 */
using Assets.Ads.Models;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces {
    /// <summary>
    ///     Base interface for each single ad unit.
    /// 
    /// </summary>
    public interface IAdUnit : IAd {
        void Load();
        SpecificAdUnit GetUnitSetup();
    }
}
