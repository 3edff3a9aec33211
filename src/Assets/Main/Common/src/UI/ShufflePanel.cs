using System.Collections;
using System;
using Assets.Main.EditorAtributes;
using DG.Tweening;
using UnityEngine;

namespace Assets.Main.Common.src.UI
{
    public class ShufflePanel : MonoBehaviour, IInspectable
    {

        public Transform[] _ShuffleObjects;
        public float _AnimationTime = 0.4f;
        public float _BounceScale = 10;
        public int _Shuffles = 5;

        [ShowAsButton("","Shuffle")]
        public void Shuffle()
        {
            StartCoroutine(ShuffleCourutine());
        }

        public void Shuffle(Action finishedCallback)
        {
            StartCoroutine(ShuffleCourutine(finishedCallback));
        }

        IEnumerator ShuffleCourutine(Action finishedCallback = null)
        {
            for (int i = 0; i < _Shuffles; i++)
            {
                var from = UnityEngine.Random.Range(0, _ShuffleObjects.Length);
                var to = UnityEngine.Random.Range(0, _ShuffleObjects.Length);
                while(from == to)
                {
                    to = UnityEngine.Random.Range(0, _ShuffleObjects.Length);
                }
                Switch(_ShuffleObjects[from], _ShuffleObjects[to]);

                yield return new WaitForSeconds(_AnimationTime);
            }

            if (finishedCallback != null)
            {
                finishedCallback();
            }
        }

        private void Switch(Transform from, Transform to)
        {
            var sourcePosition = from.localPosition;
            var destinationPosition = to.localPosition;

            Sequence mySequence = DOTween.Sequence();

            mySequence.Append(
                from.DOLocalPath(MathHelper.CurvePointsBetween(from.localPosition, destinationPosition, -(10f * _BounceScale)), _AnimationTime, PathType.CatmullRom))
                      .Join(to.DOLocalPath(MathHelper.CurvePointsBetween(to.localPosition, sourcePosition, -(10 * _BounceScale)), _AnimationTime, PathType.CatmullRom))
                      .Play();
        }
    }

 
}
