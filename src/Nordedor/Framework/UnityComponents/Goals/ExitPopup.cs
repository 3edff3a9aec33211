/*
 * Pops its panel in from zero scale, shrinks it out on Hide, and quits the app from the exit
 * button.
 */
using DG.Tweening;
using Nordedor.Framework.Utils.Extensions.MonoExtensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Goals {

	public class ExitPopup : MonoBehaviour {
		public Transform _Panel;

		public void Show() {
			gameObject.Activate();
			_Panel.DOScale(Vector3.zero, 0.3f).From();
		}

		public void Hide() {
			_Panel.DOScale(Vector3.zero, 0.4f).OnComplete(() => {
				gameObject.Deactivate();
				// Restoring full scale lets the next Show's From() grow the panel back to it.
				_Panel.localScale = Vector3.one;
			});
		}

		public void ExitClick() {
			Application.Quit();
		}
	}
}
