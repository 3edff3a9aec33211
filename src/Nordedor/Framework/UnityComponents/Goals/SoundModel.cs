/*
 * Holds the app's sound clips as public AudioClip fields and applies the sound and music toggles
 * saved in GameModel. In Awake, each clip field whose name appears in m_AudioPropertyName is
 * swapped for a one-sample silent placeholder. That placeholder is mapped to the Resources path at
 * the same index in m_AudioUrl. Inicialize later takes the placeholder, loads the real clip from
 * Resources and writes it back into the field. Start applies the saved toggles to SoundManager.
 */
using System.Collections.Generic;
using System.Reflection;
using Assets.Main.TicTacToeGlow.src.app.model;
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Goals
{
    public class SoundModel : MonoBehaviour
    {
        public static SoundModel Instance;
        public List<AudioClip> _IgnoreListOnBuild;

        public bool _Release;
        [SerializeField, HideInInspector]
        private bool m_Release;

        public AudioClip Soundtrack1;
        public AudioClip ButtonClick;
        public AudioClip ButtonClick2;
        public AudioClip Win;
        public AudioClip Draw;
        public AudioClip Positive1;
        public AudioClip Positive2;

        /// <summary>
        /// This list runs in parallel with m_AudioUrl: entry i names the field whose clip is loaded
        /// from m_AudioUrl[i].
        /// </summary>
        public List<string> m_AudioPropertyName = new List<string>();
        public List<string> m_AudioUrl = new List<string>();
        private Dictionary<AudioClip,string> m_EmptyAudioAndUrl = new Dictionary<AudioClip, string>();

        public List<SoundEffect> m_soundEffects;


        /// <summary>
        /// Do not use directly
        /// </summary>
        public void SetIsSoundEnabled(bool isSoundEnabled)
        {
            SoundManager.MuteSFX(!isSoundEnabled);
            GameModel.Instance._GameState.IsSoundEnabled = isSoundEnabled;
            GameModel.Instance.Save();
        }

        /// <summary>
        /// Do not use directly
        /// </summary>
        public void SetIsMusicEnabled(bool isMusicEnabled)
        {
            SoundManager.MuteMusic(!isMusicEnabled);
            GameModel.Instance._GameState.IsMusicEnabled = isMusicEnabled;
            GameModel.Instance.Save();
        }

        private void Awake()
        {
            Instance = this;

            var type = this.GetType();
            // GetFields without binding flags returns only public fields, so only public AudioClip
            // fields are considered.
            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo field in fields)
            {
                var value = field.GetValue(this) as AudioClip;
                // Clips listed in _IgnoreListOnBuild keep their assigned value and get no
                // placeholder.
                if (field.FieldType == typeof(AudioClip) && !_IgnoreListOnBuild.Contains(value))
                {
                    var index = m_AudioPropertyName.IndexOf(field.Name);
                    if (index != -1)
                    {
                        // Create empty audio
                        AudioClip clip = AudioClip.Create("empty",1,1,1,false);
                        float[] empty = new[]{0f};
                        clip.SetData(empty,0);
                        m_EmptyAudioAndUrl[clip] = m_AudioUrl[index];
                        field.SetValue(this,clip);
                    }
                }

            }
        }

        void Start()
        {
            SetIsSoundEnabled(GameModel.Instance._GameState.IsSoundEnabled);
            SetIsMusicEnabled(GameModel.Instance._GameState.IsMusicEnabled);
            DontDestroyOnLoad(this);
        }

        public AudioClip Inicialize(AudioClip audio)
        {
            // The argument must be a placeholder created in Awake. Any other clip is not a key,
            // and the dictionary lookup throws KeyNotFoundException.
            var url = m_EmptyAudioAndUrl[audio];
            var index = m_AudioUrl.IndexOf(url);

            var type = this.GetType();
            FieldInfo field = type.GetField(m_AudioPropertyName[index]);
            audio = Resources.Load<AudioClip>(url);
            // The field now holds the loaded clip, but the placeholder still maps to the URL, so
            // calling again with it loads the clip once more.
            field.SetValue(this, audio);
            
            return audio;
        }

    }
}
