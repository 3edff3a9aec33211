/*
 * Keeps this transform on a circle around the target's x and y while leaving its own z unchanged.
 * Each Update2 tick advances the angle by elapsed time times _rotationSpeed.
 */
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using Assets.External_Assets.Utils;

namespace Assets.NordeDor.Unity.Framework.UI
{
    public class CirclingComponent : UpdateInEditor
    {
        public float _Radius;
        public Transform _TargetToCircleAround;
        public bool _ScaleRadius;
        public bool _Baskwards;
        [Range(0, 10)]
        public float _rotationSpeed;

        private float m_angle;

        public void SetAngleOffset(float angle)
        {
            m_angle = angle;
        }

        public void SetTargert(Transform target)
        {

            // The angle is in radians, with sin on x and cos on y, so angle 0 puts the object one
            // radius straight above the target.
            var offsetPosition = new Vector3(Mathf.Sin(m_angle), Mathf.Cos(m_angle)) * GetRadius();

            transform.position = new Vector3(target.position.x, target.position.y, transform.position.z) +
                                 offsetPosition;

            _TargetToCircleAround = target;
        }

        public void Move(Vector3 position)
        {
            transform.localPosition = position;
        }

        protected override void Update2()
        {

            if (_TargetToCircleAround != null)
            {
                m_angle += (_Baskwards ? 1 : -1) * (GetDeltaTime() * _rotationSpeed);
                // An overflowed angle is reset to zero so that Sin and Cos keep returning usable
                // numbers.
                if (float.IsPositiveInfinity(m_angle) || float.IsNegativeInfinity(m_angle))
                {
                    m_angle = 0;
                }
                var offsetPosition = new Vector3(Mathf.Sin(m_angle), Mathf.Cos(m_angle)) * GetRadius();

                transform.position = new Vector3(_TargetToCircleAround.position.x, _TargetToCircleAround.position.y, transform.position.z) +
                                     offsetPosition;

            }
        }

        float GetRadius()
        {
            // With _ScaleRadius set, a radius of 100 and a canvas y scale of 0.5 give 50.
            return _ScaleRadius ? _Radius * ScreenSizeHelper.GetCanvasScale().y : _Radius;
        }
    }
}
