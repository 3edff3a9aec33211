/*
 * Turns OnMouseDown and OnMouseUp on this object's 2D collider into DOWN, UP, CLICK and HOLD
 * signals. A press counts as a click when it is released within DRAG_TIME of unscaled time and no
 * farther than DISTANCE from where it started. HOLD fires once, HOLD_TIME after the press, if the
 * pointer is still that near. Update clears the pending state when the left button is released
 * anywhere.
 */
using strange.extensions.signal.impl;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.CanvasScaler;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Utils {

	[RequireComponent(typeof (Collider2D))]
	public partial class SaveMouseDown : MonoBehaviour {
		public Signal CLICK = new Signal();
		public Signal DOWN = new Signal();
		public Signal UP = new Signal();
		public Signal HOLD = new Signal();

		private const float DRAG_TIME = 0.7f;

		private float HOLD_TIME = 0.25f;

		[SerializeField]
		private UnityEvent m_Trigger;

		float DISTANCE = 15f;
		private bool m_MouseDown;
		private bool m_CanDispatchHold;
		private float m_StartTime;

		public void SetHoldTime(float holdTime) {
			HOLD_TIME = holdTime;
		}

		private void OnEnable() {
			m_MouseDown = false;
			m_CanDispatchHold = false;
		}

		void Awake() {
			// Scales the tolerance by the canvas scale, so 15 becomes 30 at a scale of 2. This
			// needs CanvasScalerCustom.Instance to exist already.
			DISTANCE *= CanvasScalerCustom.Instance._CanvasScaleX;
		}

		void OnMouseDown() {
			DOWN.Dispatch();
			m_MouseDown = true;
			m_CanDispatchHold = true;
			m_StartTime = Time.unscaledTime;
			m_StartPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}

		void OnMouseUp() {
			UP.Dispatch();

			if (m_MouseDown && Time.unscaledTime - m_StartTime < DRAG_TIME && IsOnSamePosition()) {
				m_MouseDown = false;
				m_CanDispatchHold = false;
				CLICK.Dispatch();
				if (m_Trigger != null) {
					m_Trigger.Invoke();
				}
			}
		}

		private void MouseUpDebug() {
			Vector3 endPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			Log.Debug("OnMouseUp!", Time.unscaledTime - m_StartTime, Vector2.Distance(m_StartPosition, endPosition));
		}

		private bool IsOnSamePosition() {
			Vector3 endPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			// Start and end are compared as 2D world points, so depth is ignored.
			if (Vector2.Distance(m_StartPosition, endPosition) > DISTANCE) {
				return false;
			}
			return true;
		}

		void Update() {
			if (m_CanDispatchHold && m_StartTime + HOLD_TIME <= Time.unscaledTime) {
				m_CanDispatchHold = false;
				if (IsOnSamePosition()) {
					HOLD.Dispatch();
				}
			}

			if (m_MouseDown && Input.GetMouseButtonUp(0)) {
				m_MouseDown = false;
				m_CanDispatchHold = false;
			}
		}
	}
}
