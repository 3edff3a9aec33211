/*
 * Pulses the width multiplier of a Line2DRenderer between the two values in _Width while
 * _AnimationWidtth is set. The renderer is fetched the first time it is needed.
 */
using UnityEngine;
using Line2D;
using Nordedor.Framework.Utils.Helpers;

namespace Assets.Line2D.Core
{
  [RequireComponent(typeof(Line2DRenderer))]
  public partial class Line2DRendererAnimator : UpdateInEditor
  {
      public bool _AnimationWidtth;
      public float _Time;
      private float m_CurrentT;
    private Line2DRenderer m_Line2DRenderer;

	  public Line2DRendererAnimator()
    {
      _Width = new Vector2(1, 0.5f);
      _Time = 1;
    }
     
    protected override void Update2()
    {
	    if (_AnimationWidtth) {
	      if (m_Line2DRenderer == null) {
	        m_Line2DRenderer = GetComponent<Line2DRenderer>();
	      }
	      if (m_Line2DRenderer != null) {
	        m_CurrentT += GetDeltaTime() / _Time;
          m_CurrentT %= 1;
	        // The sine of m_CurrentT·π goes 0 → 1 → 0 over each cycle. With the default _Width,
	        // the width is 1 at t = 0, 0.5 at t = 0.5, and close to 1 again just before the wrap.
	        float value = Mathf.Lerp(_Width.x, _Width.y, Mathf.Sin(m_CurrentT * 3.1415f));
	        m_Line2DRenderer.widthMultiplier = value;
	      }
	    }
    }
  }
}
