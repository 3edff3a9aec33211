// Stand-in for UnityEngine (Unity engine): renderers and TextMesh as value holders (nothing is drawn).
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material m_SharedMaterial;
        private bool m_OwnsMaterial;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool isVisible => enabled && gameObject != null && gameObject.activeInHierarchy;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform != null ? transform.localScale : Vector3.one;
                return new Bounds(transform != null ? transform.position : Vector3.zero, s);
            }
        }

        public Material sharedMaterial
        {
            get => m_SharedMaterial;
            set { m_SharedMaterial = value; m_OwnsMaterial = false; }
        }

        // As in Unity: reading material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!m_OwnsMaterial)
                {
                    m_SharedMaterial = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material((Shader)null);
                    m_OwnsMaterial = true;
                }
                return m_SharedMaterial;
            }
            set { m_SharedMaterial = value; m_OwnsMaterial = true; }
        }

        public Material[] sharedMaterials
        {
            get => m_SharedMaterial != null ? new[] { m_SharedMaterial } : new Material[0];
            set => sharedMaterial = value != null && value.Length > 0 ? value[0] : null;
        }

        public Material[] materials
        {
            get => new[] { material };
            set => material = value != null && value.Length > 0 ? value[0] : null;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[0];

        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public bool useWorldSpace { get; set; } = true;

        public int positionCount
        {
            get => m_Positions.Length;
            set => Array.Resize(ref m_Positions, Math.Max(0, value));
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index >= 0 && index < m_Positions.Length) m_Positions[index] = position;
        }

        public Vector3 GetPosition(int index) => index >= 0 && index < m_Positions.Length ? m_Positions[index] : Vector3.zero;

        public void SetPositions(Vector3[] positions)
        {
            if (positions == null) return;
            for (int i = 0; i < positions.Length && i < m_Positions.Length; i++) m_Positions[i] = positions[i];
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }
}
