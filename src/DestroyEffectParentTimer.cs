/*
 * Destroys the parent object when the serialized countdown, reduced by frame time each LateUpdate,
 * reaches zero, or at once on disable; without a particle system the timer runs but never
 * triggers.
 */
using UnityEngine;

public class DestroyEffectParentTimer : MonoBehaviour
{
    private ParticleSystem m_particle;

    [SerializeField]
    private float mTimer = 0.5f;

    // Use this for initialization
    void Awake()
    {
        m_particle = GetComponent<ParticleSystem>();
    }

    //チェックが遅いので無効チェックよりも先に親を削除
    void OnDisable()
    {
        Destroy(transform.parent.gameObject);
    }

    void LateUpdate()
    {
        //タイマーチェック
        if (m_particle)
        {
            if (mTimer <= 0)
                Destroy(transform.parent.gameObject);
        }

        mTimer -= Time.deltaTime;
    }
}
