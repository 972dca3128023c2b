/*
 * Holds the game's tuning values as an asset edited in the Unity inspector, grouped into
 * serializable nested classes for preview timing, fight control, line, sonar, bait winding, tackle
 * text, items, vibration, GUI and NPC settings. Each group is a serialized field, and game code
 * reads it through read-only properties that reach into the matching group on every call, so
 * nothing is cached here. A few methods go further. Two line-length corrections depend on whether
 * the FishManager singleton reports a fight in progress, and the tackle text is chosen by the
 * current language. Sonar icons and combo corrections are looked up by casting an enum to an array
 * index.
 */
using UnityEngine;

//ゲーム関係のScriptableObject
public class GameSettingParameter : ScriptableObject
{
  /// <summary>
  /// Timing values kept private; callers reach them only through the FirstWaitTime, CastWaitTime,
  /// RetrieveWaitTime, RetrieveTime and EndLine properties further down.
  /// </summary>
  [System.Serializable]
  private class PreviewParameter
  {
    [Header("最初の待ち時間")]
    public float FirstWaitTime = 0.0f;
    [Header("キャスト時の待ち時間")]
    public float CastWaitTime = 0.0f;
    [Header("リトリーブの待ち時間")]
    public float RetrieveWaitTime = 0.0f;
    [Header("リトリーブの時間")]
    public float RetrieveTime = 0.0f;
    [Header("終了する長さ")]
    public float EndLine = 0.0f;
  }

  [Header("/=============プレビューのパラメータ===============/")]
  [SerializeField]
  private PreviewParameter mPreviewParame;

  [System.Serializable]
  public class FightControlParameter
  {
    [Header("ファイト中魚が中央に来た時にロッドをタッチできる回数")]
    public int m_RodCenterTouchCount;
    /// <summary>
    /// The inspector slider limits this to 0 to 100, and FightControl_LineNumRedDecision hands it
    /// out unscaled, unlike the jump rate below, which is divided by 100.
    /// </summary>
    [Header("ライン表記が点滅するタイミング")]
    [Range(0, 100)]
    public int m_LineNumRedDecision = 0;
    [Header("テンションの高い時の表示の速さ")]
    public float m_TensionHighSpeed = 0.0f;
    [Header("ライン表記のフォントサイズ")]
    public float m_LineFontParameter = 0.0f;
    [Header("点滅している時のライン表記のフォントサイズ倍率")]
    public float m_DecisionLineFontParameter = 0.0f;
    [Header("点滅のスピード")]
    public float m_DecisionLineFlashingSpeed = 0.0f;
    /// <summary>
    /// A min/max pair whose two bounds are exposed separately, as FightControl_m_OnRetrieveTime_Min
    /// and FightControl_m_OnRetrieveTime_Max, rather than as the pair itself.
    /// </summary>
    [Header("リールボタンの押した瞬間の巻いている時間")]
    public CommonClass.MaxMinParameter_Single m_OnRetrieveTime;
    [Header("テンションがMAXの時の↑の時間の制限判定用")]
    public float m_MaxTensionOnRetrieveTimeDecision = 0.0f;
    [Header("↑の判定に入った時の時間補正値")]
    public float m_MaxTensionOnRetrieveTimeCorrection = 0.0f;
    [Header("魚の体力がゼロになった時のテンションの最大値補正")]
    public float m_ZeroLifeTensionMaxCorrection;
    /// <summary>
    /// Entered as a percentage from 0 to 100; FightControl_JumpTensionMaxRate multiplies it by
    /// 0.01, so 50 here reaches callers as 0.5.
    /// </summary>
    [Header("魚がジャンプしてコマンドに成功した時のテンションの上昇率限界")]
    [Range(0,100)]
    public float m_JumpTensionMaxRate = 0.0f;
    [Header("魚がジャンプしてコマンドに成功した時のテンションの上昇率")]
    public float m_JumpTensionRate = 0.0f;
    [Header("ロックゲージの最大量")]
    public float m_MaxLockGauge = 0.0f;
    [Header("ロックゲージの上がる倍率")]
    public float m_LockGaugeCorrection = 0.0f;
    [Header("ロックゲージの下がる倍率")]
    public float m_SubLockGaugeCorrection = 0.0f;
    [Header("フレームの移動速度")]
    public float m_FrameMoveSpeed = 0.0f;
    /// <summary>
    /// Per-direction weights, handed to callers by reference through
    /// FightControl_SwipeDirectionRate with no length check in this class.
    /// </summary>
    [Header("スワイプ向きの確率")]
    public int[] m_SwipeDirectionRate;
    [Header("アタックしてきた時のフレーム判定の倍率")]
    public float m_AttackFrameCorrection = 0.0f;
    [Header("攻撃が防いだ時のUIの表示時間")]
    [SerializeField]
    public float m_DefenseSuccesUITime = 0.0f;
  }

