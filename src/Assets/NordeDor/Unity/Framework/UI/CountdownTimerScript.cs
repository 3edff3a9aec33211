/*
 * Counts down to a UTC finish time, writing the remaining seconds to _Label each frame and calling
 * the single stored callback once that time passes. The duration is built with AddSeconds or
 * AddMinutes before TimerStart. Pause saves the remaining span, and Resume rebuilds the finish
 * time from it.
 */
using System;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.UI
{
	public class CountdownTimerScript : MonoBehaviour
	{
		public Text _Label;
		private DateTime m_finishDateTime;
		private Action m_finishedCallaback;
		private bool m_running;
		private bool m_Paused;
		private TimeSpan m_time = new TimeSpan();


		public void TimerStart()
		{
			m_finishDateTime = DateTime.UtcNow.Add(m_time);
			m_running = true;
		}

		public void TimerStop()
		{
			m_running = false;
			// Clears the accumulated duration, so the next TimerStart needs new Add calls.
			m_time = new TimeSpan();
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
			// Durations accumulate: AddMinutes(1) followed by AddSeconds(30) gives 90 s.
			m_time = m_time.Add(new TimeSpan(0, 0, seconds));
			return this;
		}

		public CountdownTimerScript AddMinutes(int minutes)
		{
			m_time = m_time.Add(new TimeSpan(0, minutes, 0));
			return this;
		}

		void Update()
		{
			if (m_running)
			{
				if (DateTime.UtcNow > m_finishDateTime)
				{
					m_running = false;
					if (m_finishedCallaback != null)
					{
						m_finishedCallaback();
					}
				}
				else
				{
					_Label.text = DateTimeHelper.FormatTimeIntervalCountdown(
						(float)(m_finishDateTime - DateTime.UtcNow).TotalSeconds);
				}
			}
		}
	}
}
