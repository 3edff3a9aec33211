/*
 * Each call goes straight to the static AppLovin class. Plain interstitials follow preload, check,
 * show. Incentivized ones follow load, check readiness, show, and their callbacks reach the game
 * object named through SetRewardHandlerGO, which should be set before those ads run.
 */
namespace Assets.Ads.AdEngines
{
	/// <summary>
	/// A wrapper class that "calls AppLovin SDK"
	/// Purpose is to mock these calls in unit tests
	/// </summary>
	public class AppLovinAdEngine : IAppLovinAdEngine
	{
		/// <summary>
		/// Is an interstitial preloaded?
		/// </summary>
		public bool HasPreloadedInterstitial()
		{
			// Null is passed as the SDK's single argument here and in the other loading and
			// readiness calls; the show calls take no argument.
			return AppLovin.HasPreloadedInterstitial(null);
		}

		/// <summary>
		/// Shows a preloaded interstitial
		/// </summary>
		public void ShowInterstitial()
		{
			AppLovin.ShowInterstitial();
		}

		/// <summary>
		/// Preloads an interstitial
		/// </summary>
		public void PreloadInterstitial()
		{
			AppLovin.PreloadInterstitial(null);
		}

		/// <summary>
		/// Returns true if an incentivized interstitial is ready for display.
		/// </summary>
		public bool IsIncentInterstitialReady()
		{
			return AppLovin.IsIncentInterstitialReady(null);
		}

		/// <summary>
		/// Shows an incentivized interstitial
		/// </summary>
		public void ShowRewardedInterstitial()
		{
			AppLovin.ShowRewardedInterstitial();
		}

		/// <summary>
		/// Requests an incentivized interstitial for display.
		/// </summary>
		public void LoadRewardedInterstitial()
		{
			AppLovin.LoadRewardedInterstitial(null);
		}

		/// <summary>
		/// Passes the name of the game object that receives the ad callbacks
		/// </summary>
		public void SetRewardHandlerGO(string gameObject)
		{
			AppLovin.SetUnityAdListener(gameObject);
		}
	}
}
