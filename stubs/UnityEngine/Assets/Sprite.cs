// Stand-in for UnityEngine (Unity engine): Sprite, a rectangle of a texture.
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private bool m_HasRect;

        private Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { m_Texture = texture, m_Rect = rect, m_HasRect = true, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
        }

        // A blank sprite (a placeholder) shows a 1x1 blank texture, as Unity never has a sprite without one.
        public Texture2D texture => m_Texture ?? (m_Texture = new Texture2D(1, 1));
        public Rect rect => m_HasRect ? m_Rect : new Rect(0f, 0f, texture.width, texture.height);
        public Rect textureRect => rect;
        public bool packed => false;
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));
    }
}
