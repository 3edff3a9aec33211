/*
 * Picks a random slot when clicked, tweens the wheel round to it, and on completion dispatches the
 * id stored for that slot; SetIds supplies the ids, one slot per id.
 */
using System.Collections.Generic;
using DG.Tweening;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.kolesoStastia
{
    // The wheel of fortune: its Button spins it, it stops on one of its slots and dispatches that slot's id.
    [RequireComponent(typeof(Button))]
    public class WheelEngine : MonoBehaviour
    {
        public float _SpinTime = 3f;
        public int _Turns = 4;

        public Signal<int> _SIGNAL_COMPLETED = new Signal<int>();

        private List<int> m_ids = new List<int>();

        private void Start()
        {
            GetComponent<Button>().onClick.AddListener(Spin);
        }

        public void SetIds(List<int> ids)
        {
            m_ids = ids;
        }

        public void Spin()
        {
            // The int overload excludes its upper bound, so slot runs from 0 to Count - 1.
            int slot = Random.Range(0, m_ids.Count);
            float slotAngle = 360f / m_ids.Count;
            // A negative z turns the wheel clockwise, through the full turns plus the slot's
            // offset: with 4 ids and _Turns 4, slot 2 gives -(1440 + 180) = -1620 degrees.
            // FastBeyond360 makes the tween spin past 360 rather than take the shortest way.
            var angle = new Vector3(0, 0, -(360f * _Turns + slot * slotAngle));
            transform.DORotate(angle, _SpinTime, RotateMode.FastBeyond360).SetEase(Ease.OutCubic)
                .OnComplete(() => _SIGNAL_COMPLETED.Dispatch(m_ids[slot]));
        }
    }
}
