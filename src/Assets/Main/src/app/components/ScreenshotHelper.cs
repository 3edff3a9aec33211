/*
 * Renders Camera.main once into a small offscreen texture widthSize pixels wide, with the height
 * following the screen's aspect ratio. It reads that into a Texture2D, blurs it with LinearBlur
 * and wraps the result in a Sprite with a centered pivot at 1 pixel per unit.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.components
{
    public static class ScreenshotHelper
    {
        public static Sprite TakeScreenshot(int widthSize = 75, int blurRadius = 2, int blurIterations = 2)
        {
            float ratio = (float)Screen.height / (float)Screen.width;

            int width = widthSize;
            // Example: a 1080x1920 screen with width 75 gives a ratio of 1.778 and a height of
            // 133, truncated.
            int height = (int)(width * ratio);

            RenderTexture t = new RenderTexture(width, height, 24, RenderTextureFormat.Default);
            Camera.main.targetTexture = t;
            Camera.main.Render ();

            // ReadPixels copies from the active render texture, so t must be active before the
            // read. Apply then uploads the copied pixels.
            RenderTexture.active = t;

            Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            tex.Apply();

            LinearBlur lb = new LinearBlur ();

            tex = lb.Blur (tex, blurRadius, blurIterations);

            RenderTexture.active = null;

            // The camera's target is cleared before t is destroyed, so later frames render to the
            // screen again instead of to a freed texture.
            Camera.main.targetTexture = null;
            RenderTexture.active = null;
            Object.Destroy (t);

            lb.Dispose ();
            lb = null;

            // With 1 pixel per unit, the sprite measures width by height world units.
            Sprite sprite = Sprite.Create(tex, new Rect(0f, 0f, width, height), new Vector2(0.5f, 0.5f), 1f);

            return sprite;
        }
    }
}
