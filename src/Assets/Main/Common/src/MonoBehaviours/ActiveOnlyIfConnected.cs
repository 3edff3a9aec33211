using Nordedor.Framework.Utils.Extensions.MonoExtensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;

namespace Assets.Main.Common.src.MonoBehaviours {
	public class ActiveOnlyIfConnected : MonoBehaviour {

		// Update stops while the object is inactive, so the change of connection brings it back.
		private void Awake () {
			if (InternetChecker.Instance != null) {
				InternetChecker.Instance.CHANGE_STATUS.AddListener(OnConnectionChanged);
			}
		}

		private void OnDestroy () {
			if (InternetChecker.Instance != null) {
				InternetChecker.Instance.CHANGE_STATUS.RemoveListener(OnConnectionChanged);
			}
		}

		private void OnConnectionChanged (bool available) {
			gameObject.SetActive(available);
		}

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
