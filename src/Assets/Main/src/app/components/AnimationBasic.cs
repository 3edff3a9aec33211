/*
 * Plays one clip at a time on an Animation component that is replaced for each new clip.
 * PlayAnimation hands the old component to DestroySave and queues the clip. Update then adds a
 * fresh component, hooks StartAnimation and EndAnimation onto the clip as events, applies the
 * start-time mode and plays it. Those two event handlers decide whether to replay, keep looping or
 * drop the component. Enabling resumes or auto-picks a clip, and disabling pauses it.
 */
using Assets.Main.EditorAtributes;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;

namespace Assets.Main.src.app.components
{
	public class AnimationBasic : MonoBehaviour, IInspectable
	{
		public enum AutoPlayIndex
		{
			Random,
			RandomOnce,
			Index,
			IndexOnce,
			None
		}

		public enum StartTime
		{
			Random,
			RandomOnce,
			FromStart,
			FromStartOnce,
		}

		public strange.extensions.signal.impl.Signal SIGNAL_ANIMATION_COMPLETED =
			new strange.extensions.signal.impl.Signal();
		
		/// <summary>
		/// When true, a finished clip is rewound to zero and the next StartAnimation event drops
		/// the component. When false, the component is dropped as soon as the clip ends.
		/// </summary>
		public bool OnComepleteAnimationDefault;
		public WrapMode _WrapMode;
		public AnimationClip[] Animations;
		public int StartIndex;

		public AutoPlayIndex _AutoPlayIntex = AutoPlayIndex.None;
		public StartTime _StartTimeMode = StartTime.FromStartOnce;

		private Animation m_Animation;
		private float m_Time;
		private bool m_DestoryLast;
		private bool m_Stop;

		/// <summary>
		/// Clip queued by PlayAnimation and consumed by Update. It is null when nothing is pending.
		/// </summary>
		private AnimationClip m_setDelayAnimationClip;

		private float m_lastNormalizeTime;

		private bool m_OnceIndex;
		private bool m_OnceRandomIndex;
		private bool m_OnceFromStart;
		private bool m_OnceRandomOnce;

		private bool m_SetStartTimeDelayed;
		
		[ShowAsButton("", "Debug")]
		public void DebugAnimation()
		{
			if (m_Animation == null)
				m_Animation = gameObject.AddComponent<Animation>();
			for (int i = 0; i < Animations.Length; i++)
			{
				AnimationClip clip = Animations[i];
				clip.wrapMode = _WrapMode;
				m_Animation.clip = Animations[0];
				m_Animation.AddClip(clip, clip.name);
				m_Animation.playAutomatically = true;
			}
		}

		[ShowAsButton("", "Play Index")]
		public void PlayOnIndex()
		{
			PlayOnIndex(StartIndex, false);
		}

		[ShowAsButton("", "Play Index Force")]
		public void PlayOnIndexForce()
		{
			PlayOnIndex(StartIndex, true);
		}

		public void PlayOnIndex(int index, bool forcePlay = true)
		{
			if (index < 0 || index >= Animations.Length)
				return;
			PlayAnimation(Animations[index], forcePlay);
		}

		public void StopCurrentAnimation()
		{
			if (!m_Animation.IsNullOrDestroyed())
			{
				// Jumping to the end fires the EndAnimation event, and jumping to zero fires the
				// StartAnimation event. m_Stop then makes either handler drop the component, even
				// for a looping wrap mode.
				m_Animation[m_Animation.clip.name].time =
					!OnComepleteAnimationDefault ? m_Animation[m_Animation.clip.name].length : 0;
				m_Stop = true;
				m_lastNormalizeTime = 0;
				m_DestoryLast = false;
			}
		}

		public void PauseCurrentAnimation()
		{
			if (!m_Animation.IsNullOrDestroyed())
			{
				m_Animation[m_Animation.clip.name].speed = 0;
				m_lastNormalizeTime = m_Animation[m_Animation.clip.name].normalizedTime;
			}
		}

		public void ContinueCurrentAnimation()
		{
			if (!m_Animation.IsNullOrDestroyed())
			{
				m_Animation[m_Animation.clip.name].speed = 1f;
				m_Animation[m_Animation.clip.name].normalizedTime = m_lastNormalizeTime;
				m_Animation.Play(m_Animation.clip.name);
			}
		}

		public void PlayAnimation(AnimationClip clip, bool forcePlay)
		{
			m_DestoryLast = false;
			if (m_Animation == null)
				m_Animation = GetComponent<Animation>();
			// With the same clip and no force, only the start time is reapplied. Otherwise the
			// component goes to DestroySave and the clip waits for Update, so a new clip always
			// gets a fresh component.
			if (!m_Animation.IsNullOrDestroyed() && m_Animation.clip.name == clip.name && !forcePlay)
			{
				SetStartTime();
			}
			else
			{
				m_Animation.DestroySave();
				m_Animation = null;
				m_SetStartTimeDelayed = true;
				m_setDelayAnimationClip = clip;
			}
		}

		public void StartAnimation()
		{
			// Runs as the time-zero animation event. It drops the component only after
			// EndAnimation rewound it (m_DestoryLast) or after a stop; an unstopped looping wrap
			// mode keeps it.
			if (m_DestoryLast || m_Stop)
			{
				if (_WrapMode != WrapMode.Default && !m_Stop)
				{
					return;
				}

				m_Stop = false;
				m_DestoryLast = false;
				m_Animation.DestroySave();
				m_Animation = null;
			}
		}

