/*
 * Holds the lure tuning values as an asset edited in the Unity inspector and answers lure
 * questions from them. Lure types, fish types and lure condition sets are stored as enum bit
 * masks, and most methods test bit 1 << index against one of them. The methods sort a lure into
 * small, big or neither, and pick a shape correction from that class plus the fish's type and
 * size. They also roll whether a fish notices a lure, choose a depth-based notice correction, and
 * scale the strengthening limits by a caller's magnification.
 */
using UnityEngine;

//ルアー関係のScriptableObject
public class LureSettingParameter : ScriptableObject
{
  [System.Serializable]
  private class CommonLureParameter
  {
    [Header("ルアーの最大水深")]
    public float m_MaxWaterDepth = 0.0f;
    [Header("ルアー毎の最大水深")]
    public CommonLureSeparateParameter[] m_EachMaxWaterDepth = null;
    [Header("地面に当たった時の高さ補正")]
    public float m_HitGroundCorrection;
    [Header("ルアー別の共通項目")]
    public CommonLureSeparateParameter[] m_CommonLureSeparateParameter = null;
    [Header("食付き時のルアーの大きさ")]
    public Vector3 m_HitLureScale = Vector3.zero;
    [Header("ルアーのパワー強化限界値", order = 1)]
    [SerializeField]
    public CommonClass.MaxMinParameter_Single m_StrengtheningLimitPower;
    [Header("ルアーの影響距離限界値")]
    [SerializeField]
    public CommonClass.MaxMinParameter_Single m_StrengtheningLimitRange;
    [Header("ルアーのフック強度限界値")]
    [SerializeField]
    public CommonClass.MaxMinParameter_Single m_StrengtheningLimitHook;
    [Header("フック強度の補正値の基本値")]
    public float m_HookStrangeCorrection = 0.0f;
    [Header("初期装備ルアー")]
    public BassLure.LureType m_InitEquipLure;
    [Header("無限ルアーフラグ")]
    public bool[] m_InfiniteLureFlag;
    [Header("ルアー共通値段")]
    public int m_DefaultPrice = 0;
    [Header("ルアーを買った時の個数")]
    public int m_DefaultPriceNum = 0;
    /// <summary>
    /// Bit n set means lure type n is small; GetLureShapeStatus and GetLureNoticedActive test 1
    /// &lt;&lt; (int)type against this mask.
    /// </summary>
    [Header("小型ルアーマスク")]
    [EnumMask]
    public BassLure.LureType m_MiniLureMask;
    [Header("大型型ルアーマスク")]
    [EnumMask]
    public BassLure.LureType m_BigLureMask;
    [Header("大型型ルアーでの魚マスク")]
    [EnumMask]
    public FishManager.FishType m_BigLureFishMask;
    [Header("形状別と魚別で判定した時の補正値(小型)")]
    public float m_LureSharpCorrection;
    [Header("形状別と魚別で判定した時の補正値(大型型)")]
    public float m_LureSharpCorrection_Big;
    /// <summary>
    /// GetLureNoticedCorrection indexes this array with the index it found in
    /// m_DeepNoticedCorrection's thresholds, so this array needs at least as many entries as the
    /// deep one.
    /// </summary>
    [Header("トップ・シャローの場合の気づきの補正値")]
    public CommonClass.DecisionCorrection_Single[] m_ShallowNoticedCorrection = null;
    [Header("ディープの場合の気づきの補正値")]
    public CommonClass.DecisionCorrection_Single[] m_DeepNoticedCorrection = null;
    /// <summary>
    /// GetLureNoticedActive sums entries from index 0 up to the fish's size index, so each entry
    /// adds to the threshold of every later size.
    /// </summary>
    [Header("小型餌の場合のサイズ別気づきの補正値")]
    [Header("(0:Monster 1:Big 2:Middle 3:Small)")]
    public int[] m_SizeShallowNoticedCorrection = null;
    [Header("大型餌の場合のサイズ別気づきの補正値")]
    [Header("(0:Monster 1:Big 2:Middle 3:Small)")]
    public int[] m_SizeBigDeepNoticedCorrection = null;
    [Header("初期のルアーの個数")]
    public int m_DefaultNum = 0;
  }

  [Header("/-----------ルアーの共通項目-------------/")]
  [SerializeField]
  private CommonLureParameter m_CommonLureParameter = null;

  [System.Serializable]
  public class CommonLureSeparateParameter
  {
    [Header("ルアーの名前")]
    [SerializeField]
    private string m_Name = null;
    [Header("数値")]
    [SerializeField]
    public float m_Parameter = 0.0f;
  }

  [System.Serializable]
  private class LureSetParameter
  {
    /// <summary>
    /// Each element is a mask of lure bits. The lookups below return the first element containing a
    /// lure, so a lure listed in two sets is only ever found in the earlier one.
    /// </summary>
    [Header("ルアーのセット")]
    [SerializeField]
    [EnumMask]
    public GameManager.LureConditionType[] m_LureSet;
  }

