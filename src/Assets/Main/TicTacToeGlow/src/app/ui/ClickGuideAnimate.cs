/*
 * Shows a guide pointer that slides to a target and then pulses. StartAnimation activates it and
 * tweens its local position to the target's local x and y, then enables the scale component when
 * the tween completes. Deactivate puts it back at its start position, hides it and stops the
 * scaling.
 */
using DG.Tweening;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.ui
{
    public partial class ClickGuideAnimate : MonoBehaviour
    {
        public Transform _Target;
        public float _AnimationTime;
        public Vector3 _StartingPosition;

        public ScaleComponent _ScaleComponent;

        public void StartAnimation()
        {
            if (!gameObject.activeSelf)
            {
                gameObject.Activate();
            }



            // Takes the first canvas found and only logs half its size.
            var canvasInUnitsSize = FindObjectOfType<Canvas>().GetComponent<RectTransform>().rect;
            Log.Debug(canvasInUnitsSize.width / 2 + "x" + canvasInUnitsSize.height / 2);


            // The two-argument Vector3 sets z to 0.
            transform.DOLocalMove(new Vector3(_Target.transform.localPosition.x, _Target.transform.localPosition.y), _AnimationTime).OnComplete(()=>{

                _ScaleComponent.enabled = true;

            });
        }

        public void Deactivate()
        {
            if (gameObject.activeSelf)
            {
                // _StartingPosition is applied as a world position, while the tween works in local
                // space.
                transform.position = _StartingPosition;
                gameObject.Deactivate();
                _ScaleComponent.enabled = false;
            }
        }

        void Update()
        {

        }

        void dmf()
        {
            _ScaleComponent.enabled = true;

        }
    }
}
