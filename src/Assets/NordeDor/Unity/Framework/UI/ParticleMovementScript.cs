/*
 * Switches a particle system's velocity-over-lifetime between the x and y axes on a timer and
 * picks a new random speed and sign at each switch. Update2, an override from the UpdateInEditor
 * base, does the timing. It calls OnValidate to set things up when the particle reference is
 * missing.
 */
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.UI
{
    public partial class ParticleMovementScript : UpdateInEditor
    {
        public float _AnimationTime;
        private float m_time;
        public ParticleSystem _Particles;

        private ParticleSystem.VelocityOverLifetimeModule m_velocityModule;
        private bool _move;

        private void Awake()
        {
            _Particles = GetComponent<ParticleSystem>();
            m_velocityModule = _Particles.velocityOverLifetime;
        }

        private void OnValidate()
        {
            _Particles = GetComponent<ParticleSystem>();
            m_velocityModule = _Particles.velocityOverLifetime;
        }

        protected override void                                         Update2()
        {
            if (_Particles == null)
                OnValidate();

            if (m_time < _AnimationTime)
            {
                m_time += Time.deltaTime;
            }
            else
            {
                m_time = 0;
                // _move starts false, so the first switch drives x, and the other axis is set to
                // zero each time. m_time restarts at 0 and drops any leftover time, so an
                // _AnimationTime of 0 switches on every frame.
                if (_move)
                {
                    m_velocityModule.x = new ParticleSystem.MinMaxCurve(0f);
                    m_velocityModule.y = new ParticleSystem.MinMaxCurve(GetVelocity());
                }
                else
                {
                    m_velocityModule.x = new ParticleSystem.MinMaxCurve(GetVelocity());
                    m_velocityModule.y = new ParticleSystem.MinMaxCurve(0f);
                }

                _move = !_move;
            }
        }

        int GetVelocity()
        {
            // The int overload of Random.Range never returns the upper bound; the sign comes from
            // a separate coin flip.
            return (Random.value > 0.5 ? -1 : 1) * Random.Range(_Range.X(), _Range.Y());
        }



    }




}