  /// <summary>
  /// Assigned through the inspector; every FightControl_ property dereferences this group.
  /// </summary>
  [Header("/==========ファイト中のコントロール用===========/")]
  [SerializeField]
  private FightControlParameter m_FightControlParam = null;

  /// <summary>
  /// Line settings; two of its fields are reached only through the fight-state methods rather than
  /// through properties.
  /// </summary>
  [System.Serializable]
  public class LineParameter
  {
    [Header("キャスティング,リトリーブ中の距離の補正値")]
    public float m_CastLineLengthCorrection = 0.0f;
    /// <summary>
    /// This value and the lowering correction below have no property of their own.
    /// GetFightLineLengthCorrection and GetSubFightLineLengthCorrection return them only while a
    /// fight is running, and 1.0 otherwise.
    /// </summary>
    [Header("ファイト中の距離の補正値(上げ)")]
    public float m_AddFightLineLengthCorrection = 0.0f;
    [Header("ファイト中の距離の補正値（下げ）")]
    public float m_SubFightLineLengthCorrection = 0.0f;
    /// <summary>
    /// Indexed by casting SchoolChild.SizeType to int in GetFightComboSubLineCorrection, so the
    /// array needs an entry for every size value, in that enum's order.
    /// </summary>
    [Header("ファイト中のコンボによる巻取り量の倍率(0:モンスター 1:ビッグ 2:ミドル 3:スモール)")]
    public float[] m_FightComboSubLineCorrection;
    /// <summary>
    /// Caps the combo multiplier in GetFightComboSubLineCorrection; the clamp there allows values
    /// up to this number plus one.
    /// </summary>
    [Header("ファイト中のコンボによる巻取り量の最大コンボ数")]
    public int m_FightComboSubLineMax = 0;
    [Header("ファイト中のリトリーブ速度")]
    public float m_FightRetrieveSpeed = 0.0f;
    [Header("～メートル以下のリトリーブ速度の補正値")]
    public float m_FightSmallRetrieveSpeedCorrection = 0.0f;
    [Header("～メートル以下のリトリーブ速度の判定値")]
    public float m_FightSmallRetrieveSpeedDecision = 0.0f;
    [Header("魚を釣り上げた時のリトリーブスピード")]
    public float m_LandFishSpeedCorrection = 0.0f;
    [Header("魚を釣り上げた時のリトリーブスピーの減速倍率")]
    public float m_LandFishSpeedSubCorrection = 0.0f;
    /// <summary>
    /// new Color() is all zeros, transparent black, until a color is set in the inspector.
    /// </summary>
    [Header("ラインの危険領域の色")]
    public Color m_DangerousZoneColor = new Color();
    [Header("ラインの電撃エフェクトのサイズ")]
    public float m_LightningEffectSize = 0.0f;
    [Header("ラインの電撃エフェクトの出力時間")]
    public float m_LightningEffectTime = 0.0f;
    [Header("リトリーブ時のラインのたるみ")]
    public float m_LineSlack_Retrieve = 0.0f;
  }

  [Header("/==========ラインのパラメータ===========/")]
  [SerializeField]
  private LineParameter m_LineParameter = null;

  [System.Serializable]
  public class SonarParameter
  {
    [Header("ソナーのレンジ")]
    public float m_RangeRate = 0.0f;
    /// <summary>
    /// Must be ordered to match SonarManager.SonarIconType, because GetSonarIconSprite indexes it
    /// by the enum's integer value.
    /// </summary>
    [Header("ソナーアイコンのテクスチャ")]
    public Sprite[] m_SonarIconSprite;
  }

  [Header("/==========ソナーのパラメータ===========/")]
  [SerializeField]
  private SonarParameter m_SonarParameter = null;

  [System.Serializable]
  public class BaitWindingParameter
  {
    /// <summary>
    /// Stored relative to the player, as its header says; BaitWinding_FirstPos returns it exactly
    /// as set, with no player offset applied in this class.
    /// </summary>
    [Header("エフェクトの初期位置(プレイヤーを基準とした位置)")]
    public Vector3 m_FirstPos = Vector3.zero;
    [Header("エフェクトまでの待機時間")]
    public float m_WaitTime = 0.0f;
    [Header("エフェクトオブジェクトが消える時間")]
    public float m_WaitDeleteTime = 0.0f;
  }

