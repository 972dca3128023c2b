/*
 * Instantiates prefab effects from a serialized array indexed by EffectType, either attached to a
 * parent object or placed at a world position with an optional scale, returning the copy or null
 * when that slot is empty. Start scales the GUI particle system's start size by the horizontal
 * resolution scale once, and callEffect_GUI later sets its simulation speed and active state.
 */
using UnityEngine;

public class EffectManager : Singleton<EffectManager>
{
    /// <summary>
    /// Each member's int value indexes m_Effect, so the inspector array must follow this order and
    /// hold a slot for every member used.
    /// </summary>
    public enum EffectType
        : int
    {
        Appeal = 0,
        Splash00,
        Splash01,
        Ripple,
        Spray00,
        Spray01,
        Spray02,
        Spray03,
        Spray04,
        Spray05,
        Spray06,
        Flash,
        Bubble,
        Bubble_fish,
        Bubble_fish_00,
        Spray03_Large,
    };

    [SerializeField]
    private GameObject[] m_Effect;

    [SerializeField, Header("GUIのエフェクト")]
    private ParticleSystem m_GUIEffects;


    void Start()
    {
        ParticleSystem.MainModule main = m_GUIEffects.main;
        ParticleSystem.MinMaxCurve curve = main.startSize;
        // Only constantMax is scaled and then copied into constant; a max of 2 with scale 1.5
        // gives 3.
        curve.constantMax *= Utility.GetResolutionScale().x;
        curve.constant = curve.constantMax;
        main.startSize = curve;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary> 親指定 </summary>
    public GameObject callEffect(EffectType effectType, GameObject parent)
    {
        if (m_Effect[(int)effectType])
        {
            GameObject work = Instantiate(m_Effect[(int)effectType], this.transform.position, Quaternion.identity);
            // Assigning parent keeps the world position, so the copy is moved onto the parent's
            // position next.
            work.transform.parent = parent.transform;
            work.transform.position = parent.transform.position;
            return work;
        }
        return null;
    }

    /// <summary> 位置指定 </summary>
    public GameObject callEffect(EffectType effectType, Vector3 position)
    {
        if (m_Effect[(int)effectType])
        {
            GameObject work = Instantiate(m_Effect[(int)effectType], this.transform.position, Quaternion.identity);
            work.transform.position = position;
            return work;
        }
        return null;
    }

    /// <summary> 位置指定 </summary>
    public GameObject callEffect_Scale(EffectType effectType, Vector3 position, Vector3 Scale)
    {
        if (m_Effect[(int)effectType])
        {
            GameObject work = Instantiate(m_Effect[(int)effectType], this.transform.position, Quaternion.identity);
            work.transform.position = position;

            work.transform.localScale = Scale;
            return work;
        }
        return null;
    }

    /// <summary>
    /// GUIエフェクトのパラメータを操作する(速度変更とアクティブ)
    /// </summary>
    /// <param name="speed"></param>
    /// <param name="active"></param>
    public void callEffect_GUI(float speed, bool active)
    {
        ParticleSystem.MainModule main = m_GUIEffects.main;
        main.simulationSpeed = speed;

        m_GUIEffects.gameObject.SetActive(active);

    }
}
