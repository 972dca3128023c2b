/*
 * Answers bait-scattering spawn questions from configuration tables that are filled through the
 * Set methods and read through getters. Each bait lookup first takes the current course from
 * GameManager and indexes that course's list of per-fish parameters. It then finds the first entry
 * whose FishType matches and reads a frequency, a size-probability row, or a size or weight cap.
 * When the fish is missing, the method logs an error and returns a fallback rather than throwing.
 * The fallback is -1, null, or the unchanged input, depending on the method.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class FishGenerationExcelData : BaseExcelData
{
    /// <summary>
    /// Num is kept last, so (int)Num is 5, the count of the locations before it.
    /// </summary>
    public enum StagePointLocation
    {
        Shallow,        // 浅場ライブカメラ
        Deep,           // 深場ライブカメラ
        Rapids,         // 急流ライブカメラ
        Chasm,          // 奈落ライブカメラ
        Object,         // ストラクチャーライブカメラ
        Num
    }

    /// <summary>
    /// As with the river enum, (int)Num here is 3, the number of lake locations.
    /// </summary>
    public enum StagePointLocation_Lake
    {
        Shore,          // 岸ライブカメラ
        Rock,           // 岩ライブカメラ
        Offshore,       // 沖ライブカメラ
        Num
    }

    [SerializeField, Header("ステージ毎とコンディション毎の生成確率")]
    private StageGenerationRate[] m_StageGenerationRate;

    [SerializeField, Header("魚のコンディション毎の生成確率")]
    private FishConditionGenerationRate[] m_FishConditionGenerationRate;

    [SerializeField, Header("魚の出現時間のパターンリスト")]
    private TimeGenerationList[] m_TimeGenerationList;

    /// <summary>
    /// Holds the per-course fish parameters and the per-area size tables that every bait lookup
    /// method below reads.
    /// </summary>
    [SerializeField, Header("撒き餌用魚生成パラメーター")]
    private BaitWindingFishCreateParameter m_BaitWindingFishCreateParameter;

    public StageGenerationRate[]          StageGenerationRate { get { return m_StageGenerationRate; } }
    public FishConditionGenerationRate[]  FishConditionGenerationRate { get { return m_FishConditionGenerationRate; } }
    public TimeGenerationList[]           TimeGenerationList { get { return m_TimeGenerationList; } }
    public BaitWindingFishCreateParameter BaitWindingFishCreateParame { get { return m_BaitWindingFishCreateParameter; } }
    

    /// <summary>
    /// Each Set method replaces the stored array with a new array built from the list, so later
    /// edits to the list do not reach this object; passing null throws on ToArray.
    /// </summary>
    public void SetStageGenerationRate(List<StageGenerationRate> stageGenerationRate){
        m_StageGenerationRate = stageGenerationRate.ToArray();
    }

    public void SetFishConditionGenerationRate(List<FishConditionGenerationRate> fishConditionGenerationRate){
        m_FishConditionGenerationRate = fishConditionGenerationRate.ToArray();
    }

    public void SetTimeGenerationList(List<TimeGenerationList> timeGenerationList) {
        m_TimeGenerationList = timeGenerationList.ToArray();
    }

    /// <summary>
    /// 撒き餌魚生成パラメータセット
    /// </summary>
    /// <param name="volume">撒き餌魚生成パラメーター</param>
    public void SetBaitWindingFishCreateParameter(BaitWindingFishCreateParameter volume){
        m_BaitWindingFishCreateParameter = volume;
    }

    /// <summary>
    /// 魚の種類
    /// </summary>
    /// <param name="num">番号</param>
    /// <returns></returns>
    public FishManager.FishType GetBaitWindingFishKind(int num)
    {
        // Unlike the other lookups, num is used directly as a position in the course's list, with
        // no search by fish type.
        int courseType = (int)GameManager.Instance.getCourseType();
        return m_BaitWindingFishCreateParameter.CoursehCreateParame[courseType].FishCreateParameter[num].FishType;
    }

    /// <summary>
    /// 魚の生成確立を取得
    /// </summary>
    /// <param name="fishType">魚の種類</param>
    /// <param name="createSize">湧かせるエリアの大きさ</param>
    /// <returns></returns>
    public int GetBaitWindingFishKindProbability(FishManager.FishType fishType, BaitWindingAreaGenerate.CreateSize createSize) {

        // The course is read at call time, so the same fish and area size can give different
        // answers on different courses.
        int courseType = (int)GameManager.Instance.getCourseType();

        int fishId = -1;

        // Linear search; the first entry with a matching FishType wins, and any later duplicate is
        // ignored.
        for (int i = 0; i < m_BaitWindingFishCreateParameter.CoursehCreateParame[courseType].FishCreateParameter.Length; i++){
            if (m_BaitWindingFishCreateParameter.CoursehCreateParame[courseType].FishCreateParameter[i].FishType == fishType){
                fishId = i;
                break;
            }
        }

        // -1 is returned as a "not found" marker, so callers must not treat it as a frequency.
        if (fishId == -1) {
            Debug.LogError("GetBaitWindingFishKindProbability 魚が存在しません");
            return -1;
        }

        // createSize is cast to int to pick the slot, so Frequency needs one entry per CreateSize
        // value; for example, the third CreateSize reads Frequency[2].
        return m_BaitWindingFishCreateParameter.CoursehCreateParame[courseType].FishCreateParameter[fishId].Frequency[(int)createSize];

    }

    /// <summary>
    /// 魚のサイズ生成確立を取得
    /// </summary>
    /// <param name="fishType">魚の種類</param>
    /// <param name="createSize">湧かせるエリアの大きさ</param>
    /// <returns></returns>
    public int[] GetBaitWindingSizeProbability(FishManager.FishType fishType, BaitWindingAreaGenerate.CreateSize createSize) {

        int courseType = (int)GameManager.Instance.getCourseType();

        int fishId = -1;

        for (int i = 0; i < m_BaitWindingFishCreateParameter.CoursehCreateParame[courseType].FishCreateParameter.Length; i++) {
            if (m_BaitWindingFishCreateParameter.CoursehCreateParame[courseType].FishCreateParameter[i].FishType == fishType) {
                fishId = i;
                break;
            }
        }

        if (fishId == -1) {
            Debug.LogError("GetBaitWindingSizeProbability 魚が存在しません");
            return null;
        }

        // The size table is chosen by area size, and a row is matched by CategoryMask equality
        // with the fish's own mask, not by fish type, so fish sharing a mask share a probability
        // row.
        for (int i = 0; i < m_BaitWindingFishCreateParameter.BatWindinigsSizeProba[(int)createSize].SizeProbability.Length; i++){
            if (m_BaitWindingFishCreateParameter.BatWindinigsSizeProba[(int)createSize].SizeProbability[i].CategoryMask == m_BaitWindingFishCreateParameter.CoursehCreateParame[courseType].FishCreateParameter[fishId].CategoryMask){
                return m_BaitWindingFishCreateParameter.BatWindinigsSizeProba[(int)createSize].SizeProbability[i].Probability;
    
            }
        }

        // Reached when the fish exists on this course but no size row in this area table carries
        // its CategoryMask.
        Debug.LogError("GetBaitWindingSizeProbability 生成されないはずの魚です:" + fishType);
        return null;
    }


    /// <summary>
    /// 魚の最大サイズを返す
    /// </summary>
    /// <param name="size">サイズ</param>
    /// <returns></returns>
    public float GetBaitWindingMaxSize(FishManager.FishType fishType,float size) {

        int courseType = (int)GameManager.Instance.getCourseType();

        int fishId = -1;

        for (int i = 0; i < m_BaitWindingFishCreateParameter.CoursehCreateParame[courseType].FishCreateParameter.Length; i++) {
            if (m_BaitWindingFishCreateParameter.CoursehCreateParame[courseType].FishCreateParameter[i].FishType == fishType) {
                fishId = i;
                break;
            }
        }

        if (fishId == -1) {
            Debug.LogError("GetBaitWindingMaxSize 魚が存在しません");
            // An unknown fish gets its size back unclamped.
            return size;
        }

        // Clamps into 0..MaxSize: with MaxSize 50, an input of 55 gives 50, and an input of -3
        // gives 0.
        return Mathf.Clamp( size, 0,m_BaitWindingFishCreateParameter.CoursehCreateParame[courseType].FishCreateParameter[fishId].MaxSize);
    }

    /// <summary>
    /// 魚の最大重さを返す
    /// </summary>
    /// <param name="weight">重さ</param>
    /// <returns></returns>
    public float GetBaitWindingMaxWeight(FishManager.FishType fishType, float weight) {

        int courseType = (int)GameManager.Instance.getCourseType();

        int fishId = -1;

        for (int i = 0; i < m_BaitWindingFishCreateParameter.CoursehCreateParame[courseType].FishCreateParameter.Length; i++) {
            if (m_BaitWindingFishCreateParameter.CoursehCreateParame[courseType].FishCreateParameter[i].FishType == fishType) {
                fishId = i;
                break;
            }
        }

        if (fishId == -1) {
            Debug.LogError("GetBaitWindingMaxWeight 魚が存在しません");
            // An unknown fish gets its weight back unclamped.
            return weight;
        }

        // Same clamp as for size: with MaxWeight 8, an input of 9.5 becomes 8.
        return Mathf.Clamp( weight, 0, m_BaitWindingFishCreateParameter.CoursehCreateParame[courseType].FishCreateParameter[fishId].MaxWeight);

    }




}


/// <summary>
/// Pairs a value to match against (DecisionNum) with the value to substitute (LocalizeNum);
/// LocalizeInfoData matches on DecisionNum rounded to an int.
/// </summary>
[Serializable]
public class UnitValueLocalize<T>
{
    [SerializeField, Header("判断基準の数値")]
    private T   m_DecisionNum;
    public T    DecisionNum{get{ return m_DecisionNum; }}

    [SerializeField, Header("変更する数値")]
    private T   m_LocalizeNum;
    public T    LocalizeNum{get{ return m_LocalizeNum; }}
}

/// <summary>
/// Closes the generic type over float so FishLocalize can declare serialized arrays of a concrete,
/// non-generic type.
/// </summary>
[Serializable]
public class UnitValueLocalize_32f : UnitValueLocalize<float>
{}


/// <summary>
/// Two independent lookup tables, one for weight and one for size, each searched linearly by
/// LocalizeInfoData.
/// </summary>
[Serializable]
public class FishLocalize
{
    [SerializeField, Header("重さのローカライズ")]
    private UnitValueLocalize_32f[] m_WaitLocalize;
    public UnitValueLocalize_32f[] WaitLocalize{get{ return m_WaitLocalize; }}

    [SerializeField, Header("サイズのローカライズ")]
    private UnitValueLocalize_32f[] m_SizeLocalize;
    public UnitValueLocalize_32f[] SizeLocalize{get{ return m_SizeLocalize; }}
}
