/*
 * Turns elapsed frame time into an eased value. Update feeds scaled time into a
 * ProgressTWithSequence, then shapes its result either with the custom curve or with one of the
 * built-in waveforms in GetOverrideTime. Reset copies the repeat, delay and sequence settings into
 * that progress object and clears the completion flag. OnEnable calls Reset according to
 * _StartType and may start from a random point. COMPLETED_ANIMATION fires once on completion, and
 * later Update calls keep returning the shaped value at 1 until the next Reset.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;
using strange.extensions.signal.impl;

namespace Assets.External_Assets.Utils.time
{
    /// <summary>
    /// Обертка на аниматор
    /// </summary>
    [Serializable]
    public class TimingWrapper
    {
        public enum ANIMATION_TYPE
        {
            SIN,
            HALF_SIN,
            QUATER_SIN,
            COS,
            DIGITAL,
            LINEAR
        }

        public enum START_TIME
        {
            START,
            START_ONCE,
            RANDOM,
            RANDOM_ONCE,
        }

        public Signal COMPLETED_ANIMATION = new Signal();

        public ANIMATION_TYPE _AnimationType;

        public float _Duration = 1f; //seconds
        public int _Repeats = -1; // 0 - everytime repeat, 1-... - repeat times
        public bool _CustomAnimation;
        public AnimationCurve _CustomCurve;

        public START_TIME _StartType;
        /// <summary>
        /// The last shaped value, returned by Update.
        /// </summary>
        private float m_T;

        //Sequence behaviors
        public float _FirstDelay; //in secs
        public float _Delay; //in secs
        public int _RepeatSequence;
        public float _TimesSequenceDelay;

        private ProgressTWithSequence m_ProgressTWithSequence;

        /// <summary>
        /// Latches after the completion signal, so the signal is dispatched only once per Reset;
        /// m_StartTimeSet lets the _ONCE start modes skip their OnEnable work after the first time.
        /// </summary>
        private bool m_Completed;
        private bool m_StartTimeSet;

        public TimingWrapper()
        {
            m_ProgressTWithSequence = new ProgressTWithSequence();
        }

        /// <summary>
        /// Return current time already processed according SetType
        /// </summary>
        public float Update(float delta)
        {
            // The first argument is delta scaled by 1/_Duration: with _Duration 2 and a 0.02 s
            // frame it is 0.01, passed alongside the raw 0.02. The progress object keeps advancing
            // after completion, because this runs before the m_Completed check.
            float timeUpdate = m_ProgressTWithSequence.Update(delta/_Duration, delta);
            bool animationCompleted = m_ProgressTWithSequence.IsCompleted();

            if (!m_Completed)
            {
                if (_CustomAnimation)
                {
                    m_T = _CustomCurve.Evaluate(timeUpdate);
                }
                else
                {
                    m_T = GetOverrideTime(timeUpdate, _AnimationType);
                }

                // The signal fires on the same call that first sees completion; setting
                // m_Completed afterwards sends later calls to the else branch.
                if (animationCompleted)
                {
                    COMPLETED_ANIMATION.Dispatch();
                }

                m_Completed = animationCompleted;
            }
            else
            {
                // After completion the end value is pinned: about 0.5 for SIN, about 1 for COS, 0
                // for DIGITAL.
                m_T = _CustomAnimation ? _CustomCurve.Evaluate(1f) : GetOverrideTime(1f, _AnimationType);
            }

            return m_T;
        }

        /// <summary>
        /// Return current time already processed according SetType
        /// t - [0, 1]
        /// </summary>
        public static float GetOverrideTime(float t, ANIMATION_TYPE animationType)
        {
            // For t in 0..1, HALF_SIN rises from 0 to 1 at t 0.5 and falls back near 0. SIN and
            // COS run one full period shifted into 0..1: SIN starts at 0.5 and peaks at t 0.25,
            // and COS starts at 1 with its low of 0 at t 0.5. QUATER_SIN rises from 0 to about 1.
            if (animationType == ANIMATION_TYPE.HALF_SIN)
            {
                return Mathf.Sin(t*3.1415f);
            }
            else if (animationType == ANIMATION_TYPE.COS)
            {
                return (Mathf.Cos(t*6.283f) + 1)/2;
            }
            else if (animationType == ANIMATION_TYPE.SIN)
            {
                return (Mathf.Sin(t*6.283f) + 1)/2;
            }
            else if (animationType == ANIMATION_TYPE.QUATER_SIN)
            {
                return Mathf.Sin(t*1.57079f);
            }
            else if (animationType == ANIMATION_TYPE.LINEAR)
            {
                return t;
            }
            else
            {
                // DIGITAL and any other unmatched value land here, giving a single step from 1 (t
                // up to 0.5) down to 0 (above it).
                if (t > 0.5f)
                {
                    return 0f;
                }
                else
                {
                    return 1f;
                }
            }
        }

        public void OnEnable()
        {
            if (_StartType == START_TIME.START || _StartType == START_TIME.START_ONCE)
            {
                // START resets on every enable; START_ONCE resets only while m_StartTimeSet is
                // false, meaning the first enable or the first one after an explicit Reset.
                if (!m_StartTimeSet || _StartType == START_TIME.START)
                {
                    Reset();
                    m_StartTimeSet = true;
                }
            }

            if (_StartType == START_TIME.RANDOM || _StartType == START_TIME.RANDOM_ONCE)
            {
                if (!m_StartTimeSet || _StartType == START_TIME.RANDOM)
                {
                    // With no first delay the random value becomes the starting progress,
                    // otherwise it becomes the first-delay value; Reset runs first in both
                    // branches, so the random value is applied on top of freshly copied settings.
                    if (_FirstDelay == 0)
                    {
                        Reset();
                        m_ProgressTWithSequence.SetT(UnityEngine.Random.value);
                    }
                    else
                    {
                        Reset();
                        m_ProgressTWithSequence.SetFirstTimeDelay(UnityEngine.Random.value);
                    }

                    m_StartTimeSet = true;
                }
            }
        }

        public void Reset()
        {
            // Clearing this makes the next OnEnable re-apply even the _ONCE start modes; OnEnable
            // sets it back to true after its own Reset.
            m_StartTimeSet = false;

            m_Completed = false;
            // Except for _Duration, which Update reads on every call, these values are passed by
            // value here, so later edits reach the progress object only on the next Reset.
            m_ProgressTWithSequence.SetSettings(_Repeats, _Delay, _FirstDelay, _RepeatSequence, _TimesSequenceDelay);
        }
    }
}
