using UnityEngine;
using System.Linq;
using Assets.Main.Common.src.MonoBehaviours;

public class ParticleEventTrigger : MonoBehaviour
{
    [Header("Use only objects with ICallbackReciever component")]
    public GameObject[] _OnBirthCallbacks;
    [Header("Use only objects with ICallbackReciever component")]
    public GameObject[] _OnDeathCallbacks;

    private int m_numberOfParticles;
    private ParticleSystem m_particleSystem;

    void Start()
    {
        m_particleSystem = this.transform.GetComponent<ParticleSystem>();
    }

    void Update()
    {
        var count = m_particleSystem.particleCount;
        if (count < m_numberOfParticles && _OnDeathCallbacks.Length > 0)
        {
            _OnDeathCallbacks.ToList().ForEach(x => x.GetComponent<ICallbackReciever>().Callback());
        }

        if (count > m_numberOfParticles && _OnBirthCallbacks.Length > 0)
        {
            _OnBirthCallbacks.ToList().ForEach(x => x.GetComponent<ICallbackReciever>().Callback());
        }

        m_numberOfParticles = count;
    }
}
