/*
 * Scales this object every frame so the axis with the smaller canvas factor stays 1 and the other
 * is reduced by their ratio. For example, x 2 and y 2.5 give (1, 0.8). The z scale becomes 0, and
 * CanvasScalerCustom.Instance must already be set.
 */
using Assets.External_Assets.Utils.components;
using UnityEngine;

public class ScaleConstantRatio : MonoBehaviour {
    public bool Enabled = true;

	void Start () {
	}

	void Update () {
	    var Width = CanvasScalerCustom.Instance._CanvasScaleX;
	    var Height = CanvasScalerCustom.Instance._CanvasScaleY;
        // With Enabled off, the scale is reset to (1, 1, 0) every frame.
        if (Enabled) {
            if (Width > Height) {
                float fitFactor = Height / Width;
                transform.localScale = new Vector3(fitFactor, 1);
            } else {
                float factor = Width / Height;
                transform.localScale = new Vector3(1, factor);
            }
        } else {
            transform.localScale = new Vector3(1, 1);
        }
        }
}