  [Header("/-----------ルアーセットの項目-------------/")]
  [SerializeField]
  private LureSetParameter m_LureSetParameter = null;

  [System.Serializable]
  private class CommonLureOtherParameter
  {
    [Header("初期に貰えるルアー")]
    [SerializeField]
    [EnumMask]
    public BassLure.LureType m_InitLureSet;
  }

  [Header("/-----------ゲーム以外でのルアーの共通項目-------------/")]
  [SerializeField]
  private CommonLureOtherParameter m_CommonLureOtherParameter = null;


  public float Common_MaxWaterDepth { get { return m_CommonLureParameter.m_MaxWaterDepth; } }
  public CommonLureSeparateParameter[] Common_EachMaxWaterDepth { get { return m_CommonLureParameter.m_EachMaxWaterDepth; } }
  public float Common_HitGroundCorrection { get { return m_CommonLureParameter.m_HitGroundCorrection; } }
  public Vector3 Common_HitLureScale { get { return m_CommonLureParameter.m_HitLureScale; } }
  public BassLure.LureType Common_InitEquipLure { get { return m_CommonLureParameter.m_InitEquipLure; } }
  public bool[] Common_InfiniteLureFlag { get { return m_CommonLureParameter.m_InfiniteLureFlag; } }
  public int Common_DefaultPrice { get { return m_CommonLureParameter.m_DefaultPrice; } }
  public int Common_DefaultPriceNum { get { return m_CommonLureParameter.m_DefaultPriceNum; } }
  public int Common_DefaultNum { get { return m_CommonLureParameter.m_DefaultNum; } }

  /// <summary>
  /// Scans the sets in array order and returns the whole int mask of the first one whose bit
  /// lureNum is set; for example, lureNum 3 matches a set containing bit 8. Returns -1 when no set
  /// holds the lure or the array is empty.
  /// </summary>
  public int GetLureConditionSet(int lureNum)
  {
    for (int i = 0; i < m_LureSetParameter.m_LureSet.Length; i++)
    {
      if (((int)m_LureSetParameter.m_LureSet[i] & (1 << lureNum)) != 0)
      {
        return (int)m_LureSetParameter.m_LureSet[i];
      }
    }

    return -1;
  }

  /// <summary>
  /// Uses the same scan but returns the position of the first matching set instead of its mask, or
  /// -1 if none matches.
  /// </summary>
  public int GetLureConditionSetNum(int lureNum)
  {
    for (int i = 0; i < m_LureSetParameter.m_LureSet.Length; i++)
    {
      if( ((int)m_LureSetParameter.m_LureSet[i] & (1 << lureNum)) != 0)
      {
        return i;
      }
    }

    return -1;
  }

  /// <summary>
  /// The small mask is tested first, so a lure type present in both masks reports Small; a type in
  /// neither mask gives None.
  /// </summary>
  public LureAction.LureShapeStatus GetLureShapeStatus(BassLure.LureType type)
  {
    //ルアーのサイズが小さい場合
    if(((int)m_CommonLureParameter.m_MiniLureMask & (1 << (int)type)) != 0)
    {
      return LureAction.LureShapeStatus.Small;
    }

    //ルアーのサイズが大きい場合
    if (((int)m_CommonLureParameter.m_BigLureMask & (1 << (int)type)) != 0)
    {
      return LureAction.LureShapeStatus.Big;
    }

    //どちらでもない場合
    return LureAction.LureShapeStatus.None;
  }

  /// <summary>
  /// Big lures get 1.0 for fish in m_BigLureFishMask and the big-lure correction for other fish.
  /// Small lures get 1.0 for fish outside that mask; for fish inside it, they get the small
  /// correction at SizeType.Small and 0.0 at any other size. For None, the method logs an error
  /// with PlayerManager's current BassLureType and returns 1.0.
  /// </summary>
  public float GetLureShapeCorrection(LureAction.LureShapeStatus type, FishManager.FishType fishType, SchoolChild.SizeType sizeType)
  {
    if (type == LureAction.LureShapeStatus.Big)
    {
      //大型餌の場合
      if(((int)m_CommonLureParameter.m_BigLureFishMask & (1<<(int)fishType)) != 0)
      {
        return 1.0f;
      }
      else
      {
        return m_CommonLureParameter.m_LureSharpCorrection_Big;
      }
    }
    else if(type == LureAction.LureShapeStatus.Small)
    {
      //小型餌の場合
      if(((int)m_CommonLureParameter.m_BigLureFishMask & (1 << (int)fishType)) == 0)
      {
        return 1.0f;
      }
      else
      {
        //小型はビッグ以上に当たらない
        if(sizeType == SchoolChild.SizeType.Small)
        {
          return m_CommonLureParameter.m_LureSharpCorrection;
        }
        else
        {
          return 0.0f;
        }
      }
    }

    Debug.LogError("該当する形、魚がありません:" + Singleton<PlayerManager>.Instance.getLureAction.BassLureType.ToString());

    return 1.0f;
  }

