/*
 * Counts a normalized progress value t from 0 to 1 and can repeat it a set number of times, with
 * an initial delay and a pause between repeats. Setup goes through SetSettings or the constructor,
 * which copy the settings into the m_c… working counters via Reset. Update advances the value once
 * per call, and GetT reports it clamped to 1.
 */
using System;
using UnityEngine;


namespace Assets.External_Assets.Utils.time
{
    public class ProgressT
	{
		private float m_t;
		private bool m_progressCompleted;
		private int m_times;
		private float m_delayTime;
		private float m_firstTimeDelay;

		private int m_cTimes;
		private float m_cDelayTime;
		private float m_cFirstTimeDelay;

		public Action _callBackCurrentTimeCompleted;
		
		
		public ProgressT()
		{
			m_times = -1;
			m_delayTime = 0; 
			m_firstTimeDelay = 0; 
			Reset(true);
		}

		/// <summary>
		/// A times value of -1 repeats forever. A value of 0 makes the first Update mark the
		/// progress completed straight away.
		/// </summary>
		public void SetSettings(int times = -1, float firstTimeDelay = 0, float delayTime = 0)
		{
			m_times = times;
			m_delayTime = delayTime; 
			m_firstTimeDelay = firstTimeDelay;
			Reset(true);
		}


		public void Reset(bool resetFirstDelay = false)
		{
			m_cTimes = m_times;
			m_cDelayTime = m_delayTime;
			if (resetFirstDelay)
			{
				m_cFirstTimeDelay = m_firstTimeDelay;
			}

			m_progressCompleted = false;
			m_t = 0;
		}

		public float Update(float speed, float deltaTime)
		{
			if (m_progressCompleted || m_times == 0) 
			{
				m_progressCompleted = true;
				return GetT();
			}

			// The first delay is subtracted on every call, even after it has run out. Only
			// Reset(true) or SetFirstTimeProgress restore it.
			m_cFirstTimeDelay -= deltaTime;
			if (m_cFirstTimeDelay <= 0)
			{
				if (m_t > 1)
				{
					m_cDelayTime -= deltaTime;
					if (m_cDelayTime <= 0)
					{
						// Trace with times 2, speed 0.5 and no delays: t goes 0.5, 1.0, 1.5. The
						// next call then restarts t at 0 (0.5 after the step), fires the callback
						// and leaves the counter at 1. A later overshoot sets t to 1 and
						// completes.
						if (m_cTimes > 1 || m_cTimes <= -1)
						{
							m_cTimes--;
							m_t = 0;
							m_cDelayTime = m_delayTime;
							if (_callBackCurrentTimeCompleted != null)
							{
								_callBackCurrentTimeCompleted();
							}
						}
						else if (m_cTimes == 1 && m_t >= 1)
						{
							m_t = 1;
							m_progressCompleted = true;
						}
					}
				}
				// speed is added as given, without scaling by deltaTime. It also runs after
				// completion, so t can end above 1, and GetT clamps it.
				m_t += speed; 
			}

			return GetT();
		}

		public void SetT(float t)
		{
			m_t = t;
			m_progressCompleted = false;
		}

		public void SetFirstTimeProgress(float time)
		{
			// Marks how much of the first delay has already passed. For example, a 4-second delay
			// with time 0.25 leaves 3 seconds.
			m_cFirstTimeDelay = m_firstTimeDelay*(1 - time);
			m_progressCompleted = false;
		}

		public float GetT()
		{
			if (m_t >= 1)
			{
				return 1;
			}
			return m_t;
		}

		public bool IsProgressing()
		{
			return m_t < 1 && m_t != 0;
		}

		public bool IsCompleted()
		{
			return m_progressCompleted;
		}
	}
}
