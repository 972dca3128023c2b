/*
 * Holds fish tuning values as a Unity ScriptableObject asset, grouped into private serializable
 * nested classes that the inspector edits and that gameplay code reads only through the public
 * properties and methods below. Most members return one stored field as it is. A few compute their
 * result: per-mission generation rates are looked up through a two-level index and clamped, and
 * tension speed multipliers are chosen by thresholds. Escape distance and wait time are drawn
 * after reseeding Unity's global random generator, and assist sizes and move speeds are picked by
 * mission condition or by an enum bit mask. No state is kept beyond the serialized fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class FishSettingParameter : ScriptableObject
    {
    /// <summary>
    /// The size properties below return these arrays themselves, not copies, so writing into a
    /// returned array changes the data every other reader of this asset sees.
    /// </summary>
    [Serializable]
    private class FishSizeParameter
        {
        [HeaderAttribute("サイズ別出現率レベル判定用", order = 1)]
        [SerializeField]
        public int m_SizeAppearanceRateMinimumLeve;

        [HeaderAttribute("レベル↑以下でのサイズ別出現率(0:Monster 1:Big 2:Middle 3:Small)", order = 1)]
        [SerializeField]
        public float[] m_MinimumLevelSizeAppearanceRate;

        [HeaderAttribute("サイズ別毎の補正値(0:Monster 1:Big 2:Middle 3:Small)", order = 1)]
        [SerializeField]
        public float[] m_SizeCorrectionRate;
        }
    [SerializeField]
    [Header("魚のサイズのパラメーター", order = 1)]
    FishSizeParameter m_FishSizeParameter;

    /// <summary>
    /// One mission's generation settings. The Range attributes only bound the inspector sliders, so
    /// GetGeneratedNumberRate and GetForeignGeneratedRate clamp again on read and values set by
    /// other means still come back within the same bounds.
    /// </summary>
    [Serializable]
    private class FishMissionGeneratedSetting
        {
        [Header("生成倍率")]
        [Range(1.0f, 10.0f)]
        public float m_GeneratedNumberRate;

        [Header("魚が生成されるポイントでは必ず生成されるようになるフラグ")]
        public bool m_IsSurehitGenerated;

        [Header("外道の生成確率")]
        [Range(0.0f, 10.0f)]
        public float m_ForeignGeneratedRate;
        }

    /// <summary>
    /// Wraps an array so that m_FishMissionGeneratedSetting forms a jagged two-level table: the
    /// outer index picks this entry and the inner index picks one FishMissionGeneratedSetting
    /// inside it.
    /// </summary>
    [Serializable]
    private class FishMissionGeneratedSettingManager
        {
        [Header("ミッション別")]
        public FishMissionGeneratedSetting[] m_MissionSetting;
        }

    /// <summary>
    /// Assist settings shared by every stage and mission. m_AssistLevel is the highest level for
    /// which IsAssistActive returns true, and the two size tables are copied into four-slot results
    /// by GetAssistSize.
    /// </summary>
    [Serializable]
    private class FishMissionGeneratedSettingCommon
        {
        [Header("アシストを入れるLevel")]
        public int m_AssistLevel;

        [Header("レベル5以下の場合のサイズ別生成(0:モンスター 1:ビッグ 2:ミドル 3:スモール)")]
        public float[] m_AssistSizeCorrection;

        [Header("ボス:レベル5以下の場合のサイズ別生成(0:モンスター 1:ビッグ 2:ミドル 3:スモール)")]
        public float[] m_BossMission_AssistSizeCorrection;

        [Header("レベル5以下の場合の特定サイズのみ出て来る魚")]
        [EnumMask]
        public FishManager.FishType m_AssistSpecificMask;

        [Header("特定サイズの指定(0:モンスター 1:ビッグ 2:ミドル 3:スモール)")]
        public float[] m_AssistSpecificSizeCorrection;

        [Header("特定魚の生成確率")]
        public int m_AssistCreateProbability;

        [Header("特定魚の出現確率")]
        public int m_AssistAppearanceProbability;

        [Header("特定ミッションでの特定魚のサイズ割合(ビッグの場合)")]
        [Header("(0:モンスター 1:ビッグ 2:ミドル 3:スモール)")]
        public float[] m_AssistMissionSizeCorrection_Big;

        [Header("特定ミッションでの特定魚のサイズ割合(モンスターの場合)")]
        [Header("(0:モンスター 1:ビッグ 2:ミドル 3:スモール)")]
        public float[] m_AssistMissionSizeCorrection_Monster;

        [Header("サイズ指定の時の気づき値補正")]
        public float m_NoticeCorrection_Size;

        [Header("ボスの時の気づき値補正")]
        public float m_NoticeCorrection_Boss;
        }

    /// <summary>
    /// Read as [parentNum].m_MissionSetting[childrenNum] by the three per-mission getters; an index
    /// outside either array throws IndexOutOfRangeException, so callers must keep both indices
    /// within the configured lengths.
    /// </summary>
    [SerializeField]
    [Header("ミッションでの生産条件")]
    FishMissionGeneratedSettingManager[] m_FishMissionGeneratedSetting;

    [SerializeField]
    [Header("ミッションでの生産条件(ステージ、ミッション共通)")]
    FishMissionGeneratedSettingCommon m_FishMissionGeneratedCommon;

    [Serializable]
    private class FishEffects
        {
        [Header("釣り上げの直前で釣り上げ演出入れるかどうか")]
        public bool isPullInEffects;

        [Header("釣り上げ演出中の待ち時間")]
        public float m_PullInWaitTime;

        [Header("釣り上げ演出中のスローモーションまでのフレーム数")]
        public int m_PullInFrameNum;

        [Header("釣り上げ演出中のスームインのボリューム")]
        public float m_PullInZoomVolume;

        [Header("魚群の出現位置")]
        public float m_FishsDisplayDistance;
        }
    [SerializeField]
    [Header("魚の演出")]
    FishEffects m_FishEffects;


    /// <summary>
    /// Fight, tension, escape, boss and movement values shared by all fish; most are returned
    /// unchanged, while the tension, escape and shark fields feed the computing methods further
    /// down.
    /// </summary>
    [Serializable]
    private class FishCommonParameter
        {
        [Header("距離による気づきの確率")]
        public float[] m_NoticeProbability;

        [Header("気づかなかった時の減少倍率")]
        public float m_NotNoticeRate;

        [Header("魚のアイコンの名前(ゲーム中)")]
        [SerializeField]
        public string m_FishIconName;


        [Header("魚の共通アイコンの名前(ゲーム中)")]
        [SerializeField]
        public string m_FishIconNonName;



        [Header("テンションゼロの時のフックオフまでの時間")]
        public float m_HookOffTime;

        [Header("ロッド操作によるテンションゲージの上がり値")]
        public float m_AddTension_Rod;

        [Header("リール操作によるテンションゲージの上がり値")]
        public float m_AddTension_Reel;

        [Header("魚が奥に逃げる時によるテンションゲージの上がり値")]
        public float m_AddTension_DepthsRun;

        [Header("テンションゲージが下がる時の基本数値")]
        public float m_SubTension;

        [Header("魚の基準体力")]
        public float m_DefaultLife;

        /// <summary>
        /// Compared in ChangeTensionSpeed against tension rescaled onto the same 0 to 100 scale.
        /// </summary>
        [Range(0.0f, 100.0f)]
        [Header("テンションゲージのスピード変化の区間(0～)")]
        public float m_MinChangeTensionSpeed;

        [Header("テンションゲージのスピード変化の区間(～100)")]
        [Range(0.0f, 100.0f)]
        public float m_MaxChangeTensionSpeed;

        [Header("テンションゲージのスピード変化の割合")]
        public float m_ChangeTensionSpeed;

        [Header("テンションゲージのスピード変化の割合(最初のみ)")]
        public float m_ChangeTensionFirstSpeed;

        [Header("テンションゲージのスピード変化の割合(最初のみ)の時間")]
        public float m_ChangeTensionFirstTime;

        [Header("逃げた時のテンションの上がり値の限界")]
        public float m_TensionDepthsRunMAX;

        [Header("奥に逃げた時の最小加算距離")]
        public float m_EscapeDeepRange_Min;

        [Header("奥に逃げた時の最大加算距離")]
        public float m_EscapeDeepRange_Max;

        [Header("奥に逃げて奥に到達した時の待ち時間")]
        public float m_EscapeDeepRange_WaitTime;

        [Header("奥に逃げて奥に到達した時の待ち時間の乱数")]
        public float m_EscapeDeepRange_RandomTime;

        [Header("奥に逃げた時のアニメーションスピード")]
        public float m_EscapeDeepRange_AnimeSpeed;


        [Header("ボスであった時のサイズ補正")]
        [SerializeField]
        public float m_BossSizeCorrection;

        [Header("ボスであった時のジャンプまでの待ち時間")]
        [SerializeField]
        public float m_BossJumpWaitTime;

        [Header("ボスであった時のエフェクトの大きさ")]
        [SerializeField]
        public Vector3 m_BossEffectsScale;

        [Header("魚がジャンプした時のテンションゲージの変化")]
        [SerializeField]
        [Range(0.0f, 100.0f)]
        public float[] m_FishJumpTension;

        [Header("ファイト中の高さ制限")]
        [SerializeField]
        public float m_FightHeightPos;

        [Header("アタック時の衝突距離")]
        [SerializeField]
        public float m_AttackClashPos;

        [Header("サメの時の移動パラメーター")]
        [SerializeField]
        public CommonClass.MaxMinParameter_Single m_SharkMoveSpeed;

        [Header("サメ以外の時の移動パラメーター")]
        [SerializeField]
        public CommonClass.MaxMinParameter_Single m_OtherMoveSpeed;

        /// <summary>
        /// A set bit (1 &lt;&lt; (int)type) makes that fish type read m_SharkMoveSpeed rather than
        /// m_OtherMoveSpeed in the two GetSharkMoveParameter methods.
        /// </summary>
        [Header("サメの時の移のマスク")]
        [SerializeField]
        [EnumMask]
        public FishManager.FishType m_SharkMoveMask;


        [Header("ジャンプ時の体力判定補正")]
        [SerializeField]
        public float m_JumpDecisionCorrection;
        }

    [SerializeField]
    [Header("魚の共通パラメーター")]
    FishCommonParameter m_FishCommons;

    [Serializable]
    private class FishTextureData
        {
        [Header("魚のIconデータ")]
        public Texture[] m_FishIconData;
        }
    [SerializeField]
    [Header("魚共通の画像データ")]
    FishTextureData m_FishTextureData;

    public int	SizeAppearanceRateMinimumLeve
        {
        get
            {
            return(m_FishSizeParameter.m_SizeAppearanceRateMinimumLeve); 
            }
        }

    public float[]	MinimumLevelSizeAppearanceRate
        {
        get
            {
            return(m_FishSizeParameter.m_MinimumLevelSizeAppearanceRate);
            }
        }

    public float[]	SizeCorrectionRate
        {
        get
            {
            return(m_FishSizeParameter.m_SizeCorrectionRate);
            }
        }

	/// <summary>
	/// Clamped to the same bounds as the inspector slider; for example, a stored 12 returns 10 and
	/// a stored 0.5 returns 1.
	/// </summary>
	public float GetGeneratedNumberRate(int parentNum,int childrenNum)
		{
		return(Mathf.Clamp(m_FishMissionGeneratedSetting[parentNum].m_MissionSetting[childrenNum].m_GeneratedNumberRate,1.0f,10.0f));
		}

	/// <summary>
	/// Clamped to 0 through 10, so a stored negative value returns 0.
	/// </summary>
	public float GetForeignGeneratedRate(int parentNum,int childrenNum)
		{
		return(Mathf.Clamp(m_FishMissionGeneratedSetting[parentNum].m_MissionSetting[childrenNum].m_ForeignGeneratedRate,0.0f,10.0f));
		}

	public bool IsSurehitGenerated(int parentNum,int childrenNum)
		{
		return(m_FishMissionGeneratedSetting[parentNum].m_MissionSetting[childrenNum].m_IsSurehitGenerated);
		}

    public int AssistCreateProbability
        {
        get
            {
            return(m_FishMissionGeneratedCommon.m_AssistCreateProbability);
            }
        }


    public bool IsPullInEffects
        {
        get
            {
            return(m_FishEffects.isPullInEffects);
            }
        }

    public int PullInFrameNum
        {
        get
            {
            return(m_FishEffects.m_PullInFrameNum);
            }
        }

    public float[]	AssistMissionSizeCorrection_Big
        {
        get
            {
            return(m_FishMissionGeneratedCommon.m_AssistMissionSizeCorrection_Big);
            }
        }

    public float[] AssistMissionSizeCorrection_Monster
        {
        get
            {
            return (m_FishMissionGeneratedCommon.m_AssistMissionSizeCorrection_Monster);
            }
        }

    public float 	MissionAssist_NoticeCorrection_Size
        {
        get
            {
            return(m_FishMissionGeneratedCommon.m_NoticeCorrection_Size);
            }
        }

    public float 	MissionAssist_NoticeCorrection_Boss
        {
        get
            {
            return(m_FishMissionGeneratedCommon.m_NoticeCorrection_Boss);
            }
        }

    public int MissionAssist_AssistAppearanceProbability
        {
        get
            { 
            return(m_FishMissionGeneratedCommon.m_AssistAppearanceProbability); 
            }
        }

    public float BossSizeCorrection
        {
        get
            {
            return(m_FishCommons.m_BossSizeCorrection);
            }
        }


    public float PullInZoomVolume
        {
        get
            {
            return(m_FishEffects.m_PullInZoomVolume);
            }
        }

	/// <summary>
	/// Returns the configured wait only while the pull-in effect is on; otherwise the caller's own
	/// default passes straight through, so callers need no separate flag check.
	/// </summary>
	public float GetPullInWaitTime(float defaultTime)
		{
		return(m_FishEffects.isPullInEffects?m_FishEffects.m_PullInWaitTime:defaultTime);
		}
		
    public float FishsDisplayDistance
        {
        get
            {
            return(m_FishEffects.m_FishsDisplayDistance);
            }
        }

    /// <summary>
    /// Returns the stored array itself, so changes made through it reach every reader of the asset.
    /// </summary>
    public float[] NoticeProbability
        {
        get
            {
            return(m_FishCommons.m_NoticeProbability);
            }
        }

    public float NotNoticeRate
        {
        get
            {
            return(m_FishCommons.m_NotNoticeRate);
            }
        }

    public string FishIconName
        {
        get
            {
            return(m_FishCommons.m_FishIconName);
            }
        }

    public string FishIconNonName
        {
        get
            {
            return(m_FishCommons.m_FishIconNonName);
            }
        }


    public float HookOffTime
        {
        get
            {
            return(m_FishCommons.m_HookOffTime);
            }
        }

    public float AddTension_Rod
        {
        get
            {
            return(m_FishCommons.m_AddTension_Rod);
            }
        }

    public float AddTension_Reel
        {
        get
            {
            return(m_FishCommons.m_AddTension_Reel);
            }
        }

    public float AddTension_DepthsRun
        {
        get
            {
            return(m_FishCommons.m_AddTension_DepthsRun);
            }
        }

    public float SubTension
        {
        get
            {
            return(m_FishCommons.m_SubTension);
            }
        }

    public float DefaultLife
        {
        get
            {
            return(m_FishCommons.m_DefaultLife);
            }
        }
    /// <summary>
    /// Gives a tension gauge speed multiplier. Tension is divided by 1000 and multiplied by 100, a
    /// scale of one tenth, so an input of 1000 maps to 100. Below m_MinChangeTensionSpeed on that
    /// scale the configured speed is returned, otherwise 1. With a minimum of 30, tension 250
    /// becomes 25, which is under 30, so m_ChangeTensionSpeed comes back; tension 400 becomes 40
    /// and gives 1.
    /// </summary>
    public float ChangeTensionSpeed(float tension)
        {
        // Exactly zero short-circuits to 1, although 0 would otherwise fall below any positive
        // minimum and get the changed speed.
        if (tension == 0.0f) return 1.0f;
        float fTension = ((tension / 1000) * 100.0f);
        if (m_FishCommons.m_MinChangeTensionSpeed > fTension)
        {
            return(m_FishCommons.m_ChangeTensionSpeed);
        }
        return (1.0f);
        }

    public float ChangeTensionSpeedFirst(float Time)
        {
        // The first-time phase uses m_ChangeTensionFirstSpeed. The
        // multiplier switches back to 1 exactly when Time reaches m_ChangeTensionFirstTime.
        if(Time < m_FishCommons.m_ChangeTensionFirstTime)
            {
            return(m_FishCommons.m_ChangeTensionFirstSpeed);
            }
        return(1.0f);
        }

    public float TensionDepthsRunMAX
        {
        get
            {
            return(m_FishCommons.m_TensionDepthsRunMAX);
            }
        }

    public float GetDeepEscapeRange()
    {
        // The seed is the milliseconds elapsed in the current day plus the millisecond once more,
        // at most about 86.4 million, which fits an int. Reseeding replaces the state of
        // UnityEngine.Random that every other caller shares, and two calls within the same
        // millisecond get the same seed and so the same result. Each DateTime.Now read is taken
        // separately, so the parts may come from slightly different instants.
        UnityEngine.Random.InitState(System.DateTime.Now.Hour * 60 * 60 * 1000
               + System.DateTime.Now.Minute * 60 * 1000 
               + System.DateTime.Now.Second * 1000 
               + System.DateTime.Now.Millisecond
               + System.DateTime.Now.Millisecond);
        // Unity's float Random.Range includes both ends, so the result lies from the minimum to
        // the maximum inclusive.
        return(UnityEngine.Random.Range(m_FishCommons.m_EscapeDeepRange_Min, m_FishCommons.m_EscapeDeepRange_Max));
    }

    public float GetDeepEscapeTime()
        {
        // Same reseed as GetDeepEscapeRange, with the same effect on the shared generator and the
        // same repeat within one millisecond.
        UnityEngine.Random.InitState(System.DateTime.Now.Hour * 60 * 60 * 1000
               + System.DateTime.Now.Minute * 60 * 1000
               + System.DateTime.Now.Second * 1000
               + System.DateTime.Now.Millisecond
               + System.DateTime.Now.Millisecond);
        // Base wait plus a random extra from 0 to m_EscapeDeepRange_RandomTime; with a base of 2
        // and a random part of 1 the result falls between 2 and 3.
        return(m_FishCommons.m_EscapeDeepRange_WaitTime + UnityEngine.Random.Range(0.0f, m_FishCommons.m_EscapeDeepRange_RandomTime));
        }


    public float EscapeDeepRange_AnimeSpeed
        {
        get
            {
            return(m_FishCommons.m_EscapeDeepRange_AnimeSpeed);
            }
        }

    public float BossJumpWaitTime
        {
        get
            {
            return(m_FishCommons.m_BossJumpWaitTime);
            }
        }

    public Vector3 BossEffectsScale
        {
        get
            {
            return(m_FishCommons.m_BossEffectsScale);
            }
        }

    public float[] FishJumpTension
        {
        get
            {
            return(m_FishCommons.m_FishJumpTension);
            }
        }

    public float FightHeightPos
        {
        get
            {
            return(m_FishCommons.m_FightHeightPos);
            }
        }

    public float AttackClashPos
        {
        get
            {
            return(m_FishCommons.m_AttackClashPos);
            }
        }

    public float JumpDecisionCorrection
        {
        get
            {
            return(m_FishCommons.m_JumpDecisionCorrection);
            }
        }

    /// <summary>
    /// True when Lv is at or below m_AssistLevel; with an assist level of 5, Lv 5 gives true and Lv
    /// 6 gives false.
    /// </summary>
    public bool IsAssistActive(int Lv)
        {
        return(m_FishMissionGeneratedCommon.m_AssistLevel >= Lv);
        }
    /// <summary>
    /// Copies the boss table for BossMission, or the regular table for any other condition, into a
    /// new four-slot array, so callers may change the result without touching the asset. A source
    /// shorter than four leaves the remaining slots at zero, and a longer one makes CopyTo throw
    /// ArgumentException.
    /// </summary>
    public float[] GetAssistSize(GameManager.ConditionType condition, int fishType)
        {
        float[] FishRate = new float[4];
        if (condition == GameManager.ConditionType.BossMission)
            {
                m_FishMissionGeneratedCommon.m_BossMission_AssistSizeCorrection.CopyTo(FishRate,0);
            }
            else
            {
                m_FishMissionGeneratedCommon.m_AssistSizeCorrection.CopyTo(FishRate,0);
            }
        return (FishRate);
		}


	/// <summary>
	/// The mask test shifts 1 by the enum value, so type 3 checks the bit worth 8; C# keeps only
	/// the low five bits of an int shift count, so values of 32 and up wrap onto lower bits.
	/// </summary>
	public float GetSharkMoveParameter_Min(FishManager.FishType type)
		{
		if(((int)m_FishCommons.m_SharkMoveMask&(1<<(int)type))!=0)
		{
		return(m_FishCommons.m_SharkMoveSpeed.Min);
		}
		return(m_FishCommons.m_OtherMoveSpeed.Min);
		}

	/// <summary>
	/// Same mask test as GetSharkMoveParameter_Min, taking Max from the same chosen pair, so a
	/// given type always gets its minimum and maximum from one parameter set.
	/// </summary>
	public float GetSharkMoveParameter_Max(FishManager.FishType type)
		{
		if(((int)m_FishCommons.m_SharkMoveMask&(1<<(int)type))!=0)
		{
		return(m_FishCommons.m_SharkMoveSpeed.Max);
		}
		return(m_FishCommons.m_OtherMoveSpeed.Max);
		}
	
    /// <summary>
    /// Returns the asset's own texture array rather than a copy.
    /// </summary>
    public Texture[] FishIconData
        {
        get
            {
            return(m_FishTextureData.m_FishIconData);
            }
        }
	}
