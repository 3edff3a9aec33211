/*
 * Drives a four-part trail effect, made of base, glow, noise and shard particle systems, from one
 * component. Play and Stop switch all four systems together and also toggle emission on the base
 * and noise systems. The Enable methods start or stop a single system without touching emission.
 * Each setter changes one module and returns the same instance, so callers can chain calls such as
 * SetColor(c).AdjustSize(s).SetRenderOrder(o).
 */
using Assets.Main.src.app.components;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.ParticleEffects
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

            // EmissionModule is a struct view onto the system, so setting enabled on this local
            // copy still changes the particle system.
            ParticleSystem.EmissionModule eg = _BaseTrailParticles.emission;
            eg.enabled = true;

            ParticleSystem.EmissionModule n = _NoiseTrailParticles.emission;
            n.enabled = true;
        }
        public void Stop()
        {
            _BaseTrailParticles.Stop();
            _GlowParticles.Stop();
            _NoiseTrailParticles.Stop();
            _ShardsParticles.Stop();

            ParticleSystem.EmissionModule eg = _BaseTrailParticles.emission;
            eg.enabled = false;

            ParticleSystem.EmissionModule n = _NoiseTrailParticles.emission;
            n.enabled = false;
        }

        public ParticlesTrailEffectScript SetColor(Color color)
        {
            ParticleSystem.MainModule main = _BaseTrailParticles.main;
            // Only the base trail is tinted; the glow, noise and shard systems keep their own
            // colors.
            main.startColor = new ParticleSystem.MinMaxGradient(color);
            return this;
        }

        public ParticlesTrailEffectScript SetSprite(Sprite image)
        {
            // The glow system must carry a ParticleSystemAdvanced component; its texture is
            // replaced, and Refresh is called to apply it.
            var scr = _GlowParticles.GetComponent<ParticleSystemAdvanced>();
            scr._Texture = image.texture;
            scr.Refresh();
            return this;
        }
        public ParticlesTrailEffectScript SetLookingDirection(Vector3 direction)
        {
            // The angle from straight down is 0 to 180 degrees. The side given by the cross
            // product against transform.forward signs it, and adding 180 modulo 360 maps it into 0
            // to 360. With forward (0,0,1), direction (1,0,0) gives +90 and ends as 270, and
            // (-1,0,0) ends as 90. Straight down gives a zero cross product, Mathf.Sign(0) is 1,
            // and it ends as 180.
            float ang0 = Vector3.Angle(Vector3.down, direction.normalized);
            // The sign of the result depends on what side of the xz plane the direction is
            float ang0Sign = Mathf.Sign(Vector3.Dot(transform.forward, Vector3.Cross(Vector3.down, direction.normalized)));
            // We have to give a value between -180 and 180 for the angle calculation for each axis
            float ang0Normalized = ang0 * ang0Sign;
           

            float angle = (ang0Normalized + 180) % 360;
            ParticleSystem.MainModule main = _GlowParticles.main;
            Log.Debug(angle);
            // startRotation takes radians and affects only particles emitted from now on. Existing
            // particles are rewritten below through Particle.rotation, which is in degrees, so
            // both get the same angle.
            main.startRotation = new ParticleSystem.MinMaxCurve(angle * Mathf.Deg2Rad);
            // The buffer is sized to the live particle count, so GetParticles fills it exactly and
            // SetParticles writes all of them back.
            ParticleSystem.Particle[] particlesToUpsdate = new ParticleSystem.Particle[_GlowParticles.particleCount];
            _GlowParticles.GetParticles(particlesToUpsdate);
            for (int z = 0; z < _GlowParticles.particleCount; z++)
            {
                particlesToUpsdate[z].rotation = angle;
            }
            _GlowParticles.SetParticles(particlesToUpsdate, particlesToUpsdate.Length);
            return this;
        }
        public ParticlesTrailEffectScript AdjustLenght(float lenght)
        {
            ParticleSystem.MainModule main = _BaseTrailParticles.main;
            // A longer lifetime keeps each base particle alive longer, which stretches the visible
            // trail.
            main.startLifetime = lenght;
            return this;
        }
        public ParticlesTrailEffectScript AdjustSize(float lenght)
        {

            ParticleSystem.MainModule main = _BaseTrailParticles.main;
            main.startSize = lenght;
            return this;
        }
        public ParticlesTrailEffectScript NoiseTrailEmmision(int emmision)
        {
            ParticleSystem.EmissionModule emission = _NoiseTrailParticles.emission;
            // rateOverDistance emits particles per unit the system moves, so the noise trail's
            // density follows travel distance rather than time.
            emission.rateOverDistance = emmision;
            return this;
        }
        public ParticlesTrailEffectScript EnableNoiseTrail(bool enabled)
        {
            if (enabled)
            {
                // Unlike Play and Stop, these toggles leave the emission enabled flag as it is.
                _NoiseTrailParticles.Play();
            }
            else
            {
                _NoiseTrailParticles.Stop();
            }
            return this;
        }

        public ParticlesTrailEffectScript EnableBaseTrail(bool enabled)
        {
            if (enabled)
            {
                _BaseTrailParticles.Play();
            }
            else
            {
                _BaseTrailParticles.Stop();
            }
            return this;
        }

        public ParticlesTrailEffectScript EnableShards(bool enabled)
        {
            if (enabled)
            {
                _ShardsParticles.Play();
            }
            else
            {
                _ShardsParticles.Stop();
            }
            return this;
        }
        public ParticlesTrailEffectScript SetRenderOrder(int order)
        {
            // All four renderers share one sortingOrder, so the whole trail draws above or below
            // other renderers in the same sorting layer as one unit.
            _NoiseTrailParticles.GetComponent<Renderer>().sortingOrder = order;
            _BaseTrailParticles.GetComponent<Renderer>().sortingOrder = order;
            _GlowParticles.GetComponent<Renderer>().sortingOrder = order;
            _ShardsParticles.GetComponent<Renderer>().sortingOrder = order;
            return this;
        }
    }

}
