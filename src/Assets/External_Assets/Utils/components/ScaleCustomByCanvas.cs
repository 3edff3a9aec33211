using UnityEngine;

namespace Assets.External_Assets.Utils.components {
    /// <summary>
    /// Scales this object by the canvas scale of the scene.
    /// </summary>
    public class ScaleCustomByCanvas : MonoBehaviour {
        public bool Enabled = true;

        void Start() {
            if (Enabled) {
                transform.localScale = new Vector3(transform.localScale.x * ScreenSizeHelper.GetCanvasScale().x,
                transform.localScale.y * ScreenSizeHelper.GetCanvasScale().y,
                transform.localScale.z * ScreenSizeHelper.GetCanvasScale().z);
            }
        }
    }
}
