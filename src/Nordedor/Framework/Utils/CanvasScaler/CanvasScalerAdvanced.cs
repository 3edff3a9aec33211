/*
 * Shrinks and lifts a set of UI items to leave _ShiftYBottom of the screen height free. Awake
 * caches the CanvasScaler and the screen height, and Refresh, when called, scales each item by the
 * remaining fraction of that height and moves it up. The height is read only once, so later
 * changes to Screen.height are not picked up.
 */
using UnityEngine;

namespace Nordedor.Framework.Utils.CanvasScaler {
	[RequireComponent(typeof(UnityEngine.UI.CanvasScaler))]
	public class CanvasScalerAdvanced : MonoBehaviour {
        public float _ShiftYBottom;
        public GameObject[] _ScrollItems;
        private UnityEngine.UI.CanvasScaler _CanvasScaler;

        private int m_Height;

		void Awake() {
		    _CanvasScaler = GetComponent<UnityEngine.UI.CanvasScaler>();
		    m_Height = Screen.height;
		}

		public void Refresh() {
			if ( _CanvasScaler ) {
			    for (int i = 0; i < _ScrollItems.Length; i++)
			    {
			        GameObject scrollItem = _ScrollItems[i];

                    // koof is the share of height left: height 1000 and shift 100 give 0.9, so the
                    // item is scaled to 0.9 and placed at y 100 × 0.9 × 0.5 = 45, while at 800 or
                    // below the y is the unscaled 50. In both cases x is set to 0 and z is kept.
                    float koof = (m_Height - _ShiftYBottom) / m_Height;

			        if (m_Height > 800)
			        {
			            scrollItem.transform.localPosition = new Vector3(0, _ShiftYBottom * koof * 0.5f, scrollItem.transform.localPosition.z);
			        }
			        else
			        {
			            scrollItem.transform.localPosition = new Vector3(0, _ShiftYBottom * 0.5f, scrollItem.transform.localPosition.z);
			        }

                    scrollItem.transform.localScale = new Vector3(koof, koof, scrollItem.transform.localScale.z);
			    }
			   
			}
		}
	}
}
