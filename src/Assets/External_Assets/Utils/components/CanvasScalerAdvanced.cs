/*
 * Shifts and shrinks a set of objects so they fit above a bottom margin of _ShiftYBottom pixels,
 * using the screen height captured once in Awake. Refresh has to be called from outside after
 * Awake, and it does nothing if no CanvasScaler was found.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.External_Assets.Utils.components {
    [RequireComponent(typeof(CanvasScaler))]
    public class CanvasScalerAdvanced : MonoBehaviour {
        public float _ShiftYBottom = 0;

        public GameObject[] _ScrollItems;

        private CanvasScaler _CanvasScaler;
        private int m_Height;

        void Awake() {
            _CanvasScaler = GetComponent<CanvasScaler>();
            m_Height = Screen.height;
        }

        public void Refresh() {
            if (_CanvasScaler) {
                for (int i = 0; i < _ScrollItems.Length; i++) {
                    var item = _ScrollItems[i];
                    // This is the fraction of the captured height left above the margin and is
                    // used for both x and y scale. For example, height 1000 and margin 100 give
                    // 0.9.
                    float scale = (((float) m_Height - _ShiftYBottom) / (float) m_Height);
                    // Above 800 pixels the half-margin lift is also scaled, so 1000 and 100 lift
                    // by 45. At or below 800 the lift is the full half margin.
                    if (m_Height > 800) {
                        item.transform.localPosition = new Vector3(0, _ShiftYBottom * scale * .5f, item.transform.localPosition.z);
                    } else {
                        item.transform.localPosition = new Vector3(0, _ShiftYBottom * .5f, item.transform.localPosition.z);
                    }

                    item.transform.localScale = new Vector3(scale, scale, item.transform.localScale.z);
                }
            }
        }
    }
}
