/*
 * Plays the assigned win or lose particle system when PlayWin or PlayLose is called.
 */
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;

public class ResultParticles : MonoBehaviour
{

    public ParticleSystem _WinParticles;
    public ParticleSystem _LoseParticles;

    public void PlayWin()
    {
        _WinParticles.Play();
    }
    public void PlayLose()
    {
        _LoseParticles.Play();
    }
    
}
