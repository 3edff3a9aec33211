/*
 * Pooled UI point that flies between two positions. The setters return this, so look and size can
 * be chained before a move. Each move starts the MoveFromCircle animation over 1f, plays the start
 * sound at once, and plays the end sound when the animation signals it is about to finish.
 */
using Assets.Main.Common.src.MonoBehaviours;
using Assets.Main.src.app.utils.graphics;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Common.src.Prefabs
{
    public class PoolablePointGraphic : PoolableGameObject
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
            // Size is the RectTransform sizeDelta, which matches the rect's size only when its
            // anchors coincide.
            GetComponent<RectTransform>().sizeDelta = size;
            return this;
        }

        public Vector2 GetSize()
        {
            return GetComponent<RectTransform>().sizeDelta;
        }

        public void Move(Vector3 from, Vector3 to)
        {
            _MoveFromCircleScript.SIGNAL_BEFORE_FINISH.AddListener(() => PlaySound(true));
            _MoveFromCircleScript.Init(from, to, 1f);
            PlaySound(false);
        }

        public void MoveLocal(Vector3 from, Vector3 to)
        {
            _MoveFromCircleScript.SIGNAL_BEFORE_FINISH.AddListener(() => PlaySound(true));
            // With a CanvasScalerCustom present, both points are converted from world space into
            // its local space; without one, the world-space Init path is used.
            if (CanvasScalerCustom.Instance)
            {
                _MoveFromCircleScript.LocalMove(CanvasScalerCustom.Instance.transform.InverseTransformPoint(from),
                    CanvasScalerCustom.Instance.transform.InverseTransformPoint(to), 1f);
            }
            else
            {
                _MoveFromCircleScript.Init(from, to, 1f);
            }
            PlaySound(false);
        }

        public PoolablePointGraphic AddMoveFinishedCallback(System.Action callback)
        {
            _MoveFromCircleScript.SIGNAL_COMPLETED.AddListener(callback);
            return this;
        }

        /// <summary>
        /// destroy picks PlayOnDisable at the end of the flight over PlayOnEnable at its start; an
        /// object without a SoundEffect stays silent.
        /// </summary>
        private void PlaySound(bool destroy)
        {
            var soundEffect = GetComponent<SoundEffect>();
            if (soundEffect)
            {
                if (destroy)
                {
                    soundEffect.PlayOnDisable();
                }
                else
                {
                    soundEffect.PlayOnEnable();
                }
            }
        }
    }
}
