/*
 * Destroys the parent object once this object's particle system is no longer alive, checked each
 * frame in LateUpdate; objects without a particle system are left alone.
 */
using UnityEngine;

public class DestroyAliveCheckEffectParent : MonoBehaviour
{
    private ParticleSystem m_particle;

    // Use this for initialization
    void Awake()
    {
        m_particle = GetComponent<ParticleSystem>();
    }

    void LateUpdate()
    {
        if (m_particle)
        {
            if (!m_particle.IsAlive())
                Destroy(transform.parent.gameObject);
        }
    }
}
