/*
 * Turns one press-and-release, from the first touch or the left mouse button, into a Swipe
 * direction. DetectSwipe must be polled every frame, because it reads Unity's per-frame touch
 * phases and mouse down/up flags. On a press it stores the position and sets m_touchStarted. On
 * the matching release it normalizes the displacement into currentSwipe, classifies it with
 * GetSwipe and zeroes the vectors with ClearTouches. A press outside the optional detectRectangle
 * never sets the flag, so its release yields NotDetected.
 */
using UnityEngine;

namespace Assets.Main.Common.src.Framework
{
    public class SwipeDetector
    {
        /// <summary>
        /// Screen position recorded at the press that started the current gesture.
        /// </summary>
        private Vector2 firstPressPos;
        private Vector2 secondPressPos;
        /// <summary>
        /// Unit-length displacement from press to release, classified by GetSwipe; back to zero
        /// after ClearTouches.
        /// </summary>
        private Vector2 currentSwipe;
        /// <summary>
        /// Minimum component of the normalized swipe along an axis for that axis to count.
        /// </summary>
        public const float DETECT_TRESHOLD = 0.1f;
        /// <summary>
        /// Set only when a press starts inside the allowed area; a release is handled only while it
        /// is set, and handling it clears it.
        /// </summary>
        private bool m_touchStarted;

        /// <summary>
        /// Returns NotDetected on every call except the one where a tracked press is released. If
        /// detectRectangle is given it must carry a RectTransform, and it is hit-tested in screen
        /// space against Camera.main.
        /// </summary>
        public Swipe DetectSwipe(GameObject detectRectangle = null)
        {
            if (Input.touches.Length > 0)
            {
                // Only the first touch is followed; other fingers are ignored.
                Touch t = Input.GetTouch(0);
                if (t.phase == TouchPhase.Began)
                {
                    Log.Debug("touch start");
                    if (detectRectangle == null)
                    {
                        m_touchStarted = true;
                        firstPressPos = new Vector2(t.position.x, t.position.y);
                    }
                    else
                    {
                        Log.Debug("touch " + RectTransformUtility.RectangleContainsScreenPoint(detectRectangle.GetComponent<RectTransform>(), t.position, Camera.main));
                        if (RectTransformUtility.RectangleContainsScreenPoint(detectRectangle.GetComponent<RectTransform>(), t.position, Camera.main))
                        {
                            firstPressPos = new Vector2(t.position.x, t.position.y);
                            m_touchStarted = true;
                        }
                    }
                }
                else if (t.phase == TouchPhase.Ended && m_touchStarted)
                {
                    Log.Debug("touch end");
                    secondPressPos = new Vector2(t.position.x, t.position.y);
                    // Example: a press at (100,100) and a release at (300,120) give (200,20),
                    // which normalizes to about (0.995,0.0995).
                    currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                    // Normalizing makes the thresholds independent of swipe length; a release on
                    // the press point leaves the zero vector, which GetSwipe reports as
                    // NotDetected.
                    currentSwipe.Normalize();
                    m_touchStarted = false;
                    var result = GetSwipe();
                    ClearTouches();
                    return result;
                }
            }
            // The mouse branch is checked after the touch branch in the same call, so both inputs
            // share one flag and one set of positions.
            if (Input.GetMouseButtonDown(0))
            {
                var pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                Log.Debug("mouse start " + pos);
                if (detectRectangle == null)
                {
                    m_touchStarted = true;
                    firstPressPos = pos;
                }
                else if (RectTransformUtility.RectangleContainsScreenPoint(detectRectangle.GetComponent<RectTransform>(), pos, Camera.main))
                {
                    firstPressPos = pos;
                    m_touchStarted = true;
                    Log.Debug("FirstTouch " + pos);
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                if (m_touchStarted)
                {
                    secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    Log.Debug("FirstTouch " + secondPressPos);
                    currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                    Log.Debug("Swipe " + currentSwipe);
                    currentSwipe.Normalize();
                    m_touchStarted = false;
                    var result = GetSwipe();
                    ClearTouches();
                    return result;
                }
            }
            return Swipe.NotDetected;
        }

        public void ClearTouches()
        {
            firstPressPos = Vector2.zero;
            secondPressPos = Vector2.zero;
            currentSwipe = Vector2.zero;
        }

        /// <summary>
        /// Tests Up, Down, Left and Right in that order and returns the first match; vertical
        /// directions need |x| below 0.5, horizontal ones need |y| below 0.3. Example:
        /// (0.995,0.0995) fails Up because y is under 0.1, and ends as Right; a diagonal
        /// (0.707,0.707) fails all four and gives NotDetected.
        /// </summary>
        public Swipe GetSwipe()
        {
            if (currentSwipe.y > SwipeDetector.DETECT_TRESHOLD) //UP
            {
                if (currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                {
                    return Swipe.Up;
                }
            }

            if (currentSwipe.y < -SwipeDetector.DETECT_TRESHOLD) //DOWN
            {
                if (currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                {
                    return Swipe.Down;
                }
            }

            if (currentSwipe.x < -SwipeDetector.DETECT_TRESHOLD) //LEFT
            {
                if (currentSwipe.y > -0.3f && currentSwipe.y < 0.3f)
                {
                    return Swipe.Left;
                }
            }

            if (currentSwipe.x > SwipeDetector.DETECT_TRESHOLD) //RIGHT
            {
                if (currentSwipe.y > -0.3f && currentSwipe.y < 0.3f)
                {
                    return Swipe.Right;
                }
            }

            return Swipe.NotDetected;
        }
    }
}
