using UnityEngine;

/// <summary>
/// Removes its own object once the particle system, children included, has finished emitting and
/// has no live particles.
/// </summary>
public class DestroyAliveCheckEffect : MonoBehaviour
{
    private ParticleSystem m_particle;

    // Use this for initialization
    void Awake()
    {
        m_particle = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // If there is no ParticleSystem, the object is never removed by this component.
        if (m_particle)
        {
            if (!m_particle.IsAlive())
                Destroy(gameObject);
        }
    }
}
