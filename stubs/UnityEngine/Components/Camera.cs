// Stand-in for UnityEngine (Unity engine): Camera and Canvas. Nothing renders; screen and world points map almost one to one.
namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    public class Camera : Behaviour
    {
        // The first live, enabled camera (Unity: the one tagged MainCamera).
        public static Camera main
        {
            get
            {
                Camera found = null;
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    var c = o as Camera;
                    if (c == null || !c.enabled) continue;
                    if (c.tag == "MainCamera") return c;
                    // When no enabled camera is tagged MainCamera, the first enabled camera is
                    // returned, whereas Unity gives null.
                    if (found == null) found = c;
                }
                return found;
            }
        }

        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public Color backgroundColor { get; set; } = Color.black;
        public RenderTexture targetTexture { get; set; }

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        public Vector3 ViewportToWorldPoint(Vector3 position) =>
            new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
        public Ray ScreenPointToRay(Vector3 position) => new Ray(position, new Vector3(0f, 0f, 1f));

        public void Render() { }
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
        public Camera worldCamera { get; set; }
        public float scaleFactor { get; set; } = 1f;
    }
}
