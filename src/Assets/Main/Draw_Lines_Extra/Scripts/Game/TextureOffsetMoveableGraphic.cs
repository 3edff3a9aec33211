/*
 * Scrolls an Image by shifting the main texture offset of its rendering material; with no material
 * it throws.
 */
using UnityEngine;
using System;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{
	public class TextureOffsetMoveableGraphic: MoveableGraphic{

		public override void MoveGraphic(Vector2 moveInterval, float speed = 1, float shift = 0){
			if (_Graphic.materialForRendering == null) {
				throw new MissingMemberException ("Please asign Image texture material");
			}
			if (moveInterval != Vector2.zero) {

				Log.Debug (moveInterval);
				// Shift 0.1, speed 2 and interval (0, 0.25) give an offset of (0.2, 0.7).
				_Graphic.materialForRendering.SetTextureOffset ("_MainTex", (new Vector2 (shift * speed, shift * speed)) + moveInterval*speed);
			}
		}
	}
}