  [Header("/==========餌巻きのパラメータ===========/")]
  [SerializeField]
  private BaitWindingParameter m_BaitWindingParameter = null;

  [System.Serializable]
  public class TackleSelectParameter
  {
    /// <summary>
    /// GetTackleLevelText returns only one of these two strings, chosen through LanguageManager.
    /// </summary>
    [Header("タックルが貰えるレベルのText(日本語)")]
    public string m_TackleLevelText_jp = null;
    [Header("タックルが貰えるレベルのText(英語)")]
    public string m_TackleLevelText_en = null;
  }

  [Header("/==========タックル選択のパラメータ===========/")]
  [SerializeField]
  private TackleSelectParameter m_TackleSelectParameter = null;

  [System.Serializable]
  public class ItemSelectParameter
  {
    [Header("リワード動画で貰えるコイン数")]
    public int m_RewardCoinNum = 0;
  }

  [Header("/==========アイテムのパラメーター===========/")]
  [SerializeField]
  private ItemSelectParameter m_ItemSelectParameter = null;

  /// <summary>
  /// One long value per vibration event, each read back unchanged through the matching Vibration_
  /// property.
  /// </summary>
  [System.Serializable]
  public class GamesVibrationParameter
  {
    [Header("フィッシュオン")]
    public long m_FishOn = 0;
    [Header("フックオフ")]
    public long m_HookOff = 0;
    [Header("ジャンプ時(水中から飛び出し)")]
    public long m_JumpFirst = 0;
    [Header("ジャンプ時(水面に落ちた時)")]
    public long m_JumpEnd = 0;
    [Header("釣り上げ時")]
    public long m_FightEnd;
    [Header("着水時")]
    public long m_SplashDown = 0;
    [Header("評価時")]
    public long m_Evaluationn = 0;
    [Header("評価時(パーフェクト)")]
    public long m_PerfectEvaluationn = 0;
    [Header("左右に引っ張っている時")]
    public long m_MovePull = 0;
    [Header("餌巻き")]
    public long m_BaitWinding = 0;
    [Header("魚がぶつかった時の振動")]
    public long m_FishClash = 0;
  }

  [Header("/==========振動のパラメーター===========/")]
  [SerializeField]
  private GamesVibrationParameter m_GamesVibrationParameter = null;

  [System.Serializable]
  public class VibrationLoopParameter
  {
    [Header("左右に引っ張っている時の時間感覚")]
    public float m_MovePullWaitTime = 0.0f;
  }

  [Header("/==========振動の時間間隔パラメーター===========/")]
  [SerializeField]
  private VibrationLoopParameter m_VibrationLoopParameter = null;

  [System.Serializable]
  public class VibrationWaitParameter
  {
    [Header("ジャンプ時(水面に落ちた時)時の待ち時間")]
    public float m_JumpEndWaitTime = 0.0f;
  }

  [Header("/==========振動の待ち時間パラメーター===========/")]
  [SerializeField]
  private VibrationWaitParameter m_VibrationWaitParameter = null;

  [System.Serializable]
  public class CommonGUIParameter
  {
    [Header("スタミナGUIテキストの切り替え時間")]
    public float m_StaminaGUITextChangeTime = 0.0f;
  }

  [Header("/==========GUIのパラメーター===========/")]
  [SerializeField]
  private CommonGUIParameter m_CommonGUIParameter = null;

  [System.Serializable]
  public class NPCParameter
  {
    [Header("釣果のランダム判定時間の補正値")]
    public float m_RandomTimeCorrection = 0;
  }

  [Header("/==========NPCのパラメータ===========/")]
  [SerializeField]
  private NPCParameter m_NPCParameter = null;

  //プレビューのパラメータ
  public float FirstWaitTime { get { return mPreviewParame.FirstWaitTime; } }
  /// <summary>
  /// Like FirstWaitTime above, each property reads through its serialized group on every access, so
  /// values changed on the asset are seen on the next read.
  /// </summary>
  public float CastWaitTime { get { return mPreviewParame.CastWaitTime; } }
  public float RetrieveWaitTime { get { return mPreviewParame.RetrieveWaitTime; } }
  public float RetrieveTime { get { return mPreviewParame.RetrieveTime; } }
  public float EndLine { get { return mPreviewParame.EndLine; } }

