// Stand-in for UnityEngine (Unity engine): Animator (stores its parameters), Animation with clips and states timed on the engine clock.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        private readonly HashSet<string> m_Triggers = new HashSet<string>();

        public float speed { get; set; } = 1f;
        public string currentStateName { get; private set; } = "";

        /// <summary>
        /// Nothing consumes triggers here: a set trigger stays set until ResetTrigger, whereas
        /// Unity clears it when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => m_Triggers.Add(name);
        public void ResetTrigger(string name) => m_Triggers.Remove(name);
        public bool IsTriggerSet(string name) => m_Triggers.Contains(name);
        /// <summary>
        /// Any name is stored here, while Unity warns and ignores a parameter that its controller
        /// does not declare.
        /// </summary>
        public void SetBool(string name, bool value) => m_Params[name] = value;
        public bool GetBool(string name) => m_Params.TryGetValue(name, out object v) && v is bool b && b;
        public void SetInteger(string name, int value) => m_Params[name] = value;
        public int GetInteger(string name) => m_Params.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => m_Params[name] = value;
        public float GetFloat(string name) => m_Params.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void Play(string stateName) => currentStateName = stateName ?? "";
    }

    public class AnimationClip : Object
    {
        public AnimationClip() { }

        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
    }

    public class AnimationEvent
    {
        public string functionName { get; set; } = "";
        public float time { get; set; }
        public int intParameter { get; set; }
        public float floatParameter { get; set; }
        public string stringParameter { get; set; } = "";
    }

    public class AnimationState
    {
        internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }

        public AnimationClip clip { get; }
        public string name { get; }
        /// <summary>
        /// Playing never advances time here, so it keeps whatever value was set, whereas Unity
        /// moves it on every frame.
        /// </summary>
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float length => clip != null ? clip.length : 0f;

        public float normalizedTime
        {
            get => length > 0f ? time / length : 0f;
            set => time = value * length;
        }
    }

    // A played clip counts as playing until its remaining length (at its speed) has passed on the engine clock,
    // or for ever when it loops.
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        private AnimationState m_Playing;
        private float m_EndTime;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                if (name == null) return null;
                if (!m_States.TryGetValue(name, out AnimationState s) && clip != null && clip.name == name)
                    m_States[name] = s = new AnimationState(clip, name);
                return s;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null || newName == null) return;
            m_States[newName] = new AnimationState(clip, newName);
        }

        public bool Play() => clip != null && Play(clip.name);

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            m_Playing = s;
            WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : (s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode);
            bool loops = mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever;
            float remaining = s.speed > 0f ? s.length - s.time : s.speed < 0f ? s.time : float.PositiveInfinity;
            m_EndTime = loops ? float.PositiveInfinity : Time.time + (s.speed != 0f ? remaining / System.Math.Abs(s.speed) : float.PositiveInfinity);
            return true;
        }

        public void Stop()
        {
            // Only forgets the playing state. Unity also rewinds a stopped animation to its start,
            // while here each state's time keeps its value.
            m_Playing = null;
        }

        public bool isPlaying => m_Playing != null && Time.time < m_EndTime;
    }
}
