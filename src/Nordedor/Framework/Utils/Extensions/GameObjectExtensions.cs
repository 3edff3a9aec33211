/*
 * Small helpers for Unity objects: activation that calls SetActive only when the state changes, a
 * null check that also catches destroyed objects, a destroy that works in both play and edit mode,
 * integer casts of a Vector2's components, and anchor presets for a RectTransform.
 */
using UnityEngine;

namespace Nordedor.Framework.Utils.Extensions
{
    public static class GameObjectExtensions
    {
        public static void Activate(this GameObject gameObject)
        {
            // activeSelf is the object's own flag, so this ignores whether a parent is inactive.
            if (!gameObject.activeSelf)
                gameObject.SetActive(true);
        }

        public static void Deactivate(this GameObject gameObject)
        {
            if (gameObject.activeSelf)
                gameObject.SetActive(false);
        }

        public static bool IsNullOrDestroyed(this Object obj)
        {
            // ReferenceEquals catches a real null, and Unity's overloaded == also reports true for
            // an object that has been destroyed but is still referenced.
            return ReferenceEquals(obj, null) || obj == null;
        }

        public static void DestroySave(this Object obj)
        {
            if (obj.IsNullOrDestroyed())
                return;

            // Destroy is deferred to the end of the frame and is meant for play mode; in edit mode
            // only DestroyImmediate removes the object.
            if (Application.isPlaying)
                Object.Destroy(obj);
            else
                Object.DestroyImmediate(obj);
        }

        public static int X(this Vector2 vector)
        {
            // The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
            return (int) vector.x;
        }

        public static int Y(this Vector2 vector)
        {
            return (int) vector.y;
        }

        public static void SetAnchor(this RectTransform rectTransform, AnchorPresets preset, float offsetX = 0, float offsetY = 0)
        {
            Vector2 min, max;
            // Equal min and max pin the rect to one point, while differing values stretch it along
            // that axis; for example, BottomStretch spans x from 0 to 1 at y 0. Any preset not
            // listed falls back to the centre (0.5, 0.5).
            switch (preset)
            {
                case AnchorPresets.TopLeft: min = max = new Vector2(0, 1); break;
                case AnchorPresets.TopCenter: min = max = new Vector2(0.5f, 1); break;
                case AnchorPresets.TopRight: min = max = new Vector2(1, 1); break;
                case AnchorPresets.MiddleLeft: min = max = new Vector2(0, 0.5f); break;
                case AnchorPresets.MiddleRight: min = max = new Vector2(1, 0.5f); break;
                case AnchorPresets.BottomLeft: min = max = new Vector2(0, 0); break;
                case AnchorPresets.BottonCenter: min = max = new Vector2(0.5f, 0); break;
                case AnchorPresets.BottomRight: min = max = new Vector2(1, 0); break;
                case AnchorPresets.BottomStretch: min = new Vector2(0, 0); max = new Vector2(1, 0); break;
                case AnchorPresets.VertStretchLeft: min = new Vector2(0, 0); max = new Vector2(0, 1); break;
                case AnchorPresets.VertStretchRight: min = new Vector2(1, 0); max = new Vector2(1, 1); break;
                case AnchorPresets.VertStretchCenter: min = new Vector2(0.5f, 0); max = new Vector2(0.5f, 1); break;
                case AnchorPresets.HorStretchTop: min = new Vector2(0, 1); max = new Vector2(1, 1); break;
                case AnchorPresets.HorStretchMiddle: min = new Vector2(0, 0.5f); max = new Vector2(1, 0.5f); break;
                case AnchorPresets.HorStretchBottom: min = new Vector2(0, 0); max = new Vector2(1, 0); break;
                case AnchorPresets.StretchAll: min = new Vector2(0, 0); max = new Vector2(1, 1); break;
                default: min = max = new Vector2(0.5f, 0.5f); break;
            }

            rectTransform.anchorMin = min;
            rectTransform.anchorMax = max;
            // The offset is measured from the anchors set just above, so it must be applied after
            // them.
            rectTransform.anchoredPosition = new Vector2(offsetX, offsetY);
        }
    }
}
