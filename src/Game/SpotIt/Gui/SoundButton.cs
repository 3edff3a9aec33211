/*
 * Turns the game's audio on or off when its Button is clicked and keeps the on and off icons in
 * step with that state. The Frontend calls Initialize before anything else, and Deinitialize
 * removes the click listener again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.SpotIt
{
    // The sound on/off button: toggles the game's audio and shows the state it is in.
    [RequireComponent(typeof(Button))]
    public class SoundButton : MonoBehaviour
    {
        [SerializeField] private GameObject m_OnIcon;
        [SerializeField] private GameObject m_OffIcon;

        private Button m_Button;
        private Frontend m_Frontend;

        /// <summary>
        /// Must run before Deinitialize, which uses the m_Button stored here.
        /// </summary>
        public void Initialize(Frontend frontend)
        {
            m_Frontend = frontend;
            m_Button = GetComponent<Button>();
            m_Button.onClick.AddListener(OnClicked);
        }

        public void Refresh()
        {
            // Exactly one of the two icons is shown, matching SpotIt.IsAudioOn.
            m_OnIcon.SetActive(SpotIt.IsAudioOn);
            m_OffIcon.SetActive(!SpotIt.IsAudioOn);
        }

        public void Deinitialize()
        {
            m_Button.onClick.RemoveListener(OnClicked);
        }

        private void OnClicked()
        {
            SpotIt.ToogleAudio();
            m_Frontend.PlayButtonClicked();
            // Runs after the toggle, so the icons show the new state.
            Refresh();
        }
    }
}
