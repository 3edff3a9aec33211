/*
 * Holds the UI parts of one mission thumbnail, filled in by the side panel, and switches its
 * locked look.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordedor.Framework.Utils.Extensions;

namespace Assets.Main.Draw_Lines_Extra.Scripts.UI
{
    public class MissionThumbnailMonoScript : MonoBehaviour
    {
        public Text _CaptionText;
        public Image _Background;
        public Image _Siluete;
        public Image _Locked;
        public Button _ThumbButton;

        /// <summary>
        /// Locking shows the lock image and disables the button, so taps no longer slide the panel.
        /// Unlocking hides the image and re-enables the button.
        /// </summary>
        public void Lock(bool locked)
        {
            if (locked)
            {
                _Locked.gameObject.Activate();
                _ThumbButton.enabled = false;
            }
            else
            {
                _Locked.gameObject.Deactivate();
                _ThumbButton.enabled = true;
            }
        }
    }
}
