/*
 * A pooled UI point that sets sprite, color and size on an Image and hands movement to a
 * MoveFromCircle component. The setters return the instance for chaining, and callbacks are
 * attached to that component's signals.
 */
using Assets.Main.src.app.utils.graphics;
using Nordedor.Framework.Utils;
using Nordedor.Framework.Utils.CanvasScaler;
using Nordedor.Framework.Utils.ObjectPooling;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.Common.src.MonoBehaviours;

namespace Assets.NordeDor.Unity.Framework.UI
{
    public class PoolablePointGraphic :  PoolableGameObject
    {
        public Image _Graphic;
        public MoveFromCircle _MoveFromCircleScript;
        
        public PoolablePointGraphic SetSprite(Sprite sprite)
        {      
            _Graphic.sprite = sprite;            
            return this;
        }

        public PoolablePointGraphic SetColor(Color color)
        {
            _Graphic.color = color;
            return this;
        }

        public PoolablePointGraphic SetSize(Vector2 size)
        {
            // Size goes through RectTransform.sizeDelta, which equals the on-screen size only when
            // the anchors coincide.
            GetComponent<RectTransform>().sizeDelta = size;
            return this;
        }

        public Vector2 GetSize()
        {
            return GetComponent<RectTransform>().sizeDelta;
        }

        public void Move(Vector3 from, Vector3 to)
        {
           _MoveFromCircleScript.Init(from,to);
        }

        public void MoveLocal(Vector3 from, Vector3 to)
        {
            // When a CanvasScalerCustom instance exists, both world points are converted into its
            // local space for LocalMove. Otherwise they go unchanged to Init as world points.
            if (CanvasScalerCustom.Instance)
            {
                _MoveFromCircleScript.LocalMove(CanvasScalerCustom.Instance.transform.InverseTransformPoint(from),CanvasScalerCustom.Instance.transform.InverseTransformPoint(to));
            }
            else
                _MoveFromCircleScript.Init(from, to);
        }

        public PoolablePointGraphic AddMoveStartCallback(System.Action callback)
        {
            // Subscribes to SIGNAL_BEFORE_FINISH; each call adds one more listener.
            _MoveFromCircleScript.SIGNAL_BEFORE_FINISH.AddListener(callback);
            return this;
        }

        public PoolablePointGraphic AddMoveFinishedCallback(System.Action callback)
        {
            _MoveFromCircleScript.SIGNAL_COMPLETED.AddListener(callback);
            return this;
        }
    }

   
    
}
