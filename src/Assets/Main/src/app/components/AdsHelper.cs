/*
 * Unity component that keeps one ad manager alive across scenes. It initialises each enabled
 * network's SDK from per-bundle settings, then builds the cascaded interstitial, rewarded video
 * and banner objects that callers reach through Instance. Setup runs in Start unless
 * _OverrideInitByCode is set, in which case Initialise must supply the bundle that keys every
 * settings lookup. AppLovin events are forwarded to the rewarded video and interstitial objects.
 */
using System.Linq;
using Assets.Ads;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.Ads.Models.Enums;
using Assets.Ads.Models.Newtworks;
using Assets.Ads.Scriptableobjects;
using UnityEngine;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine.Advertisements;

namespace Assets.Main.src.app.components 
{
    public class AdsHelper : MonoBehaviour
	{
		public static AdsHelper Instance;
		
		public float[] _InterestPositionTimes;
		public AdsCascadeSettings _AdCascades = new AdsCascadeSettings();

		public AdIdSettings _IdSettings;
		public bool _OverrideInitByCode;

		protected CascadeAdUnitFactory _specificFactory;
		
		[SerializeField]
		private string _bundle;

		private IBanner m_Banner;
		private IRewardedVideo m_RewardedVideo;
		private IInterstitial m_Interstitial;
		
		private bool _settingsLoaded;

		public static bool _AdsDisabled;
		
		public string _Bundle
		{
			get { return _bundle; }
		}

		private void Awake()
		{
			// The newer instance wins: the earlier component is destroyed, and this one takes its
			// place and persists across scene loads.
			if(Instance != null && Instance != this)
			{
				Destroy(Instance);
				Instance = null;
			}			
			
			if(Instance == null)
			{
				Instance = this;
				DontDestroyOnLoad(this);
			}
		}
		
		private void Start()
		{
			// When initialisation is left to code, nothing is set up until Initialise is called
			// with the bundle.
			if (_OverrideInitByCode)
				return;
			
			 Init();
		}
		private void Init()
		{
			// The SDKs are set up first, and the ad objects are then built from the same bundle's
			// unit list.
			SetupAdNetworks();
			SetupAds();
		}

		internal void SetupAds()
		{
			_specificFactory = GetSpecificAdFactory();

			m_Interstitial = _specificFactory.CreateInterestial(_AdCascades.InterestCascade, GetInterestTime);
			m_RewardedVideo = _specificFactory.CreateRewardedVideo(_AdCascades.RewardedVideoCasade);
			m_Banner = _specificFactory.CreateBanner(_AdCascades.BannerCascade);
		}
		
		public void Initialise(string bundle)
		{
			_bundle = bundle;
			
			Init();
		}

		public IBanner Banner
		{
			get { return m_Banner; }
		}

		public IInterstitial Interstitial
		{
			get { return m_Interstitial; }
		}

		public IRewardedVideo RewardedVideo
		{
			get { return m_RewardedVideo; }
		}

		private void SetupAdNetworks()
		{
	    	if(_IdSettings._AdMobEnabled)
				SetupAdMob();

			if(_IdSettings._AdColonyEnabled)
				SetupAdColony();
			
			// configure AppLovin
			if(_IdSettings._AppLovinEnabled)
				SetupAppLovin();
			
			if(_IdSettings._UnityEnabled)
				SetupUnityAds();
        }

		protected CascadeAdUnitFactory GetSpecificAdFactory()
		{
			return new CascadeAdUnitFactory(new AdEngineFactory(),_IdSettings.GetAdUnits(_bundle));			
		}

		private void SetupAppLovin()
		{
	        AppLovin.InitializeSdk();
	        AppLovin.SetSdkKey(_IdSettings.GetAppLovinSettings(_bundle).AppLovinKey);
	        // AppLovin callbacks are addressed to this GameObject by its name.
	        AppLovin.SetUnityAdListener(gameObject.name);
		}

		private void onAppLovinEventReceived(string ev)
		{
			// Both forwards run for every event, and the cast requires the interstitial to be a
			// CascadeInterestial.
			RewardedVideo._OnVideoResultAdApplovin(ev);
			((CascadeInterestial) Interstitial)._OnAdApplovin(ev);
		}

		private void SetupAdMob()
		{
		    var settings = _IdSettings.GetAdMobSettings(_bundle);
			
		    GoogleMobileAds.Api.MobileAds.Initialize(settings.AppId);
		}

		private void SetupUnityAds()
		{
			if (Advertisement.isSupported)
			{
				Log.Debug("Initialised:" +  _IdSettings.GetUnityAdsSettings(_bundle).UnityKey,Advertisement.isInitialized);
				// The second argument turns test mode off, and the log lines around this call
				// record isInitialized before and after it.
				Advertisement.Initialize (_IdSettings.GetUnityAdsSettings(_bundle).UnityKey, false);
				Log.Debug("Initialised:" +  _IdSettings.GetUnityAdsSettings(_bundle).UnityKey, Advertisement.isInitialized);
			}
		}

		private void SetupAdColony()
		{
			var settings = _IdSettings.GetAdColonySettings(_bundle);
			
			// No app options are passed, and the zone list is the UnitId of every AdColony unit
			// configured for this bundle.
			AdColony.Ads.Configure(settings.AdColonyKey,null, settings.AdUnits.Select(x => x.UnitId).ToArray());
		}

		private float GetInterestTime(InterestPosition pos)
		{
			// The enum's integer value is used as the index, so a position with value 2 reads
			// element 2. The array therefore needs an entry for every position.
			return _InterestPositionTimes[(int)pos];
		}
	}
}
