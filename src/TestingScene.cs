/*
 * Builds a test screen that initialises the enabled ad networks and creates one button per
 * configured ad unit. Start creates the engine factory and takes the settings asset from the
 * inspector or from Resources. If an AdsHelper instance exists, Start copies its bundle, sets it
 * up and subscribes logging handlers. Only when settings are present does it initialise networks
 * and then build units, both keyed by _Bundle, so the bundle must be settled first. Unit events
 * and helper events end in shared handlers that log through Debug.Log, while reward results and
 * banner size changes also show in _MesageHolder and clear three seconds later.
 */
using System;
using System.Collections;
using System.Linq;
using Assets.Ads;
using Assets.Ads.Models;
using Assets.Ads.AdEngines;
using Assets.Ads.Models.Enums;
using Assets.Ads.Models.Newtworks;
using Assets.Ads.Scriptableobjects;
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public class TestingScene : MonoBehaviour
{

    /// <summary>
    /// When this is left unassigned, Start falls back to the "AdSettings" resource; if both are
    /// missing, no networks or unit buttons are set up.
    /// </summary>
    public AdIdSettings _IdSettings;

    public Transform _BannerUnitsPlaceolder;
    public Transform _InterestUnitsPlaceolder;
    public Transform _RewardedVideoUnitsPlaceolder;
    public Text _MesageHolder;
    public Button _AdButtonPrefab;

    /// <summary>
    /// Key passed to every settings lookup below, so it selects which network settings and unit
    /// list are used; AdsHelper's value replaces the inspector value when a helper exists.
    /// </summary>
    public string _Bundle;

    private IAdEngineFactory _adEngineFactory;

    #region Unity Logic  
   
	// Use this for initialization
	void Start ()
	{        
        // Must exist before SetupAdUnits, since every unit creation passes this factory.
        _adEngineFactory = new AdEngineFactory();

        //try load Ad settings data from resources
	    if (_IdSettings==null)
	    {
	        // Resources.Load yields null when no AdIdSettings asset is at that path, which leaves
	        // _IdSettings null.
	        var resources = Resources.Load<AdIdSettings>("AdSettings");
            if (resources!=null)
            {
                _IdSettings = resources;                
            }
	    }

        //use default ads helper to setup Ads
	    if (AdsHelper.Instance != null)
        {

	        Debug.Log("AdsTest: " + AdsHelper.Instance._Bundle);

            // Copied before SetupAdNetworks and SetupAdUnits run below, so both look up the
            // helper's bundle rather than the inspector value.
            _Bundle = AdsHelper.Instance._Bundle;

            AdsHelper.Instance.SetupAds();

            #region Setup Custom Callback for ads operations

            // These subscriptions are never removed by this class.
            AdsHelper.Instance.Banner.OnAdShown += OnAdShown;
            AdsHelper.Instance.Banner.OnAdLoaded += OnAdLoaded;
            AdsHelper.Instance.Banner.OnSizeChanged += BannerOnOnSizeChanged;
            AdsHelper.Instance.Banner.OnAdLoading += OnAdLoading;
            AdsHelper.Instance.Banner.OnShowRequest += OnShownRequest;

            AdsHelper.Instance.Interstitial.OnAdShown += OnAdShown;
            AdsHelper.Instance.Interstitial.OnShowRequest += OnShownRequest;
            AdsHelper.Instance.Interstitial.OnAdLoaded += OnAdLoaded;
            AdsHelper.Instance.Interstitial.OnAdLoading += OnAdLoading;

            AdsHelper.Instance.RewardedVideo.OnAdShown += OnAdShown;
            AdsHelper.Instance.RewardedVideo.OnAdLoaded += OnAdLoaded;
            AdsHelper.Instance.RewardedVideo.OnShowRequest += OnShownRequest;
            AdsHelper.Instance.RewardedVideo.OnAdLoading += OnAdLoading;

            #endregion
        }
          

        //if no ad service is initialized with scene itselfs script, it is left disabled

	    if (_IdSettings!=null)
	    {
	        // Networks are initialised before units are created and told to Load.
	        SetupAdNetworks();
            SetupAdUnits();	    
        }
	}

    /// <summary>
    /// Find ad Units for given network
    /// </summary>
    private void SetupAdUnits()
    {
        // Units whose Type matches none of the three cases are skipped without a message.
        var adUnits = _IdSettings.GetAdUnits(_Bundle);

        foreach (var unit in adUnits)
        {
            switch (unit.Type)
            {
                case AdType.Banner:
                    NewBannerAdUnit(unit);
                    break;
                case AdType.Interest:
                    NewInterestAdUnit(unit);
                    break;
                case AdType.RewardedVideo:
                    NewRewardVideoAdUnit(unit);
                    break;
            }
        }
    }

    /// <summary>
    /// Simple test method that sets up Banner
    /// </summary>
    /// <param name="unit"></param>
    private void NewBannerAdUnit(SpecificAdUnit unit)
    {
        // The factory can return null, which is checked below; in that case no button is created.
        var adUnit = AdUnitFactory.CreateUnit<IBannerUnit>(unit,_adEngineFactory);

        if (adUnit != null)
        {            
            // Position is always Bottom, and the size is chosen from the unit name by
            // GetBannerSize.
            adUnit.SetupUnit(new BannerAdUnitSetup {AdUnitId = unit.UnitId, AdPosition = AdUnitPosition.Bottom, AdSize = GetBannerSize(unit)});

            // Handlers are attached before Load so that load success or failure events are
            // received.
            SetHandlers(adUnit);

            adUnit.Load();

            var button = Instantiate(_AdButtonPrefab,_BannerUnitsPlaceolder);
            // Forces unit scale on the new button whatever scale the prefab carries.
            button.transform.localScale = Vector3.one;

            // The banner label comes from the unit's setup, while the interstitial and rewarded
            // buttons use the settings entry's UnitName.
            button.transform.GetComponentInChildren<Text>().text = adUnit.GetUnitSetup().UnitName;

            // The closure captures this adUnit, so each button drives its own unit; Show is called
            // even when IsReady is false, because readiness is only logged.
            button.onClick.AddListener(() =>
            {
                Debug.Log("AdsTest: " + adUnit.GetUnitSetup() + " Ready " + adUnit.IsReady());
                adUnit.Show();
            });
        }
    }

    /// <summary>
    /// Simple setup method for Interctitial ad
    /// </summary>
    /// <param name="unit"></param>
    private IInterstitialUnit NewInterestAdUnit(SpecificAdUnit unit)
    {
        // Returns null when the factory creates nothing; SetupAdUnits ignores the returned value.
        var adUnit = AdUnitFactory.CreateUnit<IInterstitialUnit>(unit,_adEngineFactory);

        if (adUnit != null)
        {        
            adUnit.SetupUnit(new InterestialAdUnitSetup {AdUnitId = unit.UnitId});

            SetHandlers(adUnit);

            adUnit.Load();
        
            var button = Instantiate(_AdButtonPrefab,_InterestUnitsPlaceolder);
            button.transform.localScale = Vector3.one;

            button.transform.GetComponentInChildren<Text>().text = unit.UnitName;

            button.onClick.AddListener(() =>
            {
                Debug.Log("AdsTest: " + adUnit.GetUnitSetup() + " Ready " + adUnit.IsReady());
                var show = adUnit.Show();
                Debug.Log("AdsTest: " + adUnit.GetUnitSetup() + " Shoved " + show);
            });
        }
        return adUnit;
    }


    /// <summary>
    /// Simple setup method for RewardedVideo ad
    /// </summary>
    /// <param name="unit"></param>
    private IRewardedVideoUnit NewRewardVideoAdUnit(SpecificAdUnit unit)
    {
        //create new RewardVideoAdUnit
        var adUnit = AdUnitFactory.CreateUnit<IRewardedVideoUnit>(unit,_adEngineFactory);

        if (adUnit!=null)
        {
            //Setup new RewardVideoAdUnit
            adUnit.SetupUnit(new RewardedVideoAdSetup {AdUnitId = unit.UnitId});

            //attach handlers to events
            SetHandlers(adUnit);

            //request new ad
            adUnit.Load();

            //debug purposes
            var button = Instantiate(_AdButtonPrefab,_RewardedVideoUnitsPlaceolder);
            button.transform.localScale = Vector3.one;

            button.transform.GetComponentInChildren<Text>().text = unit.UnitName;

            //attach Action to button to show RewardedVideo Ad
            button.onClick.AddListener(() =>
            {
                Debug.Log("AdsTest: " + adUnit.GetUnitSetup() + " Ready " + adUnit.IsReady());
                // VideoShow is passed as the completion callback and receives the boolean result.
                var show = adUnit.Show(VideoShow);
                Debug.Log("AdsTest: " + adUnit.GetUnitSetup() + " shoved " + show);
            });

        }
        return adUnit;
    }

    //Action that is called after test reward video has been closed
    private void VideoShow(bool showed)
    {
        // Each call starts its own three-second clear timer.
        _MesageHolder.text = "Video showed rewarded " + showed;
        StartCoroutine(ClearMessage(3));
    }

    //debug purposes
    private IEnumerator ClearMessage(float time)
    {
        // WaitForSeconds counts scaled game time.
        yield return new WaitForSeconds(time);
        _MesageHolder.text = string.Empty;

    }

    /// <summary>
    /// Sets handlers methods to instantiated Ad unit
    /// </summary>
    private void SetHandlers(IAdUnit adUnit)
    {
        // The lambdas pass the unit itself instead of the raw sender, so the handlers always get
        // an IAdUnit; because they are anonymous they cannot be unsubscribed later.
        adUnit.OnAdLoaded += (sender, args) => OnAdLoaded(adUnit, args);
        adUnit.OnAdFailedToLoad += (sender, args) => OnAdFailedToLoad(adUnit, args);
        adUnit.OnAdOpening += (sender, args) => OnAdOpening(adUnit, args);
        adUnit.OnAdClosed += (sender, args) => OnAdClosed(adUnit, args);
        adUnit.OnAdLeavingApplication += (sender, args) => OnAdLeavingApplication(adUnit, args);
        adUnit.OnAdShown += (sender, args) => OnAdShown(adUnit,args);
    }

    /// <summary>
    /// No Ad sizes are specified, we can implement checking for Banner type here
    /// </summary>
    /// <param name="unit"></param>
    /// <returns></returns>
    private BannerAdSize GetBannerSize(SpecificAdUnit unit)
    {
        // Example: a name containing "Classic" gets CalsicBanner, and any other name gets
        // SmartBanner; string.Contains matches case-sensitively, so "classic" falls through.
        if (unit.UnitName.Contains("Classic")) return BannerAdSize.CalsicBanner;

        return BannerAdSize.SmartBanner;
    }
    #endregion

    #region Ad Callbacks

    public void OnAdFailedToLoad(IAdUnit sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("AdsTest: OnAdFailedToLoad "+ sender.GetUnitSetup() +" "+  args.Message);

    }

    public void OnAdShown(object sender, AdUnitEventArguments args)
    {
        Debug.Log("AdsTest: OnAdShown " + args._AdUnit);

    }

    public void OnShownRequest(object sender, AdUnitEventArguments args)
    {
        // Helper events may carry no unit, and then the sender's type name is logged instead.
        if (args._AdUnit != null )
        {
            Debug.Log("AdsTest: Show request " + args._AdUnit);
        }
        else
        {
            Debug.Log("AdsTest: Show request " + sender.GetType().Name);
            
        }

    }

    //handler Action when an Ad is loading
    public void OnAdLoading(object sender, AdUnitEventArguments args)
    {        
        Debug.Log("AdsTest: OnAdLoading " + args._AdUnit);
    }

    //handler Action when an Ad was successfully loaded
    public void OnAdLoaded(object sender, EventArgs args)
    {
        // Accepts two kinds of sender: unit events from SetHandlers pass an IAdUnit, and a
        // SpecificAdUnit passed directly as sender is also accepted.
        SpecificAdUnit adUnit = null;
	    try
	    {
            // For a sender that is not an IAdUnit, the cast gives null and the next call throws;
            // the empty catch swallows that so the second check can run.
            var senderAsUnit = sender as IAdUnit;
            adUnit = senderAsUnit.GetUnitSetup();
	    }
        catch (Exception)
	    {
	    }
	    try
        {
            var senderAsUnit = sender as SpecificAdUnit;
            // A SpecificAdUnit sender takes precedence; if neither check matches, adUnit stays
            // null and nothing is logged.
            if (senderAsUnit != null)
            {
                adUnit = senderAsUnit;
            }
	    }
        catch (Exception)
	    {
	    }

        if (adUnit!=null)
        {
            Debug.Log("AdsTest: OnAdLoaded " + adUnit);
        }


    }

    //just a debug methods
    public void OnAdOpening(IAdUnit sender, EventArgs args)
    {
        Debug.Log("AdsTest: OnAdOpening " + sender.GetUnitSetup());

    }
    public void OnAdClosed(IAdUnit sender, EventArgs args)
    {
        Debug.Log("AdsTest: OnAdClosed " + sender.GetUnitSetup());

    }
    public void OnAdLeavingApplication(IAdUnit sender, EventArgs args)
    {
        Debug.Log("AdsTest: OnAdLeavingApplication " + sender.GetUnitSetup());

    }
    #endregion

    #region setup

    /// <summary>
    /// Banner size changed handler
    /// </summary>
    private void BannerOnOnSizeChanged(object sender, ResetBannerShiftEventArguments resetBannerShiftEventArguments)
    {
        Debug.Log("AdsTest: Banner Size set " + resetBannerShiftEventArguments._Width + ", y: " + resetBannerShiftEventArguments._Height);

        // Shows the new banner dimensions on screen until ClearMessage empties the text.
        _MesageHolder.text = "Banner size changed x: " + resetBannerShiftEventArguments._Width + ", y: " + resetBannerShiftEventArguments._Height;
        StartCoroutine(ClearMessage(3f));
    }    

    /// <summary>
    /// Should setup ID for Ads partners
    /// </summary>
    private void SetupAdNetworks()
    {
        //Admob
        if (_IdSettings._AdMobEnabled)
        {
            // Each network is gated by its own flag and initialised independently, in the order
            // AdMob, AdColony, AppLovin, Unity Ads.
            SetupAdMob();
        }

        //AdColony
        if (_IdSettings._AdColonyEnabled)
        {
            SetupAdColony();
        }

        //AppLovin
        if (_IdSettings._AppLovinEnabled)
        {
            SetupAppLovin();
        }

        //UnityAds
        if (_IdSettings._UnityEnabled)
        {
            SetupUnityAds();
        }
    }

    /// <summary>
    /// Not a lot setup here
    /// </summary>
    private void SetupAdMob()
    {
        var admobSettings = _IdSettings.GetAdMobSettings(_Bundle);

        // Starts the Google Mobile Ads SDK with the bundle's app id.
        MobileAds.Initialize(admobSettings.AppId);
    }

    /// <summary>
    /// Read poper keys, set target GO for listener
    /// </summary>
    private void SetupAppLovin()
    {

        AppLovin.InitializeSdk();

        // The SDK key is applied after InitializeSdk, following the order of these calls.
        AppLovin.SetSdkKey(_IdSettings.GetAppLovinSettings(_Bundle).AppLovinKey);

        // Registers this GameObject, identified by its name, as the listener target for AppLovin.
        AppLovin.SetUnityAdListener(gameObject.name);

    }

    private void onAppLovinEventReceived(string ev)
    {        
    }

    private void SetupUnityAds()
    {
        // On platforms where Unity Ads is not supported, nothing is initialised and nothing is
        // logged.
        if (UnityEngine.Advertisements.Advertisement.isSupported)
        {            
            Log.Debug("Initialised id:" + UnityEngine.Advertisements.Advertisement.gameId);

            // Logged before Initialize, so the output shows the key together with the state before
            // initialisation.
            Log.Debug("Initialised:"+ _IdSettings.GetUnityAdsSettings(_Bundle).UnityKey,UnityEngine.Advertisements.Advertisement.isInitialized);

            UnityEngine.Advertisements.Advertisement.Initialize(_IdSettings.GetUnityAdsSettings(_Bundle).UnityKey);

            Log.Debug("Initialised id:" + UnityEngine.Advertisements.Advertisement.gameId);
        }

    }

    private void SetupAdColony()
    {
        var adColonySettings = _IdSettings.GetAdColonySettings(_Bundle);

        // Configures AdColony with the app key, no options and the zone ids taken from the
        // bundle's unit list.
        AdColony.Ads.Configure(adColonySettings.AdColonyKey, null, adColonySettings.AdUnits.Select(x=>x.UnitId).ToArray());

        AdColony.Ads.OnConfigurationCompleted += AdsOnOnConfigurationCompleted;
    }

    private void AdsOnOnConfigurationCompleted(System.Collections.Generic.List<AdColony.Zone> zones)
    {
        foreach (var zone in zones)
        {
            // Logs every zone returned once configuration completes.
            Debug.Log("AdsTest: AdColony Zone configured "+zone.toJsonString());
        }
    }

    #endregion setup
  
    /// <summary>
    /// Public entry point for the helper's own banner flow; it bypasses the units created here and
    /// does nothing without an AdsHelper.
    /// </summary>
    public void BannerCascadeShow()
    {
        if (AdsHelper.Instance != null)
        {
	        Debug.Log("AdsTest: Showing Banner Cascade");

            AdsHelper.Instance.Banner.ShowBanner();
        }
    }

    public void InterestCascadeShow()
    {
        if (AdsHelper.Instance!=null)
        {
            Debug.Log("AdsTest: Showing Interest Cascade");

            // Routes through the helper's interstitial with the Test position instead of any unit
            // created in this scene.
            AdsHelper.Instance.Interstitial.Show(InterestPosition.Test);
        }
    }

    public void RewVideoCascadeShow()
    {

        if (AdsHelper.Instance != null)
        {
	        Debug.Log("AdsTest: Showing RewVideo Cascade");

            // Uses the same VideoShow callback as the per-unit rewarded buttons, so the result
            // message looks the same.
            AdsHelper.Instance.RewardedVideo.Show(VideoShow);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
