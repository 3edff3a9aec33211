/*
 * Scrolls a layer by shifting its material's main texture offset; for example, shift 0.5, speed 2
 * and move (0,0.25) give offset (1,1.5).
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours.Scrolling
{
    public class TextureOffsetMoveableGraphic : MoveableGraphic
    {

        public override void MoveGraphic(Vector2 moveInterval, float speed = 1, float shift = 0)
        {
            if (_Graphic.materialForRendering == null) {
                throw new System.MissingMemberException("Please asign Image texture material");
            }
            // A zero interval leaves the offset as it was.
            if (moveInterval != Vector2.zero) {
            _Graphic.materialForRendering.SetTextureOffset("_MainTex",new Vector2(shift*speed,shift*speed)+ moveInterval*speed);
            }
        }
    }
}
