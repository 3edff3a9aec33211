/*
 * Converts sizes designed for a 540x960 reference layout into density-independent screen units,
 * and buckets Screen.dpi into pixel ratios. It also reads the canvas scale from CanvasScalerCustom
 * and applies a bottom shift to all of its instances.
 */
using UnityEngine;

namespace Assets.External_Assets.Utils
{
	public static class ScreenSizeHelper {
	    
		// 960x540
	    public static readonly float _ScreenHeight = 960.0f;
		public static readonly float _ScreenWidth = 540.0f;

	    public static float GetDPIWitdth(float width)
	    {
		    float proc = width / _ScreenWidth;
		    // Pixels divided by dpi/160 give density-independent units, which are then scaled by
		    // the fraction of the reference width. Example: a screen 1080 pixels wide at 480 dpi
		    // is 360 units, and a width of 270 gives 180.
		    return Screen.width / (GetDpi() > 0 ? GetDpi() / 160.0f : 1.0f) * proc;
	    }

	    public static float GetDPIHeight(float height)
	    {
		    float proc = height / _ScreenHeight;
		    return Screen.height / (GetDpi() > 0 ? GetDpi() / 160.0f : 1.0f) * proc;
	    }

	    private static float GetDpi()
	    {
		    return Screen.dpi;
	    }

		public static Vector2 GetWinnigLineWidth(Vector2 sizeInterval, int width)
	    {
		    // Both components use the canvas scale's y and are divided by width. For example, (10,
		    // 20) with scale y 2 and width 4 gives (5, 10).
		    return new Vector2(sizeInterval.x * GetCanvasScale().y / width,sizeInterval.y * GetCanvasScale().y / width);
	    }

		public static double GetDevicePixelRatio()
	    {
		    // Each bucket excludes its lower bound and includes its upper one. For example, 300
		    // dpi gives 1.5, 140 gives 0.75, and 120 or below keeps the default 1.
		    double ratio = 1;
		    if (GetDpi() > 120 && GetDpi() <= 160)
			    ratio = 0.75;
		    if (GetDpi() > 160 && GetDpi() <= 240)
			    ratio = 1;
		    if (GetDpi() > 240 && GetDpi() <= 320)
			    ratio = 1.5;
		    if (GetDpi() > 320 && GetDpi() <= 480)
			    ratio = 2;
		    if (GetDpi() > 480 && GetDpi() <= 640)
			    ratio = 3;
		    if (GetDpi() > 640)
			    ratio = 4;

		    return ratio;
	    }

	    public static Vector3 GetCanvasScale()
	    {
		    // The nullable static scale falls back to (1, 1, 1) while it is unset.
		    return CanvasScalerCustom._CanvasScale ?? Vector3.one;
	    }

		public static void SetCanvasShiftBottom(float shift)
		{
			Log.Debug("Canvas Shift " + shift);

			// The same bottom shift is written to every instance that GetInstances returns.
			foreach (var scriptInstance in CanvasScalerCustom.Instance.GetInstances())
			{
				scriptInstance._ShiftYBottom = shift;
			}
		}

		public static void SetCanvasShiftBottomInPx(float pixels)
		{
			SetCanvasShiftBottom(pixels / GetCanvasScale().y);
		}

		// Every canvas scaler lays the UI out for this reference resolution from now on.
		public static void OwerrideResolution(int width, int height)
		{
			if (CanvasScalerCustom.Instance == null)
				return;

			foreach (var scriptInstance in CanvasScalerCustom.Instance.GetInstances())
			{
				scriptInstance._RefrenceWidth = width;
				scriptInstance._RefrenceHeight = height;
			}
		}
	}
}
