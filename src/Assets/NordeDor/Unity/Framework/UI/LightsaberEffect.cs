/*
 * Scrolls the main texture of the line's second shared material leftward at 2 units per second, so
 * the line appears to glow and move.
 */
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.UI
{
	public class LightsaberEffect: MonoBehaviour 
	{
		LineRenderer m_LineRenderer;
		float m_textureoffset = 0.0f;
		// Use this for initialization
		void Start () 
		{
			m_LineRenderer = GetComponent<LineRenderer>();
		}
		// Update is called once per frame
		void Update ()
		{
			//scroll main texture based on time
			m_textureoffset -= Time.deltaTime * 2;
			// Adding 10 whenever the offset drops below -10 keeps it between -10 and 0, so it
			// never grows without bound.
			if (m_textureoffset < -10)
				m_textureoffset += 10;
			m_LineRenderer.sharedMaterials[1].SetTextureOffset ("_MainTex", new Vector2(m_textureoffset,0));
		}
	}
}
