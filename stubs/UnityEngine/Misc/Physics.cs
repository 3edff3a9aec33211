// Stand-in for UnityEngine (Unity engine): LayerMask, Physics, Physics2D and ray hits (no physics world: rays hit nothing).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        // Unity's built-in layers, then the project's own (its tag manager): the 2D chess board's cells lie on layer 8.
        private static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Chessboard2D" };

        private int m_Mask;

        public int value { get => m_Mask; set => m_Mask = value; }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return Array.IndexOf(s_Names, layerName);
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            if (layerNames == null) return 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        /// <summary>
        /// Always misses and leaves hitInfo at its default, unlike Unity, which casts the ray
        /// against the scene's 3D colliders.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        // the first enabled BoxCollider2D of a live, active object on a layer of the mask whose box holds the origin (a ray straight into the screen)
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            // Direction and distance are unused and box rotation is ignored; unlike Unity, which
            // casts along the direction and returns the nearest hit of any 2D collider shape, this
            // returns the first box found that holds the origin.
            foreach (Object o in Object.FindObjectsOfType(typeof(BoxCollider2D)))
            {
                var box = (BoxCollider2D)o;
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                var scale = box.transform.lossyScale;
                var center = (Vector2)box.transform.position + box.offset;
                if (Mathf.Abs(origin.x - center.x) <= Mathf.Abs(box.size.x * scale.x) / 2f && Mathf.Abs(origin.y - center.y) <= Mathf.Abs(box.size.y * scale.y) / 2f)
                    return new RaycastHit2D { collider = box, point = origin, distance = 0f };
            }
            return default(RaycastHit2D);
        }
    }
}
