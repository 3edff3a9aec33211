/*
 * Sends ad display and readiness checks to the static Advertisement class.
 */
using UnityEngine.Advertisements;

using Assets.Ads.Models;

namespace Assets.Ads.AdEngines
{
	/// <summary>
	/// A wrapper class that "calls Unity SDK"
	/// Purpose is to mock these calls in unit tests
	/// </summary>
	public class UnityAdEngine : IUnityAdEngine
	{
		/// <summary>
		/// Shows unity ad
		/// </summary>
		public void Show(string id, UnityAdShowOptions options)
		{
			// The options argument must not be null, since its Options property is read to get the
			// SDK options.
			Advertisement.Show(id, options.Options);
		}

		/// <summary>
		/// Ad Readiness
		/// </summary>
		public bool IsReady(string id)
		{
			return Advertisement.IsReady(id);
		}
	}
}
