/*
 * Scrolls a layer by moving its RectTransform across the span by which the layer overhangs the
 * reference canvas on the chosen axis.
 */
using UnityEngine;
using Nordedor.Framework.Utils.CanvasScaler;
namespace Assets.NordeDor.Unity.Framework.MonoBehaviours.Scrolling
{
    public partial class RectTransformMoveableGraphic : MoveableGraphic
    {
        private Vector2 m_dimensions;
        private Vector2 m_canvasSize;
        private RectTransform m_transform;
        public new void Start()
        {
            base.Start();
            m_transform = _Graphic.GetComponent<RectTransform>();
            if (m_transform)
            {
                m_dimensions = m_transform.sizeDelta;
            }
            if (CanvasScalerCustom.Instance)
            {
                m_canvasSize = new Vector2(CanvasScalerCustom.Instance._RefrenceWidth, CanvasScalerCustom.Instance._RefrenceHeight);
            }
        }
        public override void MoveGraphic(Vector2 moveInterval, float speed = 1, float shift = 0)
        {
            // Example: height 2000, shift 0.2, reference height 1280 and move (0,0.5) give a =
            // 1600 - 1280 = 320, so the layer sits at (0,-160).
            float a = GetDimension(moveInterval, shift) - GetCanvasDimension(moveInterval);
            m_transform.anchoredPosition = -moveInterval * a;
        }
        private float GetDimension(Vector2 move, float shift)
        {
            // Uses the y axis only when move.y is positive, otherwise x; shift trims that fraction
            // off the size.
            return move.y > 0 ? m_dimensions.y - m_dimensions.y * shift : m_dimensions.x - m_dimensions.x * shift;
        }
        private float GetCanvasDimension(Vector2 move)
        {
            return move.y > 0 ? m_canvasSize.y : m_canvasSize.x;
        }
    }
}
