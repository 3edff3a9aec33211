/*
 * Measures elapsed UTC wall-clock time while running and writes it to _TimerText every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Nordedor.Framework.Utils.Helpers;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer
{
    public class TimerScript : MonoBehaviour
    {
        public Text _TimerText;
        
        private DateTime m_startTime;
        private TimeSpan m_currentTime;
        private bool m_timerRunnig;

        public void StartTimer()
        {
            m_startTime = DateTime.UtcNow;
            m_timerRunnig = true;
        }

        public void StopTimer()
        {
            m_timerRunnig = false;
        }

        public void RestartTimer()
        {
            // Resets the start point without touching the running flag, so a stopped timer stays
            // stopped.
            m_startTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Returns the value last computed in Update, so it can lag by one frame and keeps its last
        /// value after StopTimer.
        /// </summary>
        public TimeSpan TimeElapsed()
        {
            return m_currentTime;
        }

        // Update is called once per frame
        void Update()
        {
            if (m_timerRunnig)
            {
                m_currentTime = DateTime.UtcNow - m_startTime;
                _TimerText.text = DateTimeHelper.FormatTimeIntervalDigital((float)m_currentTime.TotalSeconds);
            }
        }
    }
}
