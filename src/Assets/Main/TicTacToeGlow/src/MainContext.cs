/*
 * Acts as the persistent startup object: Awake publishes a static instance and keeps it across
 * scene loads, and Start runs a fixed sequence that wires the per-frame update loop, Play Games,
 * analytics, purchases, session counting, time management, ads, update prompts, cross-promo and
 * game promo. Most steps read and write the shared GameModel state and save it. SetupTestingGroups
 * runs before IncreaseSessionCounter, so on a first launch it sees a counter of zero, while
 * SetupGamePromo runs after and sees the incremented count. Quit and pause both flush session
 * logs, schedule notifications and save.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Assets.External_Assets;
using Assets.External_Assets.Utils;
using Assets.Main.Common.src;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.TicTacToeGlow.src.app.helpers;
using Assets.Main.TicTacToeGlow.src.app.model;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src {
public class MainContext : MonoBehaviour {
	public static MainContext Instance;

	public bool AnalyticsReady;

	public bool _LoggingEnabled;
	public bool _OwerideAdsShow = false;
	public bool _DebugCampainComplete = false;

	[Tooltip("Use 0 for default, 1 for Constelations 2 for basic list")]
	public int _CampaingGroup = 0;

	/// <summary>
	/// Awake runs before any Start in the scene, so Instance is set before other components' Start
	/// methods can read it.
	/// </summary>
	private void Awake() {
		Instance = this;

		Application.runInBackground = true;
		// -1 is Unity's never-sleep value, keeping the screen on.
		Screen.sleepTimeout = (-1);

		DontDestroyOnLoad(transform.gameObject);
	}

	private void Start() {
		// Registers the timeout driver before later steps queue delayed actions with
		// TimeoutSingleton.Add.
		InitCoreUpdate();

		// Subscribes only when a Purchaser exists; OnShopInitialised then hides ads for buyers of
		// the ads-free purchase.
		if (Purchaser.Instance != null) {
			Purchaser.Instance.OnShopInitialised += OnShopInitialised;
		}

		Log.ENABLED = _LoggingEnabled;

		GooglePlayGames.BasicApi.PlayGamesClientConfiguration config =
			new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
				.Build();

		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;
		GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
		// Activate the Google Play Games platform
		GooglePlayGames.PlayGamesPlatform.Activate();

		SetupTestingGroups();
		
		InitializeAnalytics();
		InitializeLocalPurchases();
		IncreaseSessionCounter();
		InitTimeManager();
		AdsSetupAndBannerShow();
		ProcessAppUpdate();
		ShowCrossPromo();
		LogStartEvents();
		SetupGamePromo();
	}

	private void OnShopInitialised() {
		// Each singleton is null-checked before use; the static _AdsDisabled flag is set before
		// the banner is hidden.
		if (AdsHelper.Instance != null && Purchaser.Instance != null && Purchaser.Instance.IsAdsFree()) {
			AdsHelper._AdsDisabled = true;
			AdsHelper.Instance.Banner.HideBanner();
		}
	}

	private static void InitCoreUpdate() {
		UpdateSingleton.Instance.CoreUpdate();
		UpdateSingleton.Instance.Add(TimeoutSingleton.XUpdateFunction);
	}

	private static void LogStartEvents() {
		// Logs the current localization language as an analytics event two seconds after start.
		TimeoutSingleton.Add(2.0f, () => {AnalyticsHelper.LogEvent("Language", "Main Starting", I2.Loc.LocalizationManager.CurrentLanguage);},0);
	}

	private static void ShowCrossPromo() {
		// Scheduled 0.1 s after the language event, so the cross-promo check follows it.
		TimeoutSingleton.Add(2.1f, () => { CrossPromoMediator.Instance.TryToShowOnSessionStart(); }, 0);
	}

	private static void ProcessAppUpdate() {
		// The mediator is built from saved state and any update reward is granted at once; the
		// update window is shown only if the server config asks for it, 15 seconds later, with the
		// required version.
		CheckUpdateMediator.Init(GameModel.Instance._CheckUpdateState); 
		CheckUpdateMediator.Instance.TryToShoRewardFromUpdate();
		if (ServerModel.Instance.CurrentServerConfig.ShowUpdateMessage) {
			TimeoutSingleton.Add(15,() => CheckUpdateMediator.Instance.TryToShowUpdateUpdateVersionWindow(ServerModel.Instance.CurrentServerConfig.AppVersionRequired), 0);
		}
	}

	private void InitializeAnalytics() {
		// The continuation may run off the main thread, so it only sets AnalyticsReady; callers
		// should read that flag rather than assume analytics is ready after Start.
		Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
			var dependencyStatus = task.Result;
			if (dependencyStatus == Firebase.DependencyStatus.Available) {
				AnalyticsReady = true;
			} else {
				Debug.LogError(
					System.String.Format(
						"Could not resolve all Firebase dependencies: {0}", dependencyStatus));
				AnalyticsReady = false;
			}
		});
	}

	private static void IncreaseSessionCounter() {
		// Saved right away; SetupGamePromo, later in Start, reads the new value.
		GameModel.Instance._GameState.SessionCounter++;
		GameModel.Instance.Save();
	}

	private static void InitTimeManager() {
		TimeManager.Init(GameModel.Instance._TimeManagerState);
		// Persists time-manager state each time it signals a refresh.
		TimeManager.Instance.SignalRefresh.AddListener(GameModel.Instance.SaveTimeManazer);
	}

	private void AdsSetupAndBannerShow() {
		AdsInitHelper.InitAds();
	}

	private static void SetupGamePromo() {
		// With superlines enabled, sessions 2 and later enable that game; exactly at session 4 the
		// chained assignment also sets the promo flag and enables the bubble-shooter game.
		if (GameModel.Instance._GameState.Configuration.SuperlinesEnabled && GameModel.Instance._GameState.SessionCounter >= 2) {
			GameModel.Instance._GameState._SuperLinesGameState._GameEnabled = true;
		}
		if (GameModel.Instance._GameState.Configuration.SuperlinesEnabled && GameModel.Instance._GameState.SessionCounter == 4) {
			GameModel.Instance._GameState._SuperLinesGameState._ShowPromo = GameModel.Instance._GameState._BubbleShooterGameState._GameEnabled = GameModel.Instance._GameState._SuperLinesGameState._GameEnabled = true;
		}
	}

	private static void SetupTestingGroups() {
		// Because this runs before the counter increments, SessionCounter 0 means a first launch;
		// such users, or any with group 0, get group 1 with superlines on. Zero difficulty and
		// campaign groups default to 1 and 2, the values of DIFFICULTY_GROUP_LESS_STAGES and
		// CAMPAING_GROUP_LEVEL_SAGA.
		if (GameModel.Instance._GameState.UserGrop == 0 || GameModel.Instance._GameState.SessionCounter == 0) {
			GameModel.Instance._GameState.UserGrop = 1;
			GameModel.Instance._GameState.Configuration.SuperlinesEnabled = true;
		}

		if (GameModel.Instance._GameState.Configuration.DifficultyGroup == 0) {
			GameModel.Instance._GameState.Configuration.DifficultyGroup = 1;
		}

		if (GameModel.Instance._GameState.Configuration.CampaingGroup == 0) {
			GameModel.Instance._GameState.Configuration.CampaingGroup = 2;
		}
	}

	private void FacebookInit() {
		Debug.Log("Facebook Initialized");
	}

	void InitializeLocalPurchases() {
		// Saves only when RemoveAdsPurchased returns true.
		if (GameModel.Instance._GameState.RemoveAdsPurchased()) {
			GameModel.Instance.Save();
		}
	}

	/// <summary>
	/// Returns empty for null or empty input; otherwise hashes the UTF-8 text with the user id
	/// appended and returns 64 uppercase hex characters, since BitConverter emits dash-separated
	/// uppercase pairs and the dashes are removed.
	/// </summary>
	internal static string GetStringSha256Hash(string text) {
		if (string.IsNullOrEmpty(text)) {
			return String.Empty;
		}

		using (var sha = new SHA256Managed()) {
			byte[] textData = Encoding.UTF8.GetBytes(text + GameModel.Instance._GameState.UserId);
			byte[] hash = sha.ComputeHash(textData);
			return BitConverter.ToString(hash).Replace("-", String.Empty);
		}
	}

	private void PlayGamesLogin() {
		Social.localUser.Authenticate((bool sucess) => {
			GameModel.Instance._GameState._GoogleLoged = sucess;
		});
	}

	/// <summary>
	/// Takes the number after "API-" in the OS description, so "...API-29..." gives 29; no match or
	/// a value outside short range returns 0.
	/// </summary>
	public static int GetSdkLevel() {
		string version =
			System.Text.RegularExpressions.Regex.Match(SystemInfo.operatingSystem, @"(API-)[0-9]+").Value.Replace(
				"API-",
				string.Empty);
		short level = 0;
		if (!short.TryParse(version, out level)) {
			level = 0;
		}
		return level;
	}

	public static string GetGameLabel() {
		// Ids 1 to 4 map to their own labels; any other id, including 0, falls to the default
		// label.
		switch (GameModel.Instance._GameState._CurrentGameId) {
			case 1:
				return "97_BS_Ads_Impression"; 
			case 2:
				return "96_LINES_Ads_Impression";
			case 3:
				return "94_HEX_PUZZLE_Ads_Impression";
			case 4:
				return "93_TETRIS_Ads_Impression";
			default:
				return "99_TTT_Ads_Impression";
		}
	}

	void Update() {
		// Drives the shared update loop each frame after the first run in InitCoreUpdate.
		UpdateSingleton.Instance.CoreUpdate();
	}

	private void OnApplicationQuit() {
		Log.Debug("AppQuit - loging session");
		GameModel.Instance._SessionLog.ProcessLogsOnSessionEnd();
		NotificationsHelper.SetOnExitNotifications();
		GameModel.Instance.Save();
	}

	private void OnApplicationPause(bool pause) {
		// Resuming cancels the scheduled exit notifications; pausing runs the same flush,
		// scheduling and save as quitting.
		if (!pause) {
			NotificationsHelper.CancelOnExitNotifications();
		} else {
			Log.Debug("AppPause lost focus - loging session");
			GameModel.Instance._SessionLog.ProcessLogsOnSessionEnd();
			NotificationsHelper.SetOnExitNotifications();
			GameModel.Instance.Save();
		}
	}
}
}
