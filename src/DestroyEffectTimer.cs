using UnityEngine;

/// <summary>
/// めんどくさいので動画用のタイマー追加
/// </summary>
public class DestroyEffectTimer : MonoBehaviour
{
    private ParticleSystem m_particle;

    [SerializeField]
    private float mTimer = 0.5f;

    // Use this for initialization
    void Awake()
    {
        m_particle = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        //タイマーチェック
        if (m_particle)
        {
            // When the timer runs out this object is destroyed; with no ParticleSystem it stays
            // alive.
            if (mTimer <= 0)
                Destroy(gameObject);
        }

        mTimer -= Time.deltaTime;
    }

    /// <summary>
    /// 即座に削除
    /// </summary>
    public void NowDestroy()
    {
        // DestroyImmediate removes the object at once, not at the end of the frame, so later
        // references in the same frame become invalid.
        DestroyImmediate(gameObject);
    }
}
