/*
 * Holds casting and player status tuning in a serialized asset. Casting values and some status
 * values are returned as stored, while GetEXPCorrection and GetAttackParameter derive a value from
 * the player's level using the status settings.
 */
using UnityEngine;

public class PlayerSettingParameter : ScriptableObject {
    /// <summary>
    /// Backs the five casting properties; both angle fields are limited to 0 to 360 in the
    /// Inspector.
    /// </summary>
    [Header("/---------キャスティング時のパラメーター----------/")]	
	[SerializeField]private CastingParameter m_CastingParameter;

    /// <summary>
    /// Feeds the level-based experience factor and the attack calculation below, plus the jump
    /// attack correction, which is returned as stored.
    /// </summary>
    [Header("/---------プレイヤーのステータスに関わるパラメーター----------/")]
    [SerializeField]
    private StatusParameter m_StatusParameter;

    [System.Serializable]
    private class CastingParameter
    {
        [Header("キャスティングの最大アングル")]
        [Range(0, 360)]
        public float MaxCastingAngle;

        [Header("ランダムで変わるキャスティングの最大アングル")]
        [Range(0, 360)]
        public float RandomMaxCastingAngle;

        [Header("最大移動スピード")]
        public float MaxCastingMoveSpeed;

        [Header("キャスト時の放出待機時間")]
        public float CastHoldTime;

        [Header("キャスティング時のボートに対する相対座標")]
        public Vector3 CastingLocalPosition;
    }

    [System.Serializable]
    private class StatusParameter
    {
        [Header("補正値を入れる最大レベル")]
        public int EXPCorrectionLevel;
        
        [Header("次のレベルの補正値")]
        public float EXPCorrectionVolume;

        [Header("攻撃力の基本値")]
        public int DefaultAttackParameter;

        [Header("攻撃力の最大値")]
        public int MaxAttackParameter;

        [Header("攻撃力の追加補正値")]
        public int AddAttackParameter;

        [Header("～Lvまでの攻撃力の追加補正値")]
        public int LvAddAttackParameter;

        [Header("～Lvまでの攻撃力の追加補正値判定値(Lv)")]
        public int AddAttackParameter_DecisionLv;

        [Header("ジャンプ時の攻撃力補正")]
        public float AttackParameterJumpCorrection;
    }

    public float MaxCastingAngle{
    	get{
    		return m_CastingParameter.MaxCastingAngle;
    	}
    }

    public float RandomMaxCastingAngle {
        get {
            return m_CastingParameter.RandomMaxCastingAngle;
        }
    }

    public float MaxCastingMoveSpeed{
    	get{
    		return m_CastingParameter.MaxCastingMoveSpeed;
    	}
    }

    public float CastHoldTime {
    	get {
    		return m_CastingParameter.CastHoldTime;
    	}
    }

    public Vector3 CastingLocalPosition {
    	get {
    		return m_CastingParameter.CastingLocalPosition;
    	}
    }

    public int EXPCorrectionLevel {
        get { return m_StatusParameter.EXPCorrectionLevel; }
    }

    public float EXPCorrectionVolume {
        get { return m_StatusParameter.EXPCorrectionVolume; }
    }

    public float AttackParameterJumpCorrection {
        get { return m_StatusParameter.AttackParameterJumpCorrection; }
    }

    /// <summary>
    /// 取得経験値の補正値を返す
    /// </summary>
    public float GetEXPCorrection(int Lv)
    {
        // Levels up to and including EXPCorrectionLevel get EXPCorrectionVolume, and higher levels
        // get a neutral 1.0. Example: cap 10 and volume 1.5 give 1.5 at Lv 10 and 1.0 at Lv 11.
        return Lv <= m_StatusParameter.EXPCorrectionLevel ? 
            m_StatusParameter.EXPCorrectionVolume : 
            1.0f;
    }

    /// <summary>
    /// 攻撃力を返す関数
    /// </summary>
    /// <param name="Lv">現在のレベル(レベル本題)</param>
    public int GetAttackParameter(int Lv)
    {
        // With Lv 0 or negative the loop never runs and the base value comes back without any
        // clamping.
        int Att = m_StatusParameter.DefaultAttackParameter;
        for (int i = 0; i < Lv ; i++) {
            // Each increment is chosen by the level it adds: LvAddAttackParameter while that
            // level is below AddAttackParameter_DecisionLv, otherwise AddAttackParameter.
            // With base 10, +3 for each of the first 10 levels and +2 after, Lv 9 gives 37 and
            // Lv 10 gives 40.
            Att += (i <= m_StatusParameter.AddAttackParameter_DecisionLv - 1) ?
                m_StatusParameter.LvAddAttackParameter :
                m_StatusParameter.AddAttackParameter;

            // Once the running total reaches the maximum it is clamped to 0..MaxAttackParameter
            // and returned at once, skipping the remaining levels. Example: base 10, +3 per level,
            // maximum 38: the tenth step reaches 40, so 38 is returned.
            if (Att >= m_StatusParameter.MaxAttackParameter)
            {
                return Mathf.RoundToInt(Mathf.Clamp(Att, 0, m_StatusParameter.MaxAttackParameter));
            }
        }

        // Reached only when the total stayed below MaxAttackParameter for every level.
        return Att;
    }
}
