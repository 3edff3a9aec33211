/*
 * Holds app-wide settings: a numeric app version built from the Unity version string, a default
 * server config loaded from Resources, mutable cross-promo fields, group identifiers, an ad
 * timeout and URL templates.
 */
using Assets.External_Assets;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src {
public class SettingsConstats {
	/// <summary>
	/// Dots are removed, then the first digit run is parsed, so version 1.2.3 gives 123; a version
	/// with no digits throws during type initialisation.
	/// </summary>
	public static int APP_VERSION = int.Parse(
		System.Text.RegularExpressions.Regex.Match(Application.version.Replace(".", string.Empty), @"\d+").Value);

	public static TextAsset DEFAULT_SERVER_CONFIG =
		(TextAsset)Resources.Load("DefaultServerConfig", typeof (TextAsset));

	public static string CrossPromoPackage = string.Empty;
	public static string CrossPromoUrl = string.Empty;

	public const int CAMPAING_GROUP_LEVEL_GRID = 1;
	public const int CAMPAING_GROUP_LEVEL_SAGA = 2;
	public const int DIFFICULTY_GROUP_LESS_STAGES = 1;
	public const int DIFFICULTY_GROUP_MORE_STAGES = 2;
	public const int FULLSCREEN_AD_TIMEOUT = 75;
	public const string ServerUrl = "http://config.example/tictactoe/serverConfigv4.php?v={0}&company={1}";
	public const string CouponServerUrl = "http://config.example/bubbla/coupons.php?k=";
	public const string StoreUrl = "https://play.google.com/store/apps/details?id=com.example.tictactoe";
}
}
