/*
 * Converts whole-number weights and sizes through the FishLocalize tables, but only when the US
 * English language setting is active; otherwise the input value is returned unchanged as a float.
 */
using UnityEngine;

public class LocalizeInfoData : BaseExcelData
{
    [SerializeField, Header("//=======魚のローカライズ===========//")]
    private FishLocalize    m_FishLocalize;
    public  FishLocalize    FishLocalize{get{ return m_FishLocalize; }}


    public float GetLbsToGlamb(int glamb)
    {
        if (!LanguageManager.Instance.CheckUSAEnglish())
        {
            return glamb;
        }

        for (int i = 0; i < m_FishLocalize.WaitLocalize.Length; i++)
        {
            // The stored key is rounded before comparing, so a DecisionNum of 2.4 matches an input
            // of 2, and the first matching row wins.
            if (Mathf.RoundToInt(m_FishLocalize.WaitLocalize[i].DecisionNum) == glamb)
            {
                return m_FishLocalize.WaitLocalize[i].LocalizeNum;
            }
        }

        // -1 signals a missing row, so callers can tell it apart from a real value.
        Debug.LogError("重量が存在しません:"+glamb+"kg");
        return -1;
    }


    public float GetFtToLength(int length, bool flag = false)
    {
        if (!LanguageManager.Instance.CheckUSAEnglish())
        {
            return length;
        }

        for (int i = 0; i < m_FishLocalize.SizeLocalize.Length; i++)
        {
            // Same rounding match as the weight lookup, but over SizeLocalize.
            if (Mathf.RoundToInt(m_FishLocalize.SizeLocalize[i].DecisionNum) == length)
            {
                return m_FishLocalize.SizeLocalize[i].LocalizeNum;
            }
        }

        Debug.LogError("長さが存在しません:"+length+"cm");
        return -1;
    }


}