  /// <summary>
  /// For small and big lures, adds the per-size entries from index 0 through (int)sizeType and
  /// reports the lure as noticed when that sum is at most the value from Utility.Random(-1, 100).
  /// With entries {10, 20, 30, 40} and size index 2, the sum is 60, so a roll of 60 or more returns
  /// true. A lure in neither mask always returns true.
  /// </summary>
  public bool GetLureNoticedActive(BassLure.LureType type, SchoolChild.SizeType sizeType)
  {
    //小型ルアーの場合　サイズ判定で気づくかどうか
    if(((int)m_CommonLureParameter.m_MiniLureMask & (1<<(int)type)) != 0)
    {
      int sizeDecision = 0;

      //計算値分加算
      for (int i = 0; i < (int)sizeType + 1; i++)
      {
        // Throws IndexOutOfRangeException if the array has no more entries than (int)sizeType.
        sizeDecision += m_CommonLureParameter.m_SizeShallowNoticedCorrection[i];
      }

      int randomValue = Utility.Random(-1, 100);

      if (sizeDecision <= randomValue)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    //大型餌の場合　ディープではサイズ判定で気づくかどうか
    if (((int)m_CommonLureParameter.m_BigLureMask & (1 << (int)type)) != 0)
    {
      int sizeDecision = 0;

      //計算値分加算
      for (int i = 0; i < (int)sizeType + 1; i++)
      {
        sizeDecision += m_CommonLureParameter.m_SizeBigDeepNoticedCorrection[i];
      }

      int randomValue = Utility.Random(-1, 100);

      if (sizeDecision <= randomValue)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    return true;
  }

  /// <summary>
  /// Walks the deep thresholds from last to first and takes the highest index whose negated
  /// Decision lies above fishPosY, defaulting to 0. With Decisions {0, 5, 10}, a fishPosY of -7
  /// picks index 1 and -12 picks index 2, while 1 matches nothing and stays at 0.
  /// </summary>
  public float GetLureNoticedCorrection(bool topShallowActive, float fishPosY)
  {
    int correctionNum = 0;

    for (int i = m_CommonLureParameter.m_DeepNoticedCorrection.Length - 1; i > -1; i--)
    {
      if (fishPosY < -m_CommonLureParameter.m_DeepNoticedCorrection[i].Decision)
      {
        correctionNum = i;
        break;
      }
    }

    // The shallow array uses the index found from the deep thresholds.
    if (topShallowActive)
    {
      return m_CommonLureParameter.m_ShallowNoticedCorrection[correctionNum].Correction;
    }
    else
    {
      return m_CommonLureParameter.m_DeepNoticedCorrection[correctionNum].Correction;
    }
  }

  //強化の値取得
  public float StrengtheningLimitPower_Max(float magnification) { return m_CommonLureParameter.m_StrengtheningLimitPower.Max * magnification; }
  /// <summary>
  /// Each limit is the stored bound scaled by the caller's magnification.
  /// </summary>
  public float StrengtheningLimitPower_Min(float magnification) { return m_CommonLureParameter.m_StrengtheningLimitPower.Min * magnification; }
  public float StrengtheningLimitHook_Max(float magnification) { return m_CommonLureParameter.m_StrengtheningLimitHook.Max * magnification; }
  public float StrengtheningLimitHook_Min(float magnification) { return m_CommonLureParameter.m_StrengtheningLimitHook.Min * magnification; }
  public float StrengtheningLimitRange_Max(float magnification) { return m_CommonLureParameter.m_StrengtheningLimitRange.Max * magnification; }
  public float StrengtheningLimitRange_Min(float magnification) { return m_CommonLureParameter.m_StrengtheningLimitRange.Min * magnification; }

  //強化の値取得(ゲーム用)
  public float EnhancementLimitPower_Max(float magnification) { return StrengtheningLimitPower_Max(magnification) - StrengtheningLimitPower_Min(magnification);}
  /// <summary>
  /// Like the power version above it, returns the span between the scaled bounds: Max 10, Min 4 and
  /// magnification 1.5 give 15 - 6 = 9.
  /// </summary>
  public float EnhancementLimitRange_Max(float magnification) { return StrengtheningLimitRange_Max(magnification) - StrengtheningLimitRange_Min(magnification); }

  public float GetHookStrange(int Strange)
  {
    // Float division keeps the fraction: Strange 25 gives 2.5 times m_HookStrangeCorrection.
    float haveValue = Strange / 10.0f;

    return m_CommonLureParameter.m_HookStrangeCorrection * haveValue;
  }

  public bool GetInitLureSet(int lureNum)
  {
    return ((int)m_CommonLureOtherParameter.m_InitLureSet & (1 << lureNum)) != 0;
  }
}
