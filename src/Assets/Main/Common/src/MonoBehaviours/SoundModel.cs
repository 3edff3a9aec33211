/*
 * Holds the game's audio clips and the sound and music switches. Awake swaps each public AudioClip
 * field listed in m_AudioPropertyName, unless its clip is in _IgnoreListOnBuild, for a one-sample
 * silent clip, and pairs that clip with the Resources path at the same index of m_AudioUrl.
 * Inicialize later loads the real clip for such a placeholder and writes it back into the field.
 * The setters mute SoundManager channels and save the choice in GameModel, and Start applies the
 * saved choices.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Main.Common.src.MonoBehaviours
{
    public class SoundModel : MonoBehaviour
    {
        public static SoundModel Instance;
        
        public List<AudioClip> _IgnoreListOnBuild;

        public bool _Release;

        [SerializeField]
        [HideInInspector]
        private bool m_Release;

        public AudioClip Soundtrack1;
        public AudioClip ButtonClick;
        public AudioClip ButtonClick2;
        public AudioClip Win;
        public AudioClip Draw;
        public AudioClip Positive1;
        public AudioClip Positive2;

        public List<SoundEffect> m_soundEffects;

        /// <summary>
        /// Parallel to m_AudioUrl: the field name at index i pairs with the path at index i.
        /// </summary>
        public List<string> m_AudioPropertyName = new List<string>();
        public List<string> m_AudioUrl = new List<string>();
        /// <summary>
        /// Keyed by the placeholder clip instance, so only clips made in Awake resolve to a path.
        /// </summary>
        private Dictionary<AudioClip, string> m_EmptyAudioAndUrl = new Dictionary<AudioClip, string>();

        public void SetIsSoundEnabled(bool isSoundEnabled)
        {
            SoundManager.MuteSFX(!isSoundEnabled);
            TicTacToeGlow.src.app.model.GameModel.Instance._GameState.IsSoundEnabled = isSoundEnabled;
            TicTacToeGlow.src.app.model.GameModel.Instance.Save();
        }
        public void SetIsMusicEnabled(bool isMusicEnabled)
        {
            SoundManager.MuteMusic(!isMusicEnabled);
            TicTacToeGlow.src.app.model.GameModel.Instance._GameState.IsMusicEnabled = isMusicEnabled;
            TicTacToeGlow.src.app.model.GameModel.Instance.Save();
        }
        // Use this for initialization
        void Awake()
        {
            Instance = this;
           
            var type = this.GetType();
            // Without binding flags only public fields come back, so private clips are never
            // swapped.
            var fields = type.GetFields();

            foreach (var info in fields)
            {
                var audio = info.GetValue(this) as AudioClip;

                if (info.FieldType == typeof(AudioClip) && !_IgnoreListOnBuild.Contains(audio))
                {
                    var audioIndex = m_AudioPropertyName.IndexOf(info.Name);

                    if (audioIndex != -1)
                    {
                        AudioClip emptyAudio = AudioClip.Create("empty", 1, 1, 1, false);

                        float[] f = new float[1];
                        emptyAudio.SetData(f, 0);
                        m_EmptyAudioAndUrl[emptyAudio] = m_AudioUrl[audioIndex];

                        info.SetValue(this, emptyAudio);
                    }
                }
            }
        }

        void Start()
        {
            SetIsSoundEnabled(TicTacToeGlow.src.app.model.GameModel.Instance._GameState.IsSoundEnabled);
            SetIsMusicEnabled(TicTacToeGlow.src.app.model.GameModel.Instance._GameState.IsMusicEnabled);
            // Keeps this object, and so Instance, alive across scene loads.
            DontDestroyOnLoad(this);
        }




        /// <summary>
        /// audio must be a placeholder made in Awake, since any other clip is not a key and the
        /// lookup throws. The path leads back to the field name by index, and the loaded clip
        /// replaces the placeholder in that field.
        /// </summary>
        public AudioClip Inicialize(AudioClip audio)
        {
            string url = m_EmptyAudioAndUrl[audio];
            var i = m_AudioUrl.IndexOf(url);

            var type = this.GetType();
            var info = type.GetField(m_AudioPropertyName[i]);

            AudioClip ac = Resources.Load<AudioClip>(url);
            info.SetValue(this, ac);
            return ac;
            
        }
    }
}
