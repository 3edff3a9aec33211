// Stand-in for UnityEngine (Unity engine): AudioSource and AudioListener as value holders (no sound is played).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool m_Playing;
        private float m_EndTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }

        // Playing lasts the clip's length on the engine clock, or for ever when looping.
        public bool isPlaying => m_Playing && (loop || Time.time < m_EndTime);

        public void Play()
        {
            m_Playing = clip != null;
            m_EndTime = Time.time + (clip != null ? clip.length : 0f);
        }

        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() => m_Playing = false;
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
