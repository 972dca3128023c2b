/*
 * Spawns splash, spray, flash and bubble effects through EffectManager on the fish root, the lure
 * root or one of two bone objects, and plays matching sounds and vibration. It also passes lure
 * appeal to FishManager. Each effect method first checks that its serialized target is assigned
 * and otherwise does nothing. Awake caches the parent's Fish component only when a fish root is
 * set, and both splash methods read it during a fight.
 */
using UnityEngine;

public class AnimationKeyFrameEffect : MonoBehaviour
{
    [SerializeField]
    private GameObject m_FishRoot;
    [SerializeField]
    private GameObject m_LureRoot;
    [SerializeField]
    private GameObject m_Bone00;
    [SerializeField]
    private GameObject m_Bone01;

    /// <summary>
    /// Stays null when m_FishRoot is unassigned; the splash methods read it only behind that same
    /// check.
    /// </summary>
    private Fish mFish;

	// Use this for initialization
    void Awake()
    {
        if (m_FishRoot)
            mFish = transform.parent.GetComponent<Fish>();
    }

    /// <summary> スプラッシュを呼ぶ（目視用） </summary>
    void callEffectSplash00()
    {
        // Vibration needs both an active fight and a fish status that comes before Chase in the
        // enum order; otherwise only the effect and sound play.
        if (m_FishRoot)
        {
            Vector3 pos = m_FishRoot.transform.position;
            // Dropping y to 0 puts the splash at height zero directly under the fish, whatever its
            // current height; callEffectSplash01 does the same.
            pos.y = 0;

            //Effectを呼ぶ
            Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Splash00, pos);

            //魚が戦闘中であれば
            if (Singleton<FishManager>.Instance.IsFighting && mFish.NowFightStatus() < GameData.FightStatusType.Chase)
            {
                //振動
                Singleton<GameManager>.Instance.VibrationActive(DefineTable.Instance.GameParame.Vibration_JumpFirst);
            }

            //SE
            Singleton<SoundManager>.Instance.PlaySE("seFishsplash");
        }
    }

    /// <summary> スプラッシュを呼ぶ終了時（演出が終了） </summary>
    void callEffectSplash01()
    {
        // The fight test matches callEffectSplash00, but here the vibration waits
        // Vibration_JumpEndWaitTime seconds via Invoke, which finds WaitSplashDown by its name
        // string, so renaming that method stops the delayed vibration.
        if (m_FishRoot)
        {
            Vector3 pos = m_FishRoot.transform.position;
            pos.y = 0;

            //エフェクトのスケーリング
            Vector3 EffectScaling = Singleton<FishManager>.Instance.IsFighting ? Vector3.one : DefineTable.Instance.FishParame.BossEffectsScale;

            // Outside a fight the splash is scaled by BossEffectsScale, during a fight it keeps
            // unit scale; callEffect_Scale writes this vector straight into localScale.
            Singleton<EffectManager>.Instance.callEffect_Scale(EffectManager.EffectType.Splash00, pos, EffectScaling);

            //魚が戦闘中であれば
            if (Singleton<FishManager>.Instance.IsFighting && mFish.NowFightStatus() < GameData.FightStatusType.Chase)
            {
                //遅延振動
                Invoke("WaitSplashDown", DefineTable.Instance.GameParame.Vibration_JumpEndWaitTime);
            }

            //SE
            Singleton<SoundManager>.Instance.PlaySE("seFishsplash");
        }
    }

    /// <summary> スプラッシュを呼ぶ遅延時（演出が終了） </summary>
    void WaitSplashDown()
    {
        Singleton<GameManager>.Instance.VibrationActive(DefineTable.Instance.GameParame.Vibration_JumpEnd);
    }


    /// <summary> mizunoe02エフェクトを呼ぶ </summary>
    void callEffectSpray02()
    {
        if (m_LureRoot)
        {
            GameObject effect = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray02, m_LureRoot);
            // callEffect parents the spray to the lure root and moves it onto it; only world y is
            // then set to 0.001, keeping x and z from the lure and the height just above zero.
            effect.transform.position = new Vector3(effect.transform.position.x, 0.001f, effect.transform.position.z);
        }
    }

    /// <summary> mizunoe03エフェクトを呼ぶ </summary>
    void callEffectSpray03()
    {
        if (m_LureRoot)
        {
            GameObject effect = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray03, m_LureRoot);
            effect.transform.position = new Vector3(effect.transform.position.x, 0.001f, effect.transform.position.z);

            // The sound depends on the lure's current motion: dogwalk gets its own clip, any other
            // motion the hopping clip.
            if (GetComponent<LureAnimController>().CurrnetMotionIndex == LureAction.MotionFlag.dogwalk)
                Singleton<SoundManager>.Instance.PlaySE("seDogwalk");
            else
                Singleton<SoundManager>.Instance.PlaySE("seHopping");
        }
    }

    /// <summary> mizunoe03エフェクトを呼ぶ </summary>
    void callEffectSpray03_Large()
    {
        if (m_LureRoot)
        {
            // Same steps as callEffectSpray03 with the Spray03_Large prefab.
            GameObject effect = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray03_Large, m_LureRoot);
            effect.transform.position = new Vector3(effect.transform.position.x, 0.001f, effect.transform.position.z);

            if (GetComponent<LureAnimController>().CurrnetMotionIndex == LureAction.MotionFlag.dogwalk)
                Singleton<SoundManager>.Instance.PlaySE("seDogwalk");
            else
                Singleton<SoundManager>.Instance.PlaySE("seHopping");
        }
    }


    /// <summary> 手動でポイント加算 </summary>
    void addAppealPoint()
    {
        if (GetComponent<LureAnimController>())
        {
            LureAction.MotionFlag flag = GetComponent<LureAnimController>().CurrnetMotionIndex;
            // The appeal power comes from the appeal table entry indexed by the equipped lure,
            // then from that entry's status for the lure action in progress, and is passed on to
            // FishManager.
            float point = Singleton<PlayerManager>.Instance.LureInfoData.pLureAppealPoint[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure].GetAppealStatusByAction(Singleton<PlayerManager>.Instance.getLureAction.getCurrentLureAction()).AppealPower;

            Singleton<FishManager>.Instance.addAppealPoint(point);
        }
    }

    /// <summary> 魚回転終了アニメを起こす </summary>
    void fishTurnEnd()
    {
        if (GetComponent<FishAnimController>())
        {
            GetComponent<FishAnimController>().changeMotion(0);
        }
    }

    /// <summary> DoubleSwisher01 に使用 </summary>
    void DoubleSwisherBone00Spray04()
    {
        // The bone variants parent the spray to their own bone, so the effect follows that bone
        // instead of the lure root; the returned object is not used.
        if (m_Bone00)
        {
            GameObject effect = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray04, m_Bone00);
        }
    }

    /// <summary> DoubleSwisher01 に使用 </summary>
    void DoubleSwisherBone01Spray04()
    {
        if (m_Bone01)
        {
            GameObject effect = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray04, m_Bone01);
        }
    }

    /// <summary> DoubleSwisher01 に使用 </summary>
    void DoubleSwisherBone00Spray05()
    {
        if (m_Bone00)
        {
            GameObject effect = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray05, m_Bone00);
        }
    }

    /// <summary> DoubleSwisher01 に使用 </summary>
    void DoubleSwisherBone01Spray05()
    {
        if (m_Bone01)
        {
            GameObject effect = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray05, m_Bone01);
        }
    }
    /// <summary> DoubleSwisher02 に使用 </summary>
    void DoubleSwisherRootSpray06()
    {
        if (m_LureRoot)
        {
            GameObject effect = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Spray06, m_LureRoot);
        }
    }

    /// <summary> Spoonで使用 </summary>
    void SpoonFlashEffect()
    {
        if (m_LureRoot)
        {
            GameObject effect = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Flash, m_LureRoot);
        }
    }
    /// <summary> Spoonで使用 </summary>
    void SpoonBubbleEffect()
    {
        if (m_LureRoot)
        {
            GameObject effect = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Bubble, m_LureRoot);
        }
    }

    /// <summary> Spoonで使用 </summary>
    void SpoonBubbleEffect_Parent()
    {
        if (m_LureRoot)
        {
            // Unlike SpoonBubbleEffect, the bubble is attached to the lure root's parent, so it
            // follows that object rather than the lure root.
            GameObject effect = Singleton<EffectManager>.Instance.callEffect(EffectManager.EffectType.Bubble, m_LureRoot.transform.parent.gameObject);
        }
    }
}
