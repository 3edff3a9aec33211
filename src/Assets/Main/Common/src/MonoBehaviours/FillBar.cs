/*
 * Shows value out of maxValue on a bar, as a "value/maxValue" label on _EnergyBar and as a fill
 * ratio capped at 1. The update is either instant or animated with 0.3 second DOTween tweens. With
 * _AnchorFill the ratio drives the filler's anchorMax.x; otherwise it drives Image.fillAmount.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Nordedor.Framework.Utils.Extensions;

namespace Assets.Main.Common.src.MonoBehaviours
{
    public class FillBar : MonoBehaviour
    {
        public WinScorePanelScript _EnergyBar;
        public Image _FillerImage;
        public bool _AnchorFill;

        public void SetFill(int value, int maxValue, bool animate = false, int difference = 1)
        {
            // Example: 3 of 4 gives 0.75, and 6 of 4 is capped to 1. This is float division, so a
            // maxValue of 0 gives Infinity for positive values, which is then capped to 1.
            float result = (float) value/(float) maxValue;
            result = result > 1 ? 1 : result;

            // An empty anchored bar hides the filler entirely; any other value reactivates it.
            if (value == 0 && _AnchorFill)
            {
                _FillerImage.gameObject.Deactivate();
            }
            else
            {
                _FillerImage.gameObject.Activate();
            }

            if (animate)
            {
                // difference is passed on only on the animated path.
                _EnergyBar.AnimateAddCount(string.Format("{0}/{1}", value, maxValue), difference);
                if (_AnchorFill)
                {
                    _FillerImage.GetComponent<RectTransform>().DOAnchorMax(new Vector2(result, 1), 0.3f);
                }
                else
                {
                    _FillerImage.DOFillAmount(result > 1 ? 1 : result, 0.3f);
                }
            }
            else
            {
                _EnergyBar.SetCount(string.Format("{0}/{1}", value, maxValue));
                if (_AnchorFill)
                {
                    _FillerImage.GetComponent<RectTransform>().anchorMax = new Vector2(result, 1);
                }
                else
                {
                    _FillerImage.fillAmount = result > 1 ? 1 : result;
                }
            }
        }
    }
}
