/*
 * Wraps a ProgressT run and replays the whole run as a sequence, pausing between replays. Update
 * forwards to the inner progress until it completes, then counts down the sequence delay, uses up
 * one repeat and resets the inner run without its first delay.
 */
using UnityEngine;

namespace Assets.External_Assets.Utils.time
{
    public class ProgressTWithSequence
	{
		private int m_repeatAnimationSequence;
		private float m_delayOnAnimationSequence;
		private int m_cRepeatAnimationSequence;
		private float m_cDelayOnAnimationSequence;

		private ProgressT m_animProgress;

		public ProgressTWithSequence()
		{
			m_animProgress = new ProgressT();
		}

		public void SetSettings(int timesAnimate, float delayOnAnimation, float firstTimeDelay, int repeatAnimationSequence, float delayOnAnimationSequence)
		{
			m_animProgress.SetSettings(timesAnimate, firstTimeDelay, delayOnAnimation);
			m_repeatAnimationSequence = repeatAnimationSequence;
			m_delayOnAnimationSequence = delayOnAnimationSequence;
			Reset(true);
		}

		public void Reset(bool resetFirstDelay = false)
		{
			m_animProgress.Reset(resetFirstDelay);
			m_cRepeatAnimationSequence = m_repeatAnimationSequence;
			m_cDelayOnAnimationSequence = m_delayOnAnimationSequence;
		}

		public float Update(float speed, float deltaTime)
		{

			if (m_animProgress.IsCompleted())
			{
				// repeatAnimationSequence -1 repeats forever. Otherwise a run is replayed while
				// repeats remain. Trace with repeat 2 and a delay of 1: the first run ends, a 1 s
				// wait leaves 1 repeat, the second run ends, a 1 s wait leaves 0 repeats and
				// zeroes the delay, and a third run plays. So the count is replays on top of the
				// first run.
				if (m_cRepeatAnimationSequence > 0 || m_repeatAnimationSequence == -1)
				{
					m_cDelayOnAnimationSequence -= deltaTime;
					if (m_cDelayOnAnimationSequence <= 0)
					{
						m_cRepeatAnimationSequence--;
						if (m_cRepeatAnimationSequence > 0 || m_repeatAnimationSequence == -1)
						{
							m_cDelayOnAnimationSequence = m_delayOnAnimationSequence;
						}
						else
						{
							// Zeroing the delay on the last replay lets IsCompleted and
							// WaitingForSequenceDalay report the end state once that run finishes.
							m_cDelayOnAnimationSequence = 0;
						}
						m_animProgress.Reset(false);
					}
				}
			}
			else
			{
				m_animProgress.Update(speed, deltaTime);
			}

			// During the pause between runs, the finished inner run still reports its clamped
			// value, normally 1.
			return m_animProgress.GetT();
		}

		public float GetT()
		{
			return m_animProgress.GetT();
		}


		public bool IsCompleted()
		{
			return m_animProgress.IsCompleted() && m_cRepeatAnimationSequence <= 0 &&
			       m_repeatAnimationSequence != -1 && m_cDelayOnAnimationSequence <= 0;
		}

		public bool IsProgressing()
		{
			return m_animProgress.IsProgressing();
		}

		public bool WaitingForSequenceDalay()
		{
			return m_cDelayOnAnimationSequence > 0;
		}

		public void SetT(float time)
		{
			m_animProgress.SetT(time);
		}

		public void SetFirstTimeDelay(float progress)
		{
			m_animProgress.SetFirstTimeProgress(progress);
		}
	}


}
