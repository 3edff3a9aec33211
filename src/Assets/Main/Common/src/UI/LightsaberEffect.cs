/*
 * Scrolls the main texture of the LineRenderer's second shared material to the left at two units
 * per second. It wraps at -10 to keep the offset bounded.
 */
using UnityEngine;

namespace Assets.Main.Common.src.UI
{
    public class LightsaberEffect : MonoBehaviour
    {
        private LineRenderer m_LineRenderer;
        private float m_textureoffset;
        // Use this for initialization
        void Start()
        {

            m_LineRenderer = GetComponent<LineRenderer>();  
        }

        // Update is called once per frame
        void Update()
        {
            m_textureoffset -= Time.deltaTime * 2;
            if (m_textureoffset < -10)
                m_textureoffset += 10;
            // Because this is a shared material, every renderer that uses it scrolls too.
            m_LineRenderer.sharedMaterials[1].SetTextureOffset("_MainTex", new Vector2(m_textureoffset, 0));
        }
    }
}