		public void EndAnimation()
		{
			// Runs as the animation event at the clip's length. A non-Default wrap mode keeps
			// playing unless stopped.
			if (_WrapMode != WrapMode.Default && !m_Stop)
			{
				return;
			}

			if (OnComepleteAnimationDefault && !m_Stop)
			{
				m_Animation[m_Animation.clip.name].time = 0;
				m_Animation.Play(m_Animation.clip.name);
				m_DestoryLast = true;
			}
			else
			{
				m_Stop = false;
				m_Animation.DestroySave();
				m_Animation = null;
			}

			SIGNAL_ANIMATION_COMPLETED.Dispatch();
		}
		
		public void Update()
		{
			if (m_setDelayAnimationClip != null)
			{
				// Returns while any Animation component is still attached, so the fresh one is
				// added only after the earlier one is gone.
				m_Animation = GetComponent<Animation>();
				if (!m_Animation.IsNullOrDestroyed())
				{
					return;
				}

				if (m_Animation == null)
				{
					m_Animation = gameObject.AddComponent<Animation>();
				}

				if (!m_Animation.IsNullOrDestroyed())
				{
					// The events are written onto the clip itself, so each play of it calls back
					// into EndAnimation and StartAnimation on this GameObject.
					AnimationEvent[] events = new AnimationEvent[2];

					events[0] = new AnimationEvent();
					events[0].functionName = "EndAnimation";
					events[0].time = m_setDelayAnimationClip.length;
					events[1] = new AnimationEvent();
					events[1].functionName = "StartAnimation";
					events[1].time = 0;

					m_setDelayAnimationClip.events = events;
					m_setDelayAnimationClip.wrapMode = _WrapMode;
					m_Animation.clip = m_setDelayAnimationClip;
					m_Animation.AddClip(m_setDelayAnimationClip, m_setDelayAnimationClip.name);
					m_Animation.playAutomatically = false;
					if (m_SetStartTimeDelayed)
					{
						m_SetStartTimeDelayed = false;
						SetStartTime();
					}
					m_Animation.Play(m_setDelayAnimationClip.name);
					m_setDelayAnimationClip = null;
				}
			}
		}

		[ShowAsButton("", "ResetOnceSetttings")]
		public void ResetOnceSetttings()
		{
			m_OnceIndex = false;
			m_OnceRandomIndex = false;
			m_OnceFromStart = false;
			m_OnceRandomOnce = false;
		}

		private void SetStartTime()
		{
			if (_StartTimeMode == StartTime.FromStart)
			{
				m_Animation[m_Animation.clip.name].time = 0;
			}
			else if (_StartTimeMode == StartTime.FromStartOnce)
			{
				if (!m_OnceFromStart)
				{
					m_OnceFromStart = true;
					m_Animation[m_Animation.clip.name].time = 0;
				}
			}
			else if (_StartTimeMode == StartTime.Random)
			{
				// With a 2 s clip and a Random.value of 0.25, playback starts at 0.5 s.
				m_Animation[m_Animation.clip.name].time = Random.value * m_Animation[m_Animation.clip.name].length;
			}
			else if (_StartTimeMode == StartTime.RandomOnce)
			{
				if (!m_OnceRandomOnce)
				{
					m_OnceRandomOnce = true;
					m_Animation[m_Animation.clip.name].time = Random.value * m_Animation[m_Animation.clip.name].length;
				}
			}
			else if (!m_Animation.IsNullOrDestroyed())
			{
				m_Animation.DestroySave();
				m_Animation = null;
			}
		}

		private void PlayOnIndexByType()
		{
			if (_AutoPlayIntex == AutoPlayIndex.Index)
			{
				PlayOnIndex(StartIndex, false);
			}
			else if (_AutoPlayIntex == AutoPlayIndex.IndexOnce)
			{
				if (!m_OnceIndex)
				{
					m_OnceIndex = true;
					PlayOnIndex(StartIndex, false);
				}
			}
			else if (_AutoPlayIntex == AutoPlayIndex.Random)
			{
				// Random.Range with ints excludes the upper bound, so three clips give index 0, 1
				// or 2. An empty array gives 0, which PlayOnIndex rejects.
				PlayOnIndex(Random.Range(0, Animations.Length), false);
			}
			else if (_AutoPlayIntex == AutoPlayIndex.RandomOnce)
			{
				if (!m_OnceRandomIndex)
				{
					m_OnceRandomIndex = true;
					PlayOnIndex(Random.Range(0, Animations.Length), false);
				}
			}
		}


		/// <summary>
		/// A paused clip is resumed first. If auto-play left no component, the start time is
		/// deferred to Update.
		/// </summary>
		private void OnEnable()
		{
			ContinueCurrentAnimation();
			PlayOnIndexByType();
			if (m_Animation.IsNullOrDestroyed())
			{
				m_SetStartTimeDelayed = true;
			}
			else
			{
				SetStartTime();
			}
		}

		private void OnDisable()
		{
			PauseCurrentAnimation();
		}

		private void OnDestroy()
		{
			m_Animation = GetComponent<Animation>();
			m_Animation.DestroySave();
			m_Animation = null;
			m_setDelayAnimationClip = null;
			m_Stop = false;
			m_DestoryLast = false;
		}
	}
}
