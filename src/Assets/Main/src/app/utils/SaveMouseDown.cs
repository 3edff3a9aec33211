/*
 * Turns Unity mouse events on this object's 2D collider into four strange Signals. DOWN fires on
 * press and UP on every release. CLICK fires when the release comes within DRAG_TIME seconds and
 * within DISTANCE of the press point. HOLD fires once after HOLD_TIME if the pointer is still near
 * the start. Timing uses unscaledTime, so it keeps working when the time scale is 0. Update also
 * watches the raw left-button release to reset the press state.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using Assets.Main.src.app.utils;

namespace Assets.Main.src.app.utils
{
    [RequireComponent(typeof(Collider2D))]
    public class SaveMouseDown : MonoBehaviour
    {
        public Signal CLICK = new Signal();
        public Signal DOWN = new Signal();
        public Signal UP = new Signal();
        public Signal HOLD = new Signal();

        /// <summary>
        /// This is the longest press, in unscaled seconds, that still counts as a click.
        /// </summary>
        private const float DRAG_TIME = 0.7f;

        private bool m_MouseDown = false;

        private bool m_CanDispatchHold = false;
        private float m_StartTime;
        private Vector3 m_StartPosition;

        /// <summary>
        /// Update reads this every frame, so SetHoldTime also affects a press already in progress.
        /// With the defaults, a 0.5 second press fires HOLD and then CLICK.
        /// </summary>
        private float HOLD_TIME = 0.25f;
        private float DISTANCE = 15f;

        public void SetHoldTime(float holdTime)
        {
            HOLD_TIME = holdTime;
        }

        void OnEnable()
        {
            // Resetting here means a press interrupted by disabling leaves no pending hold or
            // click when the object comes back.
            m_MouseDown = false;
            m_CanDispatchHold = false;
        }

        void Awake()
        {
            // Scales the click tolerance once per component by
            // CanvasScalerCustom.Instance._CanvasScaleX. That instance must already exist when
            // this Awake runs.
            DISTANCE *= CanvasScalerCustom.Instance._CanvasScaleX;
        }

        private void OnMouseDown()
        {    
            DOWN.Dispatch();

            m_MouseDown = true;

            //hold
            m_CanDispatchHold = true;
            m_StartTime = Time.unscaledTime;
            // The start point is in Camera.main world space. IsOnSamePosition measures in the same
            // space with Vector2.Distance, which ignores z.
            m_StartPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        private void OnMouseUp()
        {                    
            // all
            UP.Dispatch();
            
            if (m_MouseDown && Time.unscaledTime - m_StartTime < DRAG_TIME && IsOnSamePosition())
            {
                m_MouseDown = false;
                m_CanDispatchHold = false;

                    CLICK.Dispatch();  
            }
        }

        private void MouseUpDebug()
        {
            
            Vector3 endPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            Log.Debug("OnMouseUp!", Time.unscaledTime - m_StartTime, Vector2.Distance(m_StartPosition, endPosition));
        }

        private bool IsOnSamePosition()
        {
            Vector3 endPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            if (Vector2.Distance(m_StartPosition, endPosition) > DISTANCE)
            {
                return false;
            }

            return true;
        }

        void Update()
        {
            // The flag is cleared before the distance check, so HOLD fires at most once per press.
            // It is skipped for good if the pointer has moved away by then.
            if (m_CanDispatchHold && m_StartTime + HOLD_TIME <= Time.unscaledTime)
            {
                m_CanDispatchHold = false;

                if (IsOnSamePosition())
                {
                    HOLD.Dispatch();
                }
            }

            // Clears the press state on any left-button release, so the next press starts clean
            // even when the CLICK conditions failed.
            if (m_MouseDown && Input.GetMouseButtonUp(0))
            {
                m_MouseDown = false;
                m_CanDispatchHold = false;
            }
        }
    }
}
