/*
 * Makes a particle system drift along one axis at a time. About every _AnimationTime seconds it
 * switches the velocity-over-lifetime module between a random horizontal speed and a random
 * vertical one, zeroing the other axis.
 */
using Assets.Main.Common.src;
using UnityEngine;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.Extensions;

public class ParticleMovementScript : UpdateInEditor
    
{
    public float _AnimationTime;
    public Vector2 _Range;
    private float m_time;
    public ParticleSystem _Particles;
    private ParticleSystem.VelocityOverLifetimeModule m_velocityModule;
#pragma warning disable 414
    private bool _move;
#pragma warning restore 414
    void Awake()
    {
        _Particles = GetComponent<ParticleSystem>();
        // The module is a handle into the particle system, so setting its x and y in Update2
        // changes the live system.
        m_velocityModule = _Particles.velocityOverLifetime;
    }
    void OnValidate()
    {
        _Particles = GetComponent<ParticleSystem>();
        m_velocityModule = _Particles.velocityOverLifetime;
    }

    // Update is called once per frame
    protected override void Update2()
    {
        if (_Particles == null)
        { OnValidate();
        }

        if (m_time < _AnimationTime)
        {
            m_time += Time.deltaTime;
        }
        else
        {
            m_time = 0;
            // _move starts false, so the first switch sets x and clears y; after that the axes
            // alternate each period.
            if (_move)
            {
                m_velocityModule.x = new ParticleSystem.MinMaxCurve(0);
                m_velocityModule.y = new ParticleSystem.MinMaxCurve(GetVelocity());
               
            }
            else
            {
                m_velocityModule.x = new ParticleSystem.MinMaxCurve(GetVelocity());
                m_velocityModule.y = new ParticleSystem.MinMaxCurve(0);
              
            }
            _move = ! _move;
        }
        
    }

    private int GetVelocity()
    {
       // The sign is -1 or 1 with even odds; the magnitude comes from the integer Random.Range
       // overload, whose upper bound is exclusive.
       return (UnityEngine.Random.value > 0.5 ? -1 : 1) * UnityEngine.Random.Range(_Range.X(), _Range.Y());
    }

}
