using Nordedor.Framework.Utils.Extensions.MonoExtensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;

namespace Assets.Main.Common.src.MonoBehaviours {
	public class ActiveOnlyIfConnected : MonoBehaviour {

		// Update is called once per frame
		private void Update () {
			if (InternetChecker.Instance == null || !InternetChecker.Instance.IsInternetAvailable) {
				gameObject.Deactivate();
			} else {
				gameObject.Activate();
			}
		}
	}
}
