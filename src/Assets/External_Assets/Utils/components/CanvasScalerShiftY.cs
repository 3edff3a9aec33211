/*
 * Lifts each listed object by half of _ShiftYBottom and scales it by the share of screen height
 * left above that margin. The height and the last computed scale are public fields, so they show
 * in the Inspector, but any m_Height set there is overwritten by Screen.height in Awake. Refresh
 * must be called from outside.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.External_Assets.Utils.components {
    [RequireComponent(typeof(CanvasScaler))]
    public class CanvasScalerShiftY : MonoBehaviour {
        public float _ShiftYBottom = 0;
        public float _ScaleFactor = 0;
        public int m_Height = 0;

        public GameObject[] _ScrollItems;

        private CanvasScaler _CanvasScaler;

        void Awake() {
            _CanvasScaler = GetComponent<CanvasScaler>();
            m_Height = Screen.height;
        }

        public void Refresh() {
            if (_CanvasScaler) {
                for (int i = 0; i < _ScrollItems.Length; i++) {
                    var gameObject = _ScrollItems[i];
                    // Height 960 and margin 96 give a scale of 0.9, which is also kept in
                    // _ScaleFactor.
                    float scale = (((float) m_Height - _ShiftYBottom) / (float) m_Height);
                    _ScaleFactor = scale;
                    // Above 480 pixels the lift is scaled by 480 / height, so 960 and 96 give 48 *
                    // 0.5 = 24. At 480 or below the lift is half the margin.
                    if (m_Height > 480) {
                        float scale2 = 480f / m_Height;
                        gameObject.transform.localPosition = new Vector3(0, _ShiftYBottom * .5f * scale2, gameObject.transform.localPosition.z);
                    } else {
                        gameObject.transform.localPosition = new Vector3(0, _ShiftYBottom * .5f, gameObject.transform.localPosition.z);
                    }

                    gameObject.transform.localScale = new Vector3(scale, scale, gameObject.transform.localScale.z);
                }
            }
        }
    }
}
