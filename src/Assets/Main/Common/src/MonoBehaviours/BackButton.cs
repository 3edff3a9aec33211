/*
 * Presses the Button on this object whenever Escape goes down. Awake replaces any
 * inspector-assigned _Button with that component.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Common.src.MonoBehaviours {
	public class BackButton : MonoBehaviour {
		
		public Button _Button;

		private void Awake() {
			_Button = GetComponent<Button>();
		}

		private void Update () {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				_Button.onClick.Invoke();
			}
		}
	}
}
