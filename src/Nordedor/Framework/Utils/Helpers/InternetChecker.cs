/*
 * Awake records the current reachability as the baseline, Update re-reads it every five seconds of
 * unscaled time, and CHANGE_STATUS is dispatched only when the value differs from the last one.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace Nordedor.Framework.Utils.Helpers
{
    // Keeps the connection state (from the device's reachability) and tells listeners when it changes.
    public class InternetChecker : MonoBehaviour
    {
        private const float CHECK_INTERVAL = 5f;

        /// <summary>
        /// Set in Awake, so it is null until this component has awoken, and the last instance to
        /// awake replaces any earlier one.
        /// </summary>
        public static InternetChecker Instance;

        public readonly Signal<bool> CHANGE_STATUS = new Signal<bool>();

        public bool IsInternetAvailable { get; private set; }

        private float m_NextCheck;

        private void Awake()
        {
            Instance = this;
            IsInternetAvailable = Application.internetReachability != NetworkReachability.NotReachable;
        }

        private void Update()
        {
            // m_NextCheck starts at 0, so the first check runs on the first frame; using unscaled
            // time keeps the polling going while timeScale is 0.
            if (Time.unscaledTime >= m_NextCheck)
            {
                m_NextCheck = Time.unscaledTime + CHECK_INTERVAL;
                CheckConnection();
            }
        }

        public void CheckConnection()
        {
            bool available = Application.internetReachability != NetworkReachability.NotReachable;
            if (available != IsInternetAvailable)
            {
                IsInternetAvailable = available;
                CHANGE_STATUS.Dispatch(available);
            }
        }
    }
}
