/*
 * Drives one trail effect made of four particle systems set in the inspector: base trail, glow,
 * noise trail and shards. Play and Stop start or stop all four at once and also switch emission on
 * or off for the base and noise trails. The Enable methods start or stop one system and leave its
 * emission flag alone. Each setter returns the same instance, so calls can be chained. Module
 * structs such as main and emission are handles onto the live system, so writing to a local copy
 * changes the system itself.
 */
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.UI.ParticleEffects
{
    public class ParticlesTrailEffectScript : MonoBehaviour
    {
        public ParticleSystem _BaseTrailParticles;
        public ParticleSystem _GlowParticles;
        public ParticleSystem _NoiseTrailParticles;
        public ParticleSystem _ShardsParticles;

        public void Play()
        {
            _BaseTrailParticles.Play();
            _GlowParticles.Play();
            _NoiseTrailParticles.Play();
            _ShardsParticles.Play();

            // Stop turns emission off for these two systems, so it is turned back on here; Play
            // alone would run them without emitting new particles.
            var emission = _BaseTrailParticles.emission;
            emission.enabled = true;

            var emission2 = _NoiseTrailParticles.emission;
            emission2.enabled = true;
        }

        public void Stop()
        {
            _BaseTrailParticles.Stop();
            _GlowParticles.Stop();
            _NoiseTrailParticles.Stop();
            _ShardsParticles.Stop();

            var emission = _BaseTrailParticles.emission;
            emission.enabled = false;

            var emission2 = _NoiseTrailParticles.emission;
            emission2.enabled = false;
        }

        public ParticlesTrailEffectScript SetColor(Color color)
        {
            var main = _BaseTrailParticles.main;
            main.startColor = new ParticleSystem.MinMaxGradient(color);

            return this;
        }

        public ParticlesTrailEffectScript SetSprite(Sprite image)
        {
            var glowParticle = _GlowParticles.GetComponent<global::Nordedor.Framework.Utils.Helpers.ParticleSystemAdvanced>();
            glowParticle._Texture = image.texture;
            glowParticle.Refresh();

            return this;
        }

        public ParticlesTrailEffectScript SetLookingDirection(Vector3 direction)
        {
            float angle = Vector3.Angle(Vector3.down, direction.normalized);
            // The cross product, compared with transform.forward, tells which side the direction
            // turns to, and Mathf.Sign returns 1 for zero. Example: direction down gives angle 0
            // and ends at 180; direction right with forward (0,0,1) gives cross (0,0,1), sign 1,
            // angle 90, and ends at 270.
            float sign = Mathf.Sign(Vector3.Dot(transform.forward, Vector3.Cross(Vector3.down, direction.normalized)));
            float signed_angle = angle * sign;
            // The signed angle lies in [-180, 180], so adding 180 gives [0, 360], and % 360 turns
            // 360 into 0.
            float wrapped_angle = (signed_angle + 180f) % 360f;

            var main = _GlowParticles.main;
            Log.Debug(wrapped_angle);
            // startRotation takes radians and only affects particles emitted from now on.
            main.startRotation = new ParticleSystem.MinMaxCurve(wrapped_angle * Mathf.Deg2Rad);

            // Particles already alive keep their spawn rotation, so they are copied out, rewritten
            // in degrees, which Particle.rotation uses, and written back.
            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[_GlowParticles.particleCount];
            _GlowParticles.GetParticles(particles);

            for (int i = 0; i < _GlowParticles.particleCount; i++)
            {
                particles[i].rotation = wrapped_angle;                
            }

            _GlowParticles.SetParticles(particles, particles.Length);

            return this;
        }

        public ParticlesTrailEffectScript AdjustLenght(float lenght)
        {
            var main = _BaseTrailParticles.main;
            main.startLifetime = lenght;

            return this;
        }

        public ParticlesTrailEffectScript AdjustSize(float lenght)
        {
            var main = _BaseTrailParticles.main;
            main.startSize = lenght;

            return this;
        }

        /// <summary>
        /// rateOverDistance emits this many particles per unit of distance the noise trail moves;
        /// the int becomes a constant curve.
        /// </summary>
        public ParticlesTrailEffectScript NoiseTrailEmmision(int emmision)
        {
            var main = _NoiseTrailParticles.emission;
            main.rateOverDistance = emmision;

            return this;
        }

        public ParticlesTrailEffectScript EnableNoiseTrail(bool enabled)
        {
            // After Stop, Play here runs the noise trail with emission still off, because only
            // Play turns emission back on.
            if (enabled)
                _NoiseTrailParticles.Play();
            else
                _NoiseTrailParticles.Stop();

            return this;
        }

        public ParticlesTrailEffectScript EnableBaseTrail(bool enabled)
        {
            if (enabled)
                _BaseTrailParticles.Play();
            else
                _BaseTrailParticles.Stop();

            return this;
        }

        public ParticlesTrailEffectScript EnableShards(bool enabled)
        {
            if (enabled)
                _ShardsParticles.Play();
            else
                _ShardsParticles.Stop();

            return this;
        }

        public ParticlesTrailEffectScript SetRenderOrder(int order)
        {
            // All four renderers get the same sorting order, so the pieces stay layered together
            // against other sprites.
            _NoiseTrailParticles.GetComponent<Renderer>().sortingOrder = order;
            _BaseTrailParticles.GetComponent<Renderer>().sortingOrder = order;
            _GlowParticles.GetComponent<Renderer>().sortingOrder = order;
            _ShardsParticles.GetComponent<Renderer>().sortingOrder = order;

            return this;
        }
    }
}
