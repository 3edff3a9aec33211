/*
 * Detects one swipe per call from touch input or the left mouse button, and must be called every
 * frame. A press stores its start point, and a release turns the movement into a normalized vector
 * that GetSwipe maps to a direction. Passing detectRectangle makes only presses that start inside
 * that RectTransform count. Every call that does not finish a swipe returns NotDetected.
 */
using System;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;

namespace Assets.Utils {

	public partial class SwipeDetector {

		public const float DETECT_TRESHOLD = 0.1f;

		private bool m_touchStarted;

		public Swipe DetectSwipe(GameObject detectRectangle = null) {
			if (Input.touches.Length > 0) {

				// Only the first touch is read, and other fingers are ignored.
				var t = Input.GetTouch(0);

				if (t.phase == TouchPhase.Began) {
					if (detectRectangle == null) {
						m_touchStarted = true;
						firstPressPos = new Vector2(t.position.x, t.position.y);
					} else {
						if (RectTransformUtility.RectangleContainsScreenPoint(detectRectangle.GetComponent<RectTransform>(), t.position, Camera.main)) {
							firstPressPos = new Vector2(t.position.x, t.position.y);
							m_touchStarted = true;
						}
					}
				} else if (t.phase == TouchPhase.Ended) {
					if (m_touchStarted) {
						secondPressPos = new Vector2(t.position.x, t.position.y);
						currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

						// normalize the 2d vector
						currentSwipe.Normalize();

						// Clearing the flag stops a later release from reusing this start point.
						m_touchStarted = false;
						Swipe returnSwipe = GetSwipe();
						ClearTouches();
						return returnSwipe;
					}
				}
			}

			// if mouse clicked (or finger touches the screen)
			if (Input.GetMouseButtonDown(0)) {
				var returnValue = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

				// check if the rectangle is null; if so, then there are no restrictions on where the player can touch.
				if (detectRectangle == null) {
					m_touchStarted = true;
					firstPressPos = returnValue;
				} else {
					// if the object has been assigned, then check if the first touch was within the bounds of the image.
					if (RectTransformUtility.RectangleContainsScreenPoint(detectRectangle.GetComponent<RectTransform>(), returnValue, Camera.main)) {
						firstPressPos = returnValue;
						m_touchStarted = true;
						Log.Debug("FirstTouch " + returnValue);
					}
				}
			}

			// Mouse button (or finger) raised.
			if (Input.GetMouseButtonUp(0)) {
				if (m_touchStarted) {
					secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					Log.Debug("FirstTouch " + secondPressPos);
					currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

					Log.Debug("Swipe " + currentSwipe);

					// normalize the 2d vector
					currentSwipe.Normalize();

					m_touchStarted = false;
					Swipe returnSwipe = GetSwipe();
					ClearTouches();
					return returnSwipe;
				}
			}
			return Swipe.NotDetected;
		}

		/// <summary>
		/// Resets the stored points and vector, so a later GetSwipe call returns NotDetected.
		/// </summary>
		public void ClearTouches() {
			firstPressPos = Vector2.zero;
			secondPressPos = Vector2.zero;
			currentSwipe = Vector2.zero;
		}

		/// <summary>
		/// Vertical directions win when |y| &gt; 0.1 and |x| &lt; 0.5. Horizontal ones need |x|
		/// &gt; 0.1 and the stricter |y| &lt; 0.3. A movement of (30, 100) normalizes to about
		/// (0.29, 0.96) and gives Up. A movement of (100, 50) gives about (0.89, 0.45), which fits
		/// neither band and returns NotDetected, as does a zero-length movement.
		/// </summary>
		public Swipe GetSwipe() {
			if (currentSwipe.y > DETECT_TRESHOLD) {
				if ((currentSwipe.x > -0.5f) && (currentSwipe.x < 0.5f)) {
					return Swipe.Up;
				}
			}

			if (currentSwipe.y < -DETECT_TRESHOLD) {
				if ((currentSwipe.x > -0.5f) && (currentSwipe.x < 0.5f)) {
					return Swipe.Down;
				}
			}

			if (currentSwipe.x < -DETECT_TRESHOLD) {
				if ((currentSwipe.y > -0.3f) && (currentSwipe.y < 0.3f)) {
					return Swipe.Left;
				}
			}

			if (currentSwipe.x > DETECT_TRESHOLD) {
				if ((currentSwipe.y > -0.3f) && (currentSwipe.y < 0.3f)) {
					return Swipe.Right;
				}
			}

			return Swipe.NotDetected;
		}
	}
}
