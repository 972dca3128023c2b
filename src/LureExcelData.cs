/*
 * Defines serializable records for lure sinking, segments, prices, actions, line sinking, appeal,
 * recommendations, level growth and appeal corrections. LureExcelData stores one array or object
 * of each kind, replaces them wholesale through its Add methods, and exposes them through its
 * p-prefixed getters. LureAppealPoint keeps one AppealStatus per LureActionName slot and answers
 * action lookups by scanning those slots. Level lookups index lureLevelUpAppeal by lure type and
 * add a fixed step once per level. For hook strength, the result is rounded and clamped to 0..100.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


/// <summary>
/// ルアー沈む系統のデータ
/// </summary>
[System.Serializable]
public class DepthRate
{
    [SerializeField, Header("名前")]
    public string name;

    [SerializeField, Header("最大深度")]
    public float SlowReelingFallLureDepthMax;

    [SerializeField, Header("ルアーの上昇スピード")]
    public float LureUPSpeed;

    [SerializeField, Header("ルアーの下降スピード")]
    public float LureDownSpeed;

    [SerializeField, Header("潜ってアクションを行うか（ｂ）")]
    public bool IsActionDivingLure;

    [SerializeField, Header("潜った後にカメラチェンジをするかどうか（ｂ）")]
    public bool IsDeepAtChange;

    [SerializeField, Header("着水時のアピールポイント")]
    public float SplashDownAppealPoint;

    /// <summary>
    /// Mathf.Lerp clamps time to 0..1, so the result lies between the maximum depth and the maximum
    /// plus SplashDownAppealPoint; for example, a maximum of 2, an appeal of 1 and a time of 0.5
    /// give 2.5.
    /// </summary>
    public float LimitDepthRate( float time )
    {
        return SlowReelingFallLureDepthMax + Mathf.Lerp(0, SplashDownAppealPoint, time);
    }
}

/// <summary>
/// ルアーの各セグメントの情報
/// </summary>
[System.Serializable]
public class LureSegment
{
    [SerializeField, Header("名前")]
    public string name;

    [SerializeField, Header("プラグインのセグメント")]
    public int PluginSegment;

    [SerializeField, Header("セーブデータのセグメント")]
    public int SaveDataSegment;

    [SerializeField, Header("フライ、ルアーの出力順番")]
    public int DisplayNumber;
}

/// <summary>
/// ルアーのその他項目
/// </summary>
[System.Serializable]
public class LureCommon
{
    [SerializeField, Header("名前")]
    public string name;

    [SerializeField, Header("購入金額")]
    public int BuyCoin;
}

/// <summary>
/// アクションパラメーター
/// </summary>
[System.Serializable]
public class ActionParameter
{
    [SerializeField, Header("名前")]
    public string name;

    [SerializeField, Header("左右移動量")]
    public float LeftRightVolume;

    [SerializeField, Header("減速量")]
    public float DecelerationVolume;

    [SerializeField, Header("ポスティングアニメーションがあるかどうか（ｂ）")]
    public bool PosingAnimationEnable;

    [SerializeField, Header("リーリングアニメーションがあるかどうか（ｂ）")]
    public bool ReeringAnimationEnable;
}

/// <summary>
/// ラインのパラメーター
/// </summary>
[System.Serializable]
public class LineParameter
{
    [SerializeField, Header("名前")]
    public string name;

    [SerializeField, Header("Lineの沈む量")]
    public float DeepLine;
}

/// <summary>
/// ルアーのアピールポイント
/// </summary>
[System.Serializable]
public class LureAppealPoint
{
    /// <summary>
    /// The members order the AppealState slots: Reading is slot 0, Action1 to Action4 are slots 4
    /// to 7, and (int)Num is 8.
    /// </summary>
    public enum LureActionName
    {
        Reading,                //==巻物==//

        Pause_Lake,              //=休み(湖用)=//
        Pause_River,             //=休み(川用)=//

        Moving,                  //=移動=//

        Action1,                //=アクション=//
        Action2,                //=アクション=//
        Action3,                //=アクション=//
        Action4,                //=アクション=//

        Num
    }

    [System.Serializable]
    public class AppealStatus
    {
        [SerializeField, Header("名前")]
        public string name;

        [SerializeField, Header("レベル")]
        public int Level;

        [SerializeField, Header("アピール力")]
        public float AppealPower;

        [SerializeField, Header("アピール回数")]
        public int AppealFrequency;

        [SerializeField, Header("フレーム数")]
        public float FrameNumber;

        [SerializeField, Header("総合範囲")]
        public float TotalRange;

        [SerializeField, Header("アクションタイプ")]
        public BassLure.ActionType ActionType;

        [SerializeField, Header("アピール範囲")]
        public float[] AppealRange = new float[4];
    }

    
    [SerializeField, Header("名前")]
    public string   name;

    /// <summary>
    /// The constructor assigns this array again and fills every slot with a fresh AppealStatus, so
    /// no slot starts as null.
    /// </summary>
    [SerializeField, Header("ルアーのアピールステータス")]
    public AppealStatus[] AppealState = new AppealStatus[(int)LureActionName.Num];

    /// <summary>
    /// Five slots, matching the five actions the constructor counts: Reading plus Action1 through
    /// Action4.
    /// </summary>
    public LureActionTypeInfo[] LureActionTypeInfo = new LureActionTypeInfo[5];

    public LureAppealPoint()
    {
        AppealState = new AppealStatus[(int)LureActionName.Num];

        int numCount = 0;

        for (int i = 0; i < (int)LureActionName.Num; i++){
            AppealState[i] = new AppealStatus();


            // Only Reading and Action1..Action4 get an info object, and numCount packs them into
            // indexes 0 to 4 in that order; the Pause and Moving slots get none.
            if( i == (int)LureActionName.Reading
            ||( i >= (int)LureActionName.Action1 && i <= (int)LureActionName.Action4) )
            {
                LureActionTypeInfo[numCount] = new LureActionTypeInfo();
                numCount++;
            }
        }
    }

    /// <summary>
    /// Scans exactly Num slots, so AppealState must hold at least 8 entries; the first slot whose
    /// ActionType matches is returned.
    /// </summary>
    public AppealStatus GetAppealStatusByAction( BassLure.ActionType type)
    {
        for(int i = 0; i < (int)LureActionName.Num; ++i )
        {
            if (this.AppealState[i].ActionType == type)
            {
                return this.AppealState[i];
            }
        }
        Debug.LogError( "アクションが存在していません:" +type.ToString() +" ルアー:" +this.name);
        return null;
    }

    /// <summary>
    /// Returns true when the action's required Level is at or below lv; for example, a slot with
    /// Level 3 allows lv 3 and above, and lv 2 gets false.
    /// </summary>
    public bool isLureActionCommand( int lv, BassLure.ActionType actionType)
    {
        // The debug flag bypasses the level check for every action, including actions this lure
        // does not have.
        if (DebugManager.Instance.DebugParams.ActionLevelSkip)
        {
            return true;
        }

        for (int i = 0; i < (int)LureActionName.Num; i++)
        {
            if (AppealState[i].ActionType == actionType)
            {
                if (AppealState[i].Level <= lv)
                {
                    return true;
                }

                // Only the first slot with the matching type decides; later slots with the same
                // type are never consulted.
                return false;
            }
        }

        // An action type absent from every slot is treated as locked.
        return false;
    }


    /// <summary>
    /// Gives the Level of the first slot with the matching type, or logs an error and returns -1
    /// when none matches.
    /// </summary>
    public int GetReleaseLevel(BassLure.ActionType actionType)
    {
        for (int i = 0; i < (int)LureActionName.Num; i++)
        {
            if (AppealState[i].ActionType == actionType)
            {
               return AppealState[i].Level;
            }
        }

        Debug.LogError("アクションが存在していません:" +actionType.ToString() + " ルアー:" + this.name);
        return -1;
    }
}

/// <summary>
/// ルアーのアクションのタイプごとの情報
/// </summary>
[System.Serializable]
public class LureActionTypeInfo
{
    [SerializeField, Header("アクションタイプ")]
    public BassLure.ActionType ActionType;

    [SerializeField, Header("アクションの画像の名前")]
    public string ActionSpriteName;
}

/// <summary>
/// ルアーのおすすめ度
/// </summary>
[System.Serializable]
public class LureAverage
{
    [SerializeField, Header("名前")]
    public string name;

    [SerializeField, Header("おすすめの季節")]
    public GameManager.Season Season;

    [SerializeField, Header("おすすめの天候")]
    public GameManager.Weather Weather;

    [SerializeField, Header("おすすめの水温")]
    public GameManager.WaterTemperatureType WaterTemperatureType;

    [SerializeField, Header("おすすめの開始時間")]
    public int StartTime;

    [SerializeField, Header("おすすめの終了時間")]
    public int EndTime;

    [SerializeField, Header("おすすめの地域")]
    public string[] Area;
}

/// <summary>
/// レベルによるアピール力のベース
/// </summary>
[System.Serializable]
public class LureLevelUpAppealBase
{
    [SerializeField, Header("ゲージ最大値")]
    public float MaxGage;

    [SerializeField, Header("強化に必要なコイン")]
    public int[] priceCoin;
}

/// <summary>
/// レベルによるアピール力
/// </summary>
[System.Serializable]
public class LureLevelUpAppeal
{
    [System.Serializable]
    public class AppealFluctuationParameter
    {
        [SerializeField, Header("初期値")]
        public float DefaultAppeal;

        [SerializeField, Header("加算値")]
        public float AddAppeal;
    }

    [SerializeField, Header("名前")]
    public string name;

    [SerializeField, Header("各種ルアーの初期値＆加算値(アピール力)")]
    public LureLevelUpAppeal.AppealFluctuationParameter PowerParameter;

    [SerializeField, Header("各種ルアーの初期値＆加算値(アピール範囲)")]
    public LureLevelUpAppeal.AppealFluctuationParameter RangeParameter;

    [SerializeField, Header("各種ルアーのフック強度")]
    public int HookStrangeParameter;

}

/// <summary>
/// ルアーの補正値
/// </summary>
[System.Serializable]
public class AppealCorrection
{
    [System.Serializable]
    public class TemperatureAppealCorrection
    {
        [SerializeField, Header("名前")]
        public string name;

        [SerializeField, Header("補正値")]
        public float Correction;
    }

    [System.Serializable]
    public class LureTemperatureCorrection
    {
        [SerializeField, Header("名前")]
        public string name;

        [SerializeField, Header("水温の補正値")]
        public TemperatureAppealCorrection[] TemperatureCorrection;

        /// <summary>
        /// Replaces the whole temperature array with a copy of the list rather than appending to
        /// it.
        /// </summary>
        public void AddTemperatureAppealCorrection(List<TemperatureAppealCorrection> addlist)
        {
            TemperatureCorrection = addlist.ToArray();
        }
    }

    [SerializeField, Header("季節の補正値")]
    public float SeasonCorrection;

    [SerializeField, Header("天候の補正値")]
    public float WeatherCorrection;

    [SerializeField, Header("時間の補正値")]
    public float TimeCorrection;

    [SerializeField, Header("場所の補正値")]
    public float LocationCorrection;

    [SerializeField, Header("ルアー毎の水温の補正値")]
    public LureTemperatureCorrection[] LureTemperatureCorrections;

    /// <summary>
    /// Like the nested method, this overwrites any existing entries instead of adding to them.
    /// </summary>
    public void AddTemperatureAppealCorrection(List< LureTemperatureCorrection> addlist)
    {
        LureTemperatureCorrections = addlist.ToArray();
    }
}

/// <summary>
/// Stores every lure table, and each Add method swaps in a new array or object, so a second call
/// discards the earlier data.
/// </summary>
public class LureExcelData : BaseExcelData
{
    [SerializeField, Header("====================/ルアーの沈む量情報体/===================")]
    private DepthRate[] depthRate;
    [SerializeField, Header("====================/各フライ,ルアーのセグメント/===================")]
    private LureSegment[] lureSegment;
    [SerializeField, Header("====================/各フライ,ルアーのその他項目/===================")]
    private LureCommon[] lureCommon;
    [SerializeField, Header("====================/ルアーの各アクションパラメーター/===================")]
    private ActionParameter[] actionParameter;
    [SerializeField, Header("====================/ラインの各パラメーター/===================")]
    private LineParameter[] lineParameter;
    [SerializeField, Header("====================/各ルアーのアピールポイント/===================")]
    private LureAppealPoint[] lureAppealPoint;
    [SerializeField, Header("====================/各ルアーのおすすめ度/===================")]
    private LureAverage[] lureAverage;
    [SerializeField, Header("====================/各フライ、ルアーのレベルによるアピール力のベース/===================")]
    private LureLevelUpAppealBase lureLevelUpAppealBase;
    [SerializeField, Header("====================/各フライ、ルアーのレベルによるアピール力/===================")]
    private LureLevelUpAppeal[]   lureLevelUpAppeal;
    [SerializeField, Header("====================/各項目のアピール力の補正値/===================")]
    private AppealCorrection appealCorrection;

    public DepthRate[] pDepthRate { get { return depthRate; } }
    public LureSegment[]  pLureSegment { get { return lureSegment; } }
    public LureCommon[] pLureCommon { get { return lureCommon; } }
    public ActionParameter[] pActionParameter { get { return actionParameter; } }
    public LineParameter[] pLineParameter { get { return lineParameter; } }
    public LureAppealPoint[]  pLureAppealPoint { get { return  lureAppealPoint; } }

    public LureAverage[] pLureAverage { get { return lureAverage; } }

    public LureLevelUpAppealBase pLureLevelUpAppealBase { get {return  lureLevelUpAppealBase ;}}
    public LureLevelUpAppeal[]   pLureLevelUpAppeal { get {return  lureLevelUpAppeal ;}}

    public AppealCorrection pAppealCorrection {get { return appealCorrection; }}


    public void AddDepthRateData(List<DepthRate> addlist)
    {
        depthRate = addlist.ToArray();
    }
    public void AddLureSegment(List<LureSegment> addlist)
    {
        lureSegment = addlist.ToArray();
    }
    public void AddLureCommon(List<LureCommon> addlist)
    {
        lureCommon = addlist.ToArray();
    }


    public void AddActionParameterData(List<ActionParameter> addlist)
    {
        actionParameter =  addlist.ToArray();
    }


    public void AddLineParameterData(List<LineParameter> addlist)
    {
        lineParameter = addlist.ToArray();
    }

    public void AddLureAppealPointData(List<LureAppealPoint> addlist)
    {
        lureAppealPoint = addlist.ToArray();
    }

    public void AddLureAverage(List<LureAverage> addlist)
    {
        lureAverage = addlist.ToArray();
    }

    /// <summary>
    /// Stores the single object passed in, not a list, despite the parameter name.
    /// </summary>
    public void AddLureLevelUpAppealBase(LureLevelUpAppealBase addlist)
    {
        lureLevelUpAppealBase = addlist;
    }

    public void AddLureLevelUpAppeal(List<LureLevelUpAppeal> addlist)
    {
        lureLevelUpAppeal = addlist.ToArray();
    }

    public void AddAppealCorrection(AppealCorrection addlist)
    {
        appealCorrection = addlist;
    }


    /// <summary>
    /// Computes DefaultAppeal + AddAppeal × lv by repeated addition; for example, a default of 10,
    /// a step of 2.5 and lv 4 give 20.
    /// </summary>
    public float GetPowerLevel( int luretype, int lv  = -1 )
    {
        float Default = lureLevelUpAppeal[luretype].PowerParameter.DefaultAppeal;
        float Add = lureLevelUpAppeal[luretype].PowerParameter.AddAppeal;
        float result = Default;

        // lv -1 (the default) means base value only; lv 0 or any other negative value also yields
        // the default, because the loop does not run.
        if (lv != -1)
        {
            for (int i = 0; i < lv; i++)
            {
                result += Add;
            }
        }

        return result;
    }

    /// <summary>
    /// Same growth rule as GetPowerLevel, but over RangeParameter; for example, a default of 3, a
    /// step of 0.5 and lv 2 give 4.
    /// </summary>
    public float GetRangeLevel(int luretype, int lv = -1)
    {
        float Default = lureLevelUpAppeal[luretype].RangeParameter.DefaultAppeal;
        float Add = lureLevelUpAppeal[luretype].RangeParameter.AddAppeal;

        float result = Default;

        if (lv != -1)
        {
            for (int i = 0; i < lv; i++)
            {
                result += Add;
            }
        }

        return result;
    }

    /// <summary>
    /// Starts from the lure's hook strength and adds one ninth of the gap to 100 per level, so by
    /// level 9 the value reaches 100.
    /// </summary>
    public int GetHookLevel(int luretype, int lv = -1)
    {
        int Base= lureLevelUpAppeal[luretype].HookStrangeParameter;
        // For a base of 40, Correction is (100 - 40) / 9 ≈ 6.667 per level.
        float Correction = (float)(100- lureLevelUpAppeal[luretype].HookStrangeParameter)/ 9.0f;

        float resultCorrection = 0;
        int result = Base;

        if (lv != -1)
        {
            for (int i = 0; i < lv; i++)
            {
                resultCorrection += Correction;

            }
        }

        // Rounding happens once after summing, so with a base of 40 and lv 3, 20.0 is added and
        // the result is 60.
        result += Mathf.RoundToInt(resultCorrection);

        // Keeps the result within 0..100, which matters for levels above 9 or a base outside that
        // range.
        result = Mathf.Clamp(result, 0, 100);

        return result;
    }

}
