/*
 * Holds per-bundle ad settings for four ad networks as a ScriptableObject and keeps the bundle
 * list and the four per-network settings lists in step. Each bundle added through AddBundle gets
 * one entry in each network list, tagged by BundleId, and ChangeBundle and DeleteBundle rename or
 * remove those entries across all four lists. When a bundle already exists, an enabled network's
 * entry for the first bundle is cloned for the new one, so its ad units carry over. The getters
 * look entries up by BundleId, and AddAdUnit and RemoveAdUnit route a unit to the right network
 * list through GetNetworkAdUnits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Ads.Models;
using Assets.Ads.Models.Enums;
using Assets.Ads.Models.Newtworks;
using UnityEngine;

namespace Assets.Ads.Scriptableobjects
{
    public class AdIdSettings : ScriptableObject
    {


        #region Fields
        /// <summary>
        /// Flag indicates use AdMob network or not
        /// </summary>
        public Boolean _AdMobEnabled;

        /// <summary>
        /// Flag indicates use AdColony network or not
        /// </summary>
        public Boolean _AdColonyEnabled;

        /// <summary>
        /// Flag indicates use AppLovin network or not
        /// </summary>
        public Boolean _AppLovinEnabled;

        /// <summary>
        /// Flag indicates use Unity network or not
        /// </summary>
        public Boolean _UnityEnabled;

        /// <summary>
        /// All package id
        /// </summary>
        public List<String> _Bundles = new List<String>();

        /// <summary>
        /// AdMob settings
        /// </summary>
        public List<AdMobSettings> _AdMobSettings = new List<AdMobSettings>();

        /// <summary>
        /// AdColony settings
        /// </summary>
        public List<AdColonySettings> _AdColonySettings = new List<AdColonySettings>();

        /// <summary>
        /// AppLovin settings
        /// </summary>
        public List<AppLovinSettings> _AppLovinSettings = new List<AppLovinSettings>();

        /// <summary>
        /// Unity settings
        /// </summary>
        public List<UnityAdsSettings> _UnityAdsSettings = new List<UnityAdsSettings>();
        #endregion

        /// <summary>
        /// Get all bundles
        /// </summary>
        public IEnumerable<String> GetBundles()
        {
            // Returns the stored list rather than a copy; its order is insertion order, except
            // that ChangeBundle moves a renamed bundle to the end.
            return _Bundles;
        }

        /// <summary>
        /// Add new bundle 
        /// </summary>
        public void AddBundle(String adBundle)
        {
            // With bundles already present, the first one in the list is the template source; for
            // example, with bundles [a, b], adding c copies the enabled networks' settings of a,
            // not b.
            if (_Bundles.Count > 0)
            {
                var bundle = _Bundles.First();
                //add new bundle into bundle list
                _Bundles.Add(adBundle);
                // Each Fill method adds exactly one entry for the new bundle to its own network
                // list, so every list keeps one entry per bundle, whether copied or empty.
                FillNewAdMobBundleFromOld(adBundle, bundle);
                FillNewAdColonyBundleFromOld(adBundle, bundle);
                FillNewAppLovinBundleFromOld(adBundle, bundle);
                FillNewUnityBundleFromOld(adBundle, bundle);
            }
            else
            {
                //add new bundle into bundle list
                _Bundles.Add(adBundle);
                //Create new ad unit list for adId;
                _AdMobSettings.Add(new AdMobSettings { BundleId = adBundle });
                _AdColonySettings.Add(new AdColonySettings { BundleId = adBundle });
                _AppLovinSettings.Add(new AppLovinSettings { BundleId = adBundle });
                _UnityAdsSettings.Add(new UnityAdsSettings { BundleId = adBundle });
            }
        }

        /// <summary>
        /// Change name bundle
        /// </summary>
        /// <param name="adBundle">Old bundle</param>
        /// <param name="newValue">New bundle</param>
        public void ChangeBundle(String adBundle, String newValue)
        {
            // Null when adBundle is not in the list, so renaming an unknown bundle changes
            // nothing.
            String ab = _Bundles.FirstOrDefault(x => x.Equals(adBundle));
            // Renaming to the same value is skipped. The new name is appended, so the renamed
            // bundle moves to the end of _Bundles and may stop being the template source that
            // AddBundle copies from.
            if (ab != null && !adBundle.Equals(newValue))
            {
                _Bundles.Remove(ab);
                _Bundles.Add(newValue);

                // ToList takes a snapshot before ForEach sets BundleId, and every entry carrying
                // the old name is renamed, not just the first.
                _AdMobSettings.Where(x => x.BundleId == adBundle).ToList().ForEach(x => x.BundleId = newValue);
                _AdColonySettings.Where(x => x.BundleId == adBundle).ToList().ForEach(x => x.BundleId = newValue);
                _UnityAdsSettings.Where(x => x.BundleId == adBundle).ToList().ForEach(x => x.BundleId = newValue);
                _AppLovinSettings.Where(x => x.BundleId == adBundle).ToList().ForEach(x => x.BundleId = newValue);
            }
           
        }

        /// <summary>
        ///  Delete from a list
        /// </summary>
        public void DeleteBundle(String bundle)
        {
            // Unknown names are ignored; List.Remove drops only the first equal string, while
            // RemoveAll drops every settings entry with that BundleId.
            if (_Bundles.Contains(bundle))
            {
                _Bundles.Remove(bundle);
                _AdMobSettings.RemoveAll(x => x.BundleId == bundle);
                _AdColonySettings.RemoveAll(x => x.BundleId == bundle);
                _AppLovinSettings.RemoveAll(x => x.BundleId == bundle);
                _UnityAdsSettings.RemoveAll(x => x.BundleId == bundle);
            }
        }


        /// <summary>
        /// Fill all static ad setting with old data
        /// </summary>
        /// <param name="adBundle">New id package</param>
        /// <param name="bundle">Old id package</param>
        private void FillNewAdMobBundleFromOld(String adBundle, String bundle)
        {
            AdMobSettings settings;
            // A disabled network never copies the template, so its new entry starts empty; an
            // enabled one clones the first entry whose BundleId matches the template bundle, or
            // starts empty if none matches.
            if (_AdMobEnabled)
            {
                settings = _AdMobSettings.FirstOrDefault(x => x.BundleId == bundle);
                if (null != settings)
                {
                    var am = settings.Clone();
                    // Re-tagging the clone is what makes it findable under the new bundle; without
                    // it the list would hold two entries for the template bundle and none for the
                    // new one.
                    am.BundleId = adBundle;
                    _AdMobSettings.Add(am);
                }
                else
                {
                    _AdMobSettings.Add(new AdMobSettings { BundleId = adBundle });
                }
            }
            else
            {
                _AdMobSettings.Add(new AdMobSettings { BundleId = adBundle });
            }
        }

        /// <summary>
        /// Same steps as the AdMob method, gated by _AdColonyEnabled and working on
        /// _AdColonySettings.
        /// </summary>
        private void FillNewAdColonyBundleFromOld(String adBundle, String bundle)
        {
            AdColonySettings settings;
            if (_AdColonyEnabled)
            {
                settings = _AdColonySettings.FirstOrDefault(x => x.BundleId == bundle);
                if (null != settings)
                {
                    var am = settings.Clone();
                    am.BundleId = adBundle;
                    _AdColonySettings.Add(am);
                }
                else
                {
                    _AdColonySettings.Add(new AdColonySettings { BundleId = adBundle });
                }
            }
            else
            {
                _AdColonySettings.Add(new AdColonySettings { BundleId = adBundle });
            }
        }

        /// <summary>
        /// Same steps as the AdMob method, gated by _AppLovinEnabled and working on
        /// _AppLovinSettings.
        /// </summary>
        private void FillNewAppLovinBundleFromOld(String adBundle, String bundle)
        {
            AppLovinSettings settings;
            if (_AppLovinEnabled)
            {
                settings = _AppLovinSettings.FirstOrDefault(x => x.BundleId == bundle);
                if (null != settings)
                {
                    var am = settings.Clone();
                    am.BundleId = adBundle;
                    _AppLovinSettings.Add(am);
                }
                else
                {
                    _AppLovinSettings.Add(new AppLovinSettings { BundleId = adBundle });
                }
            }
            else
            {
                _AppLovinSettings.Add(new AppLovinSettings { BundleId = adBundle });
            }
        }

        /// <summary>
        /// Same steps as the AdMob method, gated by _UnityEnabled and working on _UnityAdsSettings.
        /// </summary>
        private void FillNewUnityBundleFromOld(String adBundle, String bundle)
        {
            UnityAdsSettings settings;
            if (_UnityEnabled)
            {
                settings = _UnityAdsSettings.FirstOrDefault(x => x.BundleId == bundle);
                if (null != settings)
                {
                    var am = settings.Clone();
                    am.BundleId = adBundle;
                    _UnityAdsSettings.Add(am);
                }
                else
                {
                    _UnityAdsSettings.Add(new UnityAdsSettings { BundleId = adBundle });
                }
            }
            else
            {
                _UnityAdsSettings.Add(new UnityAdsSettings { BundleId = adBundle });
            }
        }

        #region SPECIFIC ADUNIT FUNCTION
        /// <summary>
        /// Enumerable.First throws InvalidOperationException when no entry has this BundleId, so
        /// these getters need a bundle that was added through AddBundle; with duplicates the
        /// earliest entry wins.
        /// </summary>
        public AdMobSettings GetAdMobSettings(String bundle)
        {
            return _AdMobSettings.First(x => x.BundleId == bundle);
        }
        public AdColonySettings GetAdColonySettings(String bundle)
        {
            return _AdColonySettings.First(x => x.BundleId == bundle);
        }

        public AppLovinSettings GetAppLovinSettings(String bundle)
        {
            return _AppLovinSettings.First(x => x.BundleId == bundle);
        }

        public UnityAdsSettings GetUnityAdsSettings(String bundle)
        {
            return _UnityAdsSettings.First(x => x.BundleId == bundle);
        }

        /// <summary>
        /// Dispatches on the network enum to the matching getter; any value outside the four
        /// handled cases returns null.
        /// </summary>
        public AdNetworkSettings GetNetworkAdUnits(AdNetwork network, string bundle)
        {
            switch (network)
            {
                case AdNetwork.AdMob:
                    return GetAdMobSettings(bundle);
                case AdNetwork.AdColony:
                    return GetAdColonySettings(bundle);
                case AdNetwork.AppLovin:
                    return GetAppLovinSettings(bundle);
                case AdNetwork.Unity:
                    return GetUnityAdsSettings(bundle);
            }
            return null;
        }

        /// <summary>
        /// Builds a new list from the enabled networks only, in the order AdColony, AdMob,
        /// AppLovin, Unity; a disabled network contributes nothing even if it has units stored.
        /// </summary>
        public List<SpecificAdUnit> GetAdUnits(String bundle)
        {
            var list = new List<SpecificAdUnit>();
            if (_AdColonyEnabled)
                list.AddRange(GetAdColonySettings(bundle).AdUnits);
            if (_AdMobEnabled)
                list.AddRange(GetAdMobSettings(bundle).AdUnits);
            if (_AppLovinEnabled)
                list.AddRange(GetAppLovinSettings(bundle).AdUnits);
            if (_UnityEnabled)
                list.AddRange(GetUnityAdsSettings(bundle).AdUnits);

            return list;
        }

        /// <summary>
        /// Add specific ad unit
        /// </summary>
        public void AddAdUnit(SpecificAdUnit unity, Dictionary<String, String> ids)
        {
            // Keys of ids are bundle names and the values are passed on to AddUnit; each bundle
            // receives the result of its own Clone call rather than the same argument object.
            foreach (var kvp in ids)
            {
                var set = GetNetworkAdUnits(unity.Network, kvp.Key);
                set.AddUnit(unity.Clone(), kvp.Value);
            }
        }

        public void RemoveAdUnit(SpecificAdUnit unity)
        {
            // Removes the unit by its UnitName from that network's settings in every bundle of
            // _Bundles, so each listed bundle must have an entry for the network.
            foreach (String bundle in _Bundles)
            {
                var set = GetNetworkAdUnits(unity.Network, bundle);
                set.RemoveUnit(unity.UnitName);
            }
        }

        #endregion
    }
}
