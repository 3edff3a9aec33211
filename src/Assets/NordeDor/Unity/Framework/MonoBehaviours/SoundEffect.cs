/*
 * Plays randomly chosen sound effects when its GameObject is enabled or disabled, and when an
 * attached Button is clicked. Each trigger has its own list of names, and one entry is picked at
 * random. PlaySound hands the name to SoundManager, resolving group names first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{
    public class SoundEffect : MonoBehaviour
    {
        /// <summary>
        /// When false, float.MaxValue is passed as the volume instead of _Volume.
        /// </summary>
        public bool _UseCustomVolume;
        [Range(0, 1)] public float _Volume;

        public List<string> _OnEnableSounds = new List<string>();

        public List<string> _OnDisableSounds = new List<string>();

        public List<string> _OnEventSounds = new List<string>();

        // Use this for initialization
        private void Start()
        {
            //Play sounds on event
            if (GetComponent<Button>())
                GetComponent<Button>().onClick.AddListener(EventSound);
        }

        private void OnEnable()
        {
            if (_OnEnableSounds.Any())
            {
                // Picks a random index: with 3 entries, Next(3) yields 0, 1 or 2. A null or empty
                // entry plays nothing, so a blank slot lowers the chance of any sound.
                var efect = _OnEnableSounds[new System.Random().Next(_OnEnableSounds.Count)];
                if (!string.IsNullOrEmpty(efect))
                    PlaySound(efect);
            }
        }

        private void OnDisable()
        {
            if (_OnDisableSounds.Any())
            {
                var efect = _OnDisableSounds[new System.Random().Next(_OnDisableSounds.Count)];
                if (!string.IsNullOrEmpty(efect))
                    PlaySound(efect);
            }
        }

        public void EventSound()
        {
            if (_OnEventSounds.Any())
            {
                var efect = _OnEventSounds[new System.Random().Next(_OnEventSounds.Count)];
                if (!string.IsNullOrEmpty(efect))
                    PlaySound(efect);
            }
        }

        private void PlaySound(string efect)
        {
            // A name containing the <Group> marker is stripped of it, and the rest is passed to
            // LoadFromGroup, whose result is played. Other names are played directly.
            if (efect.Contains("<Group>"))
                SoundManager.PlaySFX(SoundManager.LoadFromGroup(efect.Replace("<Group>", string.Empty)),
                    volume: !_UseCustomVolume ? float.MaxValue : _Volume);
            else
                SoundManager.PlaySFX(efect, volume: !_UseCustomVolume ? float.MaxValue : _Volume);
        }


        /// <summary>
        /// Fires the event, enable and disable lists in that order, with one random pick from each
        /// non-empty list.
        /// </summary>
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
    }
}