  //ファイト中にコントロールできるパラメータ
  public int FightControl_RodCenterTouchCount { get { return m_FightControlParam.m_RodCenterTouchCount; } }
  public int FightControl_LineNumRedDecision { get { return m_FightControlParam.m_LineNumRedDecision; } }
  public float FightControl_TensionHighSpeed { get { return m_FightControlParam.m_TensionHighSpeed; } }
  public float FightControl_LineFontParameter { get { return m_FightControlParam.m_LineFontParameter; } }
  public float FightControl_DecisionLineFontParameter { get { return m_FightControlParam.m_DecisionLineFontParameter; } }
  public float FightControl_DecisionLineFlashingSpeed { get { return m_FightControlParam.m_DecisionLineFlashingSpeed; } }
  public float FightControl_m_OnRetrieveTime_Min { get { return m_FightControlParam.m_OnRetrieveTime.Min; } }
  public float FightControl_m_OnRetrieveTime_Max { get { return m_FightControlParam.m_OnRetrieveTime.Max; } }
  public float FightControl_MaxTensionOnRetrieveTimeDecision { get { return m_FightControlParam.m_MaxTensionOnRetrieveTimeDecision; } }
  public float FightControl_MaxTensionOnRetrieveTimeCorrection { get { return m_FightControlParam.m_MaxTensionOnRetrieveTimeCorrection; } }
  public float FightControl_ZeroLifeTensionMaxCorrection { get { return m_FightControlParam.m_ZeroLifeTensionMaxCorrection; } }
  /// <summary>
  /// Converts the stored percentage to a fraction: a stored 30 is returned as 0.3.
  /// </summary>
  public float FightControl_JumpTensionMaxRate { get { return m_FightControlParam.m_JumpTensionMaxRate * 0.01f; } }
  public float FightControl_JumpTensionRate { get { return m_FightControlParam.m_JumpTensionRate; } }
  public float FightControl_MaxLockGauge { get { return m_FightControlParam.m_MaxLockGauge; } }
  public float FightControl_LockGaugeCorrection { get { return m_FightControlParam.m_LockGaugeCorrection; } }
  public float FightControl_SubLockGaugeCorrection { get { return m_FightControlParam.m_SubLockGaugeCorrection; } }
  public float FightControl_FrameMoveSpeed { get { return m_FightControlParam.m_FrameMoveSpeed; } }
  /// <summary>
  /// Returns the serialized array itself, so a caller that writes into it changes the values every
  /// other reader sees.
  /// </summary>
  public int[] FightControl_SwipeDirectionRate { get { return m_FightControlParam.m_SwipeDirectionRate; } }
  public float FightControl_AttackFrameCorrection { get { return m_FightControlParam.m_AttackFrameCorrection; } }
  public float FightControl_DefenseSuccesUITime { get { return m_FightControlParam.m_DefenseSuccesUITime; } }

  //ラインのパラメーター
  public float Line_CastLineLengthCorrection { get { return m_LineParameter.m_CastLineLengthCorrection; } }
  public float Line_FightRetrieveSpeed { get { return m_LineParameter.m_FightRetrieveSpeed; } }
  public float Line_FightSmallRetrieveSpeedCorrection { get { return m_LineParameter.m_FightSmallRetrieveSpeedCorrection; } }
  public float Line_FightSmallRetrieveSpeedDecision { get { return m_LineParameter.m_FightSmallRetrieveSpeedDecision; } }
  public float Line_LandFishSpeedCorrection { get { return m_LineParameter.m_LandFishSpeedCorrection; } }
  public float Line_LandFishSpeedSubCorrection { get { return m_LineParameter.m_LandFishSpeedSubCorrection; } }
  public Color LineDangerousZoneColor { get { return m_LineParameter.m_DangerousZoneColor; } }
  public float Line_LightningEffectSize{ get { return m_LineParameter.m_LightningEffectSize; } }
  public float Line_LightningEffectTime { get { return m_LineParameter.m_LightningEffectTime; } }
  public float Line_LineSlack_Retrieve { get { return m_LineParameter.m_LineSlack_Retrieve; } }

  //ソナーのパラメーター
  public float Sonar_RangeRate { get { return m_SonarParameter.m_RangeRate; } }
  /// <summary>
  /// The same array that GetSonarIconSprite indexes, also returned by reference.
  /// </summary>
  public Sprite[] Sonar_IconSprite { get { return m_SonarParameter.m_SonarIconSprite; } }

