/*
 * Scrolls a background by moving its RectTransform across the slack between the image size, cached
 * in Start, and the canvas reference size.
 */
using UnityEngine;


namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{
	public class RectTransformMoveableGraphic: MoveableGraphic{

		Vector2 m_dimensions;
		Vector2 m_canvasSize;
		RectTransform m_transform;

		public void Start()
		{
			base.Start ();

			m_transform = _Graphic.GetComponent<RectTransform>();

			if (m_transform) {
				m_dimensions = m_transform.sizeDelta;
			}

			if (CanvasScalerCustom.Instance) {
				m_canvasSize = new Vector2(CanvasScalerCustom.Instance._RefrenceWidth, CanvasScalerCustom.Instance._RefrenceHeight);
			}
		}

		public override void MoveGraphic(Vector2 moveInterval, float speed = 1, float shift = 0){

			// The axis is vertical when move.y > 0, else horizontal. Example: height 3000, shift
			// 0, canvas 1920 and interval (0, 0.5) give a slack of 1080 and a position of (0,
			// -540).
			float dimension = GetDimension (moveInterval, shift) - GetCanvasDimension(moveInterval);
			m_transform.anchoredPosition = - (moveInterval * dimension);
		}

		private float GetDimension(Vector2 move, float shift){
			return (move.y > 0) ? m_dimensions.y - m_dimensions.y * shift : m_dimensions.x - m_dimensions.x * shift;
		}

		private float GetCanvasDimension(Vector2 move){
			return (move.y > 0) ? m_canvasSize.y : m_canvasSize.x;
		}

	}
}
