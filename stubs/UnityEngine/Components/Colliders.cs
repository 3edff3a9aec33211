// Stand-in for UnityEngine (Unity engine): colliders as value holders (there is no physics world).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public Bounds bounds => new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        public Bounds bounds => new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }
}
