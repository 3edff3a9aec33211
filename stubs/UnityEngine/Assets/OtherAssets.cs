// Stand-in for UnityEngine (Unity engine): AudioClip, Font and AnimationCurve as plain value holders.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        private float[] m_Data = new float[0];

        private AudioClip() { }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            var clip = new AudioClip { name = name, samples = lengthSamples, channels = Math.Max(1, channels), frequency = Math.Max(1, frequency) };
            clip.m_Data = new float[Math.Max(0, lengthSamples) * clip.channels];
            return clip;
        }

        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length => (float)samples / frequency;

        public bool SetData(float[] data, int offsetSamples)
        {
            if (data == null) return false;
            // Samples that would run past the clip's end are dropped here, whereas Unity wraps the
            // rest round to the start of the clip.
            for (int i = 0; i < data.Length && offsetSamples * channels + i < m_Data.Length; i++)
                m_Data[offsetSamples * channels + i] = data[i];
            return true;
        }
    }

    public class Font : Object
    {
        /// <summary>
        /// No font can be constructed here, unlike Unity, where new Font() is public.
        /// </summary>
        private Font() { }
    }

    [Serializable]
    public struct Keyframe
    {
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
        public float time { get; set; }
        public float value { get; set; }
    }

    // Linear between keys; a curve without keys evaluates to 0.
    [Serializable]
    public class AnimationCurve
    {
        public AnimationCurve() { keys = new Keyframe[0]; }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

        public Keyframe[] keys { get; set; }

        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    float span = b.time - a.time;
                    return span <= 0f ? b.value : a.value + (b.value - a.value) * (time - a.time) / span;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
