/*
 * Plays a randomly chosen sound name from one of three lists. One list plays when the object is
 * enabled, one when it is disabled, and one on demand; Start wires the on-demand list to the
 * object's Button click when a Button is present. Play, and through it the ICallbackReciever
 * Callback, fires all three lists in turn.
 */
using System.Collections.Generic;
using Assets.Main.TicTacToeGlow.src.game.ai.TaldaDor;
using Assets.Main.EditorAtributes;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.Common.src.MonoBehaviours;


namespace Nordedor.Framework.UnityComponents.Goals
{
    public class SoundEffect : MonoBehaviour, IInspectable, ICallbackReciever
    {

        public bool _UseCustomVolume;
        [Range(0f,1f)]
        public float _Volume;
        public List<string> _OnEnableSounds = new List<string>();
        public List<string> _OnDisableSounds = new List<string>();
        public List<string> _OnEventSounds = new List<string>();

        void Start()
        {
            if (GetComponent<Button>())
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

        private void PlaySound(string efect)
        {
            // A null name means no sound was chosen, and nothing plays.
            if (efect != null)
            {
                // A name containing the <Group> marker has the marker removed and is resolved
                // through SoundManager.LoadFromGroup; any other name goes straight to PlaySFX.
                if (efect.Contains("<Group>"))
                {
                    // Mathf.Infinity is passed as the volume argument whenever _UseCustomVolume is
                    // off; _Volume is used only when it is on.
                    SoundManager.PlaySFX(SoundManager.LoadFromGroup(efect.Replace("<Group>", string.Empty)), false, 0.0f, _UseCustomVolume == false ? Mathf.Infinity : _Volume, Mathf.Infinity,
                 new Vector3(0, 0, 0), null, SoundDuckingSetting.DoNotDuck, 0.0f, 1f);                    
                }
                else
                {
                    SoundManager.PlaySFX(efect, false, 0.0f, _UseCustomVolume == false ? Mathf.Infinity : _Volume, Mathf.Infinity,
                    new Vector3(0, 0, 0), null, SoundDuckingSetting.DoNotDuck, 0.0f, 1f);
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
