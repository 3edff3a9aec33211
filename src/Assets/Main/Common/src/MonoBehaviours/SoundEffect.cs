using System.Collections.Generic;
using Assets.Main.EditorAtributes;
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Common.src.MonoBehaviours
{
    public class SoundEffect : MonoBehaviour, IInspectable, ICallbackReciever
    {
        public bool _UseCustomVolume = false;
        [Range(0f,1f)]
        public float _Volume = 0;

        public List<string> _OnEnableSounds = new List<string>();
        public List<string> _OnDisableSounds = new List<string>();
        public List<string> _OnEventSounds = new List<string>();

        void Start()
        {
            if(GetComponent<Button>())
            {
                GetComponent<Button>().onClick.AddListener(EventSound);
            }
        }
        void OnEnable()
        {
            var efect = _OnEnableSounds.Random();
            PlaySound(efect);
        }

        void OnDisable()
        {
            var efect = _OnDisableSounds.Random();
            PlaySound(efect);
        }

        public void EventSound()
        {
            var efect = _OnEventSounds.Random();
            PlaySound(efect);
        }

       void PlaySound(string efect)
        {
            if(efect != null)
            {
                if(efect.Contains("<Group>"))
                {
                    SoundManager.PlaySFX(SoundManager.LoadFromGroup(efect.Replace("<Group>",string.Empty)),false,
                    0, _UseCustomVolume ? _Volume : float.MaxValue);
                }else{
                    SoundManager.PlaySFX(efect,false,
            0, _UseCustomVolume ? _Volume : float.MaxValue);
                }
			}
        }


        [ShowAsButton("Play")]
        public void Play()
        {
            EventSound();
            OnEnable();
            OnDisable();
        }

        public void PlayOnEnable()
        {
            OnEnable();
        }

        public void PlayOnDisable()
        {
            OnDisable();
        }

        public void Callback()
        {
            Play();
        }
    }
}