  //餌巻きのパラメーター
  public Vector3 BaitWinding_FirstPos { get { return m_BaitWindingParameter.m_FirstPos; } }
  public float BaitWinding_WaitTime { get { return m_BaitWindingParameter.m_WaitTime; } }
  public float BaitWinding_WaitDeleteTime { get { return m_BaitWindingParameter.m_WaitDeleteTime; } }

  //アイテムのパラメーター
  public int ItemSelect_RewardCoinNum { get { return m_ItemSelectParameter.m_RewardCoinNum; } }

  //振動のパラメーター
  public long Vibration_FishOn { get { return m_GamesVibrationParameter.m_FishOn; } }
  public long Vibration_HookOff { get { return m_GamesVibrationParameter.m_HookOff; } }
  public long Vibration_JumpFirst { get { return m_GamesVibrationParameter.m_JumpFirst; } }
  public long Vibration_JumpEnd { get { return m_GamesVibrationParameter.m_JumpEnd; } }
  public long Vibration_FightEnd { get { return m_GamesVibrationParameter.m_FightEnd; } }
  public long Vibration_SplashDown { get { return m_GamesVibrationParameter.m_SplashDown; } }
  public long Vibration_Evaluationn { get { return m_GamesVibrationParameter.m_Evaluationn; } }
  public long Vibration_PerfectEvaluationn { get { return m_GamesVibrationParameter.m_PerfectEvaluationn; } }
  public long Vibration_MovePull { get { return m_GamesVibrationParameter.m_MovePull; } }
  public long Vibration_BaitWinding { get { return m_GamesVibrationParameter.m_BaitWinding; } }
  public long Vibration_FishClash { get { return m_GamesVibrationParameter.m_FishClash; } }

  /// <summary>
  /// These two come from their own single-field groups rather than from the main vibration group.
  /// </summary>
  public float Vibration_MovePullWaitTime { get { return m_VibrationLoopParameter.m_MovePullWaitTime; } }
  public float Vibration_JumpEndWaitTime { get { return m_VibrationWaitParameter.m_JumpEndWaitTime; } }

  //GUIのパラメーター
  public float GUI_StaminaGUITextChangeTime { get { return m_CommonGUIParameter.m_StaminaGUITextChangeTime; } }

  //NPCのパラメータ
  public float NPC_RandomTimeCorrection { get { return m_NPCParameter.m_RandomTimeCorrection; } }

  /// <summary>
  /// Multiplier for raising line length: the configured fight value while
  /// Singleton&lt;FishManager&gt;.Instance.IsFighting is true, otherwise 1.0, the neutral value
  /// when the result is used as a factor.
  /// </summary>
  public float GetFightLineLengthCorrection()
  {
    // The fight state is queried on every call rather than cached, so the result follows it as it
    // changes.
    if (Singleton<FishManager>.Instance.IsFighting)
    {
      return m_LineParameter.m_AddFightLineLengthCorrection;
    }
    else
    {
      return 1.0f;
    }
  }

  /// <summary>
  /// Counterpart for lowering line length, with the same fight check and the same 1.0 result
  /// outside a fight.
  /// </summary>
  public float GetSubFightLineLengthCorrection()
  {
    if (Singleton<FishManager>.Instance.IsFighting)
    {
      return m_LineParameter.m_SubFightLineLengthCorrection;
    }
    else
    {
      return 1.0f;
    }
  }

  public Sprite GetSonarIconSprite(SonarManager.SonarIconType sonarIconType)
  {
    // There is no bounds check, so an enum value past the end of m_SonarIconSprite throws
    // IndexOutOfRangeException.
    return m_SonarParameter.m_SonarIconSprite[(int)sonarIconType];
  }

  public string GetTackleLevelText()
  {
    string levelString;

    // Any non-Japanese language gets the English text; only Japanese gets the _jp string.
    if (LanguageManager.Instance.NotJapaneseLanguage())
    {
      //英語
      levelString = m_TackleSelectParameter.m_TackleLevelText_en;
    }
    else
    {
      //日本語
      levelString = m_TackleSelectParameter.m_TackleLevelText_jp;
    }

    return levelString;
  }

  public float GetFightComboSubLineCorrection(SchoolChild.SizeType size, int perfectCount)
  {
    // Multiplies the size-specific rate by the perfect count clamped to the range 0 to
    // m_FightComboSubLineMax + 1. With a rate of 0.5, a max of 4 and 9 perfects, the clamp gives 5
    // and the result is 2.5. A negative count gives 0.
    return m_LineParameter.m_FightComboSubLineCorrection[(int)size] * Mathf.Clamp(perfectCount, 0, m_LineParameter.m_FightComboSubLineMax+1);
  }
}
