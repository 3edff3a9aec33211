/*
 * Counts down to a UTC finish time, writes the remaining time into a label each frame until that
 * time passes, then calls one callback. The duration is built up with chained AddSeconds and
 * AddMinutes calls before TimerStart; for example, AddMinutes(1).AddSeconds(30) gives 90 seconds.
 * Pause stores the remaining span back into m_time, and Resume computes a new finish time from it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Common.src.UI
{
    public class CountdownTimerScript : MonoBehaviour
    {
        public Text _Label;

        private DateTime m_finishDateTime;
        private TimeSpan m_time = default(TimeSpan);
        private Action m_finishedCallaback;

        private bool m_running;
        private bool m_Paused;

        public void TimerStart()
        {
            // m_time is not cleared here, so starting again without TimerStop reuses the same
            // duration. Time added after this call only takes effect at the next start or resume.
            m_finishDateTime = DateTime.UtcNow.Add(m_time);
            m_running = true;
        }

        public void TimerStop()
        {
            m_running = false;
            m_time = default(TimeSpan);
        }

        public void Pause()
        {
            if (m_running)
            {
                m_running = false;
                m_Paused = true;
                m_time = m_finishDateTime - DateTime.UtcNow;
            }
        }

        public void Resume()
        {
            if (m_Paused)
            {
                m_finishDateTime = DateTime.UtcNow.Add(m_time);
                m_running = true;
                m_Paused = false;
            }
        }

        public CountdownTimerScript AddCallback(Action method)
        {
            m_finishedCallaback = method;
            return this;
        }

        public CountdownTimerScript AddSeconds(int seconds)
        {
            m_time = m_time.Add(new TimeSpan(0, 0, seconds));
            return this;
        }

        public CountdownTimerScript AddMinutes(int minutes)
        {
            m_time = m_time.Add(new TimeSpan(0, minutes, 0));
            return this;
        }

        private void Update()
        {
            if (m_running)
            {
                // On the frame the timer finishes, the label is not updated and keeps the last
                // value written.
                if (m_finishDateTime < DateTime.UtcNow)
                {
                    m_running = false;

                    if (m_finishedCallaback != null)
                    {
                        m_finishedCallaback();
                    }
                }
                else
                {
                    _Label.text = DateTimeHelper.FormatTimeIntervalCountdown((float)(m_finishDateTime - DateTime.UtcNow).TotalSeconds);
                }
            }
        }
    }
}
