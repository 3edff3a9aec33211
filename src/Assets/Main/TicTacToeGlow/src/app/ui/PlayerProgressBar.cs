/*
 * Shows a level number as text and a progress value as an image fill. It keeps both in fields, so
 * inspector edits reach the UI through OnValidate.
 */
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.ui
{
    public class PlayerProgressBar : MonoBehaviour
    {
        public Text _LevelText;
        public Image _ProgressBg;

        public int  _Level;
        public float _Progress = 1;

        void Awake()
        {
        }

        private void OnValidate()
        {
            SetLevel(_Level);
            SetProgress(_Progress);
        }

        public void SetLevel(int level)
        {
            _LevelText.text = "Level:" + level;
            _Level = level;
        }

        public void SetProgress(float progress)
        {
            // Unity clamps fillAmount to 0 to 1, but the field stores the value as given.
            _ProgressBg.fillAmount = progress;
            _Progress = progress;
        }
    }
}
