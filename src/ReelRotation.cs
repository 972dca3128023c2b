/*
 * Runs the reel button in a fish fight. Start subscribes TouchDownEvent and TouchUpEvent to the
 * tk2dButton. Update counts how long the button is held and calls TouchingDownEvent again each
 * time the count passes mIsTouchFlagTimeMax. Each reel action grades where the fish sits inside
 * nested boxes around the hit frame (perfect, then great, then good, else bad), then updates the
 * combo, wound distance and retrieve speed, and damages the fish. Update also drives the emission
 * effect and grows or shrinks the TackleManager gauge. mIsReelInStart, mReelInStartDist and
 * mWindingDistance carry a reel-in from the touch handlers to Update, which ends it once the fish
 * has come in by the wound distance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.ObjectModel;

//====================================================================================================
/*!
@brief	リール処理
*/
//====================================================================================================
public class ReelRotation : MonoBehaviour
{
    //====================================================================================================
    /*!
	    @brief	定数宣言
    */
    //====================================================================================================

    //リールをかけた時のエフェクトを表示する時間
    private const float AutoReelInEmissionTime = 0.3f;

    //リールをかけた時のエフェクトを表示する時間タイマー
    private float mAutoReelInEmissionTimer;

    //リールをかけた時のエフェクトを表示する時間の管理フラグ
    private bool mIsReelInGUIEmission;

    //リールGUIエミッション
    [SerializeField]
    private GameObject m_Emission = default;

    //HitBoxコリジョン
    [SerializeField]
    private HitBoxCollision m_HitBoxCollision = default;

    //水中カメラ取得用
    [SerializeField]
    private GameObject m_UnderWaterFightCamera = default;

    //HitFrameのTransform取得用
    [SerializeField]
    private Transform m_HitFrame = default;

    //オートリールして時の回転の度合い
    private const float AutoReelRotation = 360.0f;

    //オートリールの半径
    private float radius;

    //基準値
    private const float ReferenceValue = 2.0f;

    //リールを回し始める時のフラグ
    private bool mIsReelInStart;

    //リールを回し始める時の魚Gaugeとの距離
    private float mReelInStartDist;

    //魚のクロス積
    private Vector3 mFishCross;

    //自動リールのフラグ
    private bool mIsAutoReelIn;

    //CommonGUIの取得用
    [SerializeField]
    private CommonGUI mCommonGUI;

    //ボタンを押してるとき継続を判定するフラグ
    private bool mIsTouchFlag;

    //ボタンを押したとき1回を判定するフラグ
    private bool mIsOneTouchFlag;
    /// <summary>
    /// Remaining one-touch time in seconds. TouchDownEvent sets it to a random value, and Update
    /// counts it down while the button is not held. While it is above zero and mIsOneTouchFlag is
    /// set, the emission stays lit.
    /// </summary>
    private float mOneTouchTime;

    //ボタンを押している時間
    private float mIsTouchFlagTime;

    //ボタンを押している時間最大
    [SerializeField]
    private float mIsTouchFlagTimeMax;

    //連打してフラグを判定する前のフラグ
    private bool mRepeatedFlag;

    //連打してフラグを判定する前のタイマー
    private float mRepeatedWaitTime;
    /// <summary>
    /// Cached in Start and switched by RodCollisionSetActive, so it is null until Start has run.
    /// </summary>
    private UnityEngine.BoxCollider mButtonCollider;

    /// <summary>
    /// リールボタンに触れているかを判定する
    /// 触れているときはTrueを返す
    /// </summary>
    public bool IsReelTouch;

    /// <summary>
    /// ダメージUI
    /// </summary>
    [SerializeField]
    [Header("ダメージUI")]
    private ScaleBouncingAnimation m_DamageUI = default;

    /// <summary>
    /// ダメージ数テキスト
    /// </summary>
    [SerializeField]
    [Header("ダメージ数テキスト")]
    private UnityEngine.UI.Text m_DamageText = default;

    /// <summary>
    /// アタックレベル数
    /// </summary>
    [Header("アタックレベル数")]
    [SerializeField]
    private UnityEngine.UI.Text m_AttackLevelNum = default;

    /// <summary>
    /// アタックレベルUI
    /// </summary>
    [Header("アタックレベルUI")]
    [SerializeField]
    private UnityEngine.UI.Text m_AttackLevelUI = default;

    /// <summary>
    /// ダメージテキスト
    /// </summary>
    [SerializeField]
    [Header("ダメージテキスト")]
    private UnityEngine.UI.Text m_DamageTextText = default;

    //回転スピード
    [SerializeField]
    float rotationSpeed = 1.0f;

    //角度
    float angle = Mathf.PI / 2.0f;

    //インデックス
    int touchIndex = -1;

    //所持ロッドの現状質量に沿って動かす質量補正値
    private float mWeightCorrect = 1.0f;

    // 体力によって動かす速度を調整する変数
    private float mStaminaCorrct = 1.0f;

    //評価して動かす速度
    private float mEvaluationCorrct = 1.0f;

    //オートリール中の巻き取り距離
    private float mWindingDistance = 1.0f;

    //魚がゲージ外に出たときのフラグ
    private bool mIsFishOutRange = true;

    /// <summary>リールを回した時の評価</summary>
    public enum Evaluation
    {
        /// <summary>
        /// The order of these values is the order in which the zones are tested, from the tightest
        /// box outward. Their int values (0 to 3) index Bass3Define.WidthRange, HeightRange and
        /// EvaluationTbl, and TapEvaluation_Decision. Num (4) bounds the grading loops, and index 3
        /// is the bad fallback.
        /// </summary>
        perfect,
        great,
        good,
        bad,
        Num			//個数取得用
    };

    /// <summary>コンボの割合帯</summary>
    public static readonly ReadOnlyCollection<float> ComboAdjustTbl =  Array.AsReadOnly(new float[] { 3.0f, 3.5f, 4.0f });


    //====================================================================================================
    /*!
	    @brief	初期化
	    @param	[none]
	    @return	[none]
    */
    //====================================================================================================
    private void Start()
    {
        // Half the sprite's width, taken from its bounds.
        radius = gameObject.GetComponent<tk2dSprite>().GetBounds().size.x / 2.0f;
        tk2dButton ButtonSprite = gameObject.GetComponent<tk2dButton>();
        // Taps and releases reach this class only through these button events. The hold repeat is
        // generated in Update from mIsTouchFlag.
        ButtonSprite.ButtonDownEvent += TouchDownEvent;
        ButtonSprite.ButtonUpEvent += TouchUpEvent;
        mButtonCollider = gameObject.GetComponent<BoxCollider>();

        bool l_flag = Singleton<TackleManager>.IsCreateAlive;
    }

    //====================================================================================================
    /*!
	    @brief	リールした時の初期化
	    @param	[none]
	    @return	[none]
    */
    //====================================================================================================
    private void OnEnable()
    {
        // The reset runs only when a player exists. With no player, the reel flags keep the values
        // they had before the disable.
        if (Singleton<PlayerManager>.Instance.Player)
        {
            Singleton<PlayerManager>.Instance.Player.ReelIn = false;
            mIsReelInStart = false;
            // Multi-touch is turned on so the reel button can be pressed while another finger is
            // down.
            Input.multiTouchEnabled = true;
            IsReelTouch = false;
            // Any damage popup left over from the last fight is hidden.
            m_DamageUI.gameObject.SetActive(false);
            mIsOneTouchFlag = false;
            mOneTouchTime = 0;
        }

        bool l_flag = Singleton<TackleManager>.IsCreateAlive;
    }

    //====================================================================================================
    /*!
	    @brief	削除のタイミング
	    @param	[none]
	    @return	[none]
    */
    //====================================================================================================
    private void OnDisable()
    {
        // Clears the touch flag so other code does not read a stale touch while this object is
        // inactive.
        IsReelTouch = false;
    }


    //====================================================================================================
    /*!
	    @brief	更新
	    @param	[none]
	    @return	[none]
    */
    //====================================================================================================
    private void Update()
    {
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
        {
            if (Singleton<InGameGUIManager>.Instance.IsFishOnMessageEnd)
            {
                // CameraPos stays at (0,0,0) when there is no fight fish or the camera object has
                // no Camera. The check below then passes only if the box includes the origin.
                Vector3 CameraPos = Vector3.zero;
                if (Singleton<FishManager>.Instance.FightFish && m_UnderWaterFightCamera.GetComponent<Camera>())
                {
                    CameraPos = m_UnderWaterFightCamera.GetComponent<Camera>().WorldToViewportPoint(Singleton<FishManager>.Instance.FightFish.transform.position);
                }

                // Row 0 (perfect) is used, with columns d and d+1 as min and max. The box is not
                // moved to the hit frame here, only scaled by ReelBoxRangeRate.
                int c = 0;
                int d = 0;
                float perfectRag_WidthMin = 0;
                float perfectRag_WidthMax = 0;
                float perfectRag_HeightMin = 0;
                float perfectRag_HeightMax = 0;
                if (Singleton<ItemManager>.Instance.FlagCheckNum(6)) 
                {
                    perfectRag_WidthMin = Bass3Define.WidthRange[c, d] * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                    perfectRag_WidthMax = Bass3Define.WidthRange[c, d + 1] * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                    perfectRag_HeightMin = Bass3Define.HeightRange[c, d] * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                    perfectRag_HeightMax = Bass3Define.HeightRange[c, d+1] * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                }
                else
                {
                    perfectRag_WidthMin = Bass3Define.WidthRange[c, d] * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                    perfectRag_WidthMax = Bass3Define.WidthRange[c, d + 1] * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                    perfectRag_HeightMin = Bass3Define.HeightRange[c, d] * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                    perfectRag_HeightMax = Bass3Define.HeightRange[c, d + 1] * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                }


                // The bounds are inclusive. This class only ever sets IsPerfect to true here and
                // never clears it.
                if (perfectRag_WidthMin <= CameraPos.x && perfectRag_WidthMax >= CameraPos.x && perfectRag_HeightMin <= CameraPos.y && perfectRag_HeightMax >= CameraPos.y)
                {
                    Singleton<InGameGUIManager>.Instance.IsPerfect = true;
                }
            }
        }
        // Fish inside the hit box and no reel running: the emission timer restarts only on the
        // first such frame, so it measures time since the fish entered.
        if (m_HitBoxCollision.isHitBox() && !mIsReelInStart)
        {
            if (!mIsReelInGUIEmission)
            {
                mAutoReelInEmissionTimer = 0.0f;
                mIsReelInGUIEmission = true;
            }
            m_Emission.SetActive(true);
            mAutoReelInEmissionTimer += Time.deltaTime;
        }
        else if (!m_HitBoxCollision.isHitBox() && !mIsReelInStart)
        {
            // The timer keeps running after the fish leaves, so the effect goes off 0.3 s after
            // entry. Example: entry at t=0 and exit at t=0.1 means the effect hides at t=0.3.
            if (mAutoReelInEmissionTimer >= AutoReelInEmissionTime)
            {
                m_Emission.SetActive(false);
                mIsAutoReelIn = false;
            }
            // Outside the box with no reel running, the player is never reeling.
            Singleton<PlayerManager>.Instance.Player.ReelIn = false;
            mIsReelInGUIEmission = false;
            mAutoReelInEmissionTimer += Time.deltaTime;
        }
        else
        {
            // From here a reel is running (mIsReelInStart). This first part handles the case where
            // the player is not currently reeling in.
            if (!Singleton<PlayerManager>.Instance.Player.ReelIn)
            {
                //リールがかかってないとき
                if (m_HitBoxCollision.isHitBox() && mIsFishOutRange)
                {
                    m_Emission.SetActive(true);
                }
                if (!m_HitBoxCollision.isHitBox())
                {
                    //リールを止めて当たったフレームから出たとき 
                    if (mIsReelInStart)
                    {
                        mIsReelInStart = false;
                    }

                    mIsFishOutRange = true;
                    m_Emission.SetActive(false);
                }
            }//リールがかかっている時
            else if (mReelInStartDist - mWindingDistance >= mCommonGUI.FishDistance)
            {
                mIsFishOutRange = false;
                Singleton<PlayerManager>.Instance.Player.ReelIn = false;
                mIsReelInStart = false;
                m_Emission.SetActive(false);
            }
            // Cleared whenever the fish is outside the hit box or the player is reeling.
            if (!m_HitBoxCollision.isHitBox() || Singleton<PlayerManager>.Instance.Player.ReelIn)
            {
                mIsAutoReelIn = false;
            }
        }

        //魚のクロス積取得
        if (Singleton<FishManager>.Instance.getFightFishRoot())
        {
            // Vector from the underwater camera to the fish. Its cross product with the camera's
            // forward direction shows which side of the view axis the fish is on.
            Vector3 fishPos = Singleton<FishManager>.Instance.getFightFishRoot().transform.position - m_UnderWaterFightCamera.transform.position;
            mFishCross = Vector3.Cross(m_UnderWaterFightCamera.transform.forward, fishPos);
        }

        //ワンタッチフラグ
        if (!Singleton<LightningEffectManager>.Instance.IsLightningLineEnabled && mIsOneTouchFlag)
        {
            Singleton<PlayerManager>.Instance.Player.ReelIn = false;
            mIsOneTouchFlag = false;
            mOneTouchTime = 0f;
        }
        else if (mOneTouchTime > 0 && mIsOneTouchFlag)
        {
            m_Emission.SetActive(true);
        }

        if (mIsTouchFlag == true)
        {
            // Hold time is counted at 30 units per second. Example: with mIsTouchFlagTimeMax at
            // 15, TouchingDownEvent fires about every 0.5 s while the button is held.
            mIsTouchFlagTime += 30.0f * Time.deltaTime;
        }
        else
        {
            mIsTouchFlagTime = 0.0f;

            //すぐにタップ処理の停止
            if (mIsOneTouchFlag)
            {
                // At max tension, once the remaining time is at or above the decision value, it is
                // multiplied by the correction. This repeats every frame the condition holds.
                if (Singleton<FishManager>.Instance.FightFishGameObject.IsNowMaxTension && (mOneTouchTime >= Singleton<DefineTable>.Instance.GameParame.FightControl_MaxTensionOnRetrieveTimeDecision))
                {
                    mOneTouchTime *= Singleton<DefineTable>.Instance.GameParame.FightControl_MaxTensionOnRetrieveTimeCorrection;
                }

                mOneTouchTime -= Time.deltaTime;
            }
            else
            {
                // With no one-touch pending, releasing the button turns off both the effect and
                // the touch state.
                m_Emission.SetActive(false);
                IsReelTouch = false;
            }
        }

        // Consumes the fight-end request and cancels the hold.
        if (Singleton<InGameGUIManager>.Instance.FightEndTouchFlag && mIsTouchFlag == true)
        {
            Singleton<InGameGUIManager>.Instance.FightEndTouchFlag = false;
            mIsTouchFlag = false;
            mIsTouchFlagTime = 0.0f;
        }

        if (mIsTouchFlagTime > mIsTouchFlagTimeMax)
        {
            // The counter resets after each call, so the hold keeps firing repeatedly rather than
            // once.
            TouchingDownEvent();
            mIsTouchFlagTime = 0.0f;
        }


        //連打して可能フラグを判定する
        if (mRepeatedFlag == true)
        {
            // Repeat lockout: while mRepeatedFlag is set, TouchDownEvent does not start a reel. It
            // clears after RepeatedWaitTimeMax, counted in the same 30-per-second units.
            mRepeatedWaitTime += 30.0f * Time.deltaTime;
            if (mRepeatedWaitTime >= Bass3Define.RepeatedWaitTimeMax)
            {
                mRepeatedFlag = false;
                mRepeatedWaitTime = 0.0f;
            }
        }

        // An external request to stop the hold, consumed here.
        if (Singleton<GameManager>.Instance.TouchingReelButtonFlag)
        {
            Singleton<GameManager>.Instance.TouchingReelButtonFlag = false;
            mIsTouchFlag = false;
            mIsTouchFlagTime = 0.0f;
        }


        // The gauge logic below needs TackleManager and is skipped when it does not exist.
        if (!Singleton<TackleManager>.IsAlive)
        {
            return;
        }

        // The gauge rises while the fish is in the hit box and falls outside it. It is frozen
        // during a fish jump or while the lightning line is shown.
        if (!Singleton<FishManager>.Instance.IsJump && !Singleton<LightningEffectManager>.Instance.IsLightningLineEnabled)
        {
            if (m_HitBoxCollision.isHitBox())
            {
                Singleton<TackleManager>.Instance.AddElektelVolume();
            }
            else
            {
                Singleton<TackleManager>.Instance.SubElektelVolume();
            }
        }
    }



    /// <summary>押し続けているイベント</summary>
    public void TouchingDownEvent()
    {
        // A repeated reel from holding replaces any pending one-touch.
        mIsOneTouchFlag = false;
        mOneTouchTime = 0;

        // A fish with exactly zero life takes no further reel action.
        if (Singleton<FishManager>.Instance.FightFishGameObject && Singleton<FishManager>.Instance.FightFishGameObject.FishCurrentLife == 0)
        {
            return;
        }

        // Only the first action of a reel records the start distance and resets the winding. Later
        // actions add to it.
        if (!mIsReelInStart)
        {
            mReelInStartDist = mCommonGUI.FishDistance;
            mWindingDistance = 0;
        }

        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
        {
            if (!Singleton<InGameGUIManager>.Instance.IsReelIn)
            {
                Singleton<InGameGUIManager>.Instance.IsReelIn = true;
            }
        }

        mIsReelInStart = true;
        m_Emission.SetActive(true);
        // Without a fight fish that has a Fish component, only the reel flags and effect above are
        // changed.
        if (Singleton<FishManager>.Instance.FightFish && Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>())
        {
            Fish p_fish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
            // While the fish is in its escape-deep move, the player is not set to reel in, but
            // grading and damage still run.
            if (p_fish.NowFightStatus() != Fish.MoveSelectSubPhase.MoveEscapeDeepTargetMove)
            {
                Singleton<PlayerManager>.Instance.Player.ReelIn = true;
            }

            //魚の移動による釣り上げスピード変更
            float FishLifeRate = p_fish.FishCurrentLife / p_fish.FishMaxtLife;
            float ReelInSpeed = Singleton<DefineTable>.Instance.GameParame.Line_FightRetrieveSpeed;	//リールの速度
            // Retrieve speed uses the small correction only while the corrected distance meter is
            // below the decision value and the fish has more than 80% of its life. Otherwise it
            // uses 1.
            float FishCorrectionDistanceMeterd = Singleton<InGameGUIManager>.Instance.m_CommonGUI.FishCorrectionDistanceMeter < Singleton<DefineTable>.Instance.GameParame.Line_FightSmallRetrieveSpeedDecision 
                                              && FishLifeRate > 0.8f ? Singleton<DefineTable>.Instance.GameParame.Line_FightSmallRetrieveSpeedCorrection : 1;

            //所持ロッドの設定質量に沿って動かす速度を決める
            mWeightCorrect = Singleton<FishManager>.Instance.FishExcelData.GetFishWeightSubLineCorrection(p_fish.Weight);

            //魚の体力によって動かす速度の補正
            float life = p_fish.FishCurrentLife / p_fish.FishMaxtLife;
            // The stamina and weight factors are stored in fields and reused in the winding
            // formula below.
            mStaminaCorrct = Singleton<FishManager>.Instance.FishExcelData.GetFishLifeSubLineCorrection(p_fish.FishCurrentLife, p_fish.FishMaxtLife);
            Vector3 CameraPos = Vector3.zero;
            if (Singleton<FishManager>.Instance.FightFish && m_UnderWaterFightCamera.GetComponent<Camera>())
            {
                CameraPos = m_UnderWaterFightCamera.GetComponent<Camera>().WorldToViewportPoint(Singleton<FishManager>.Instance.FightFish.transform.position);
            }
            int c = 0;

            // During a rampage no zone test runs. The grade is bad unless debug-perfect is on, in
            // which case c stays 0 and counts as perfect.
            if (Singleton<FishManager>.Instance.IsRampageFlag())
            {

                if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.debugReelParfect)
                {
                    //評価を表示
                    string Str = ReelRotation.Evaluation.perfect.ToString();
                    Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw(Str);

                    // 評価による動く速度を変更
                    mEvaluationCorrct = Bass3Define.EvaluationTbl[(int)ReelRotation.Evaluation.perfect];
                }
                else
                {
                    c = (int)ReelRotation.Evaluation.bad;
                    //評価を表示
                    Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw("bad");

                    //評価による動く速度を変更
                    mEvaluationCorrct = Bass3Define.EvaluationTbl[c];
                }

            }
            else
            {
                float widthMin = 0;
                float widthMax = 0;
                float heightMin = 0;
                float heightMax = 0;
                c = 0;
                // Tests the boxes in the order perfect, great, good, and the first box containing
                // the fish wins. Reaching c==3 means none matched, so the grade is bad.
                for (; c < (int)ReelRotation.Evaluation.Num; c++)
                {
                    if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.debugReelParfect)
                    {
                        //評価を表示
                        string Str = ReelRotation.Evaluation.perfect.ToString();
                        Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw(Str);

                        // 評価による動く速度を変更
                        mEvaluationCorrct = Bass3Define.EvaluationTbl[(int)ReelRotation.Evaluation.perfect];
                        break;
                    }
                    if (c == 3)
                    {
                        //評価を表示
                        Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw("bad");

                        //評価による動く速度を変更
                        mEvaluationCorrct = Bass3Define.EvaluationTbl[c];
                        break;
                    }
                    // Hit frame position in the GUI camera's viewport. The boxes are centered on
                    // it.
                    Vector3 l_Pos = Singleton<GameManager>.Instance.GUICamera.WorldToViewportPoint(m_HitFrame.transform.position);
                    // The attack frame correction applies only while the fish's attack mask is
                    // active and ReelBoxRate is at least 1.
                    float Correction = (Singleton<FishManager>.Instance.FightFishGameObject.AttackMaskActive && Singleton<FishManager>.Instance.ReelBoxRate >= 1.0f) ? Singleton<DefineTable>.Instance.GameParame.FightControl_AttackFrameCorrection : 1.0f;

                    widthMin = Bass3Define.WidthRange[c, 0] * Correction;
                    widthMax = Bass3Define.WidthRange[c, 1] * Correction;
                    heightMin = Bass3Define.HeightRange[c, 0] * Correction;
                    heightMax = Bass3Define.HeightRange[c, 1] * Correction;

                    // The table width is scaled by ReelBoxRate, centered at 0.5, shifted by the
                    // hit frame's offset from center, then scaled by ReelBoxRangeRate. Example:
                    // 0.4 to 0.6 with a rate of 1.5 gives a range of 0.3, so 0.35 to 0.65. A hit
                    // frame at x 0.6 moves it to 0.45 to 0.75.
                    float widthRange = widthMax - widthMin;
                    float heightRange = heightMax - heightMin;

                    widthRange *= Singleton<FishManager>.Instance.ReelBoxRate;
                    widthMin = 0.5f - widthRange * 0.5f;
                    widthMax = 0.5f + widthRange * 0.5f;

                    heightRange *= Singleton<FishManager>.Instance.ReelBoxRate;
                    heightMin = 0.5f - heightRange * 0.5f;
                    heightMax = 0.5f + heightRange * 0.5f;
                    widthMin = (widthMin + (l_Pos.x - 0.5f)) * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                    widthMax = (widthMax + (l_Pos.x - 0.5f)) * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                    heightMin = (heightMin + (l_Pos.y - 0.5f)) * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                    heightMax = (heightMax + (l_Pos.y - 0.5f)) * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                    // The fish's position in the underwater camera's viewport is tested against
                    // this box from the GUI viewport. Both are in 0 to 1 viewport space, and the
                    // bounds are inclusive.
                    if (widthMin <= CameraPos.x && widthMax >= CameraPos.x && heightMin <= CameraPos.y && heightMax >= CameraPos.y)
                    {
                        //評価を表示
                        string Str = Enum.ToObject(typeof(Evaluation), c).ToString();
                        Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw(Str);

                        //評価による動く速度を変更
                        mEvaluationCorrct = Bass3Define.EvaluationTbl[c];
                        break;
                    }
                }
            }

            // Example: speed 1, stamina 0.8, weight 1, small 1 and evaluation 1.5 add 1.2. Update
            // compares the total against the drop in FishDistance.
            mWindingDistance += ReelInSpeed * mStaminaCorrct * mWeightCorrect * FishCorrectionDistanceMeterd * mEvaluationCorrct;

            // Only a perfect grade extends the combo. Every other grade, including debug-free bad,
            // resets it.
            if (c == (int)ReelRotation.Evaluation.perfect)
            {
                //パーフェクト
                Singleton<PlayerManager>.Instance.AddCombo();    //コンボをカウントする
            }
            else
            {
                Singleton<PlayerManager>.Instance.ResetCombo();  //コンボをリセット
            }


            //コンボ数ごとにゲージ増加補正
            int p_combo = Singleton<PlayerManager>.Instance.ComboNum - 1;
            float ComboRatio = 1.0f;
            if (p_combo >= 1 && p_combo <= 4)
            {
                ComboRatio = ComboAdjustTbl[0];
            }
            else if (p_combo >= 5 && p_combo <= 9)
            {
                ComboRatio = ComboAdjustTbl[1];
            }
            else if (p_combo >= 10)
            {
                ComboRatio = ComboAdjustTbl[2];
            }

            //色々設定
            Singleton<PlayerManager>.Instance.Player.TapRetrieveSpeedCorrection = Singleton<FishManager>.Instance.FishExcelData.FishFightParame.TapEvaluation_Decision[c].ReelInSpeedCorrection;

            // A bad grade empties the gauge and deals no damage.
            if (c == (int)ReelRotation.Evaluation.bad)
            {
                //防御行動中に今の行動を
                Singleton<TackleManager>.Instance.NowElektelVolume = 0;
                return;
            }

            // In this method the lightning action runs before the fish's attack is cancelled.
            Singleton<LightningEffectManager>.Instance.Action();

            //防御行動中だったら魚の防御を解除して、ゲージを表示させる
            if (c != (int)ReelRotation.Evaluation.bad && p_fish.AttackMaskActive)
            {
                p_fish.SetFightStatus(Fish.MoveSelectSubPhase.AttackCancel);
                Singleton<FishManager>.Instance.DefenseDisplay();
            }

            //リールを回したら、ダメージゲージが増えてダメージ処理
            float damageCorrection = Singleton<FishManager>.Instance.FishExcelData.FishFightParame.TapEvaluation_Decision[c].DamageCorrection;             //タップ評価補正値
            float rodPower = Singleton<TackleManager>.Instance.RodPower;          //ロッド剛性の補正
            float rankCorrection = Bass3Define.PlayerRankDamageRate[(int)Singleton<GameManager>.Instance.PlayerData.PlayerRank, (int)p_fish.SizeType];    //プレイヤーランク補正
            float tutorialDamageCollectionRate = Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial ? 2.0f : 1.0f;   //チュートリアル補正
            float comboPower = p_combo * Singleton<FishManager>.Instance.FishExcelData.GetComboDamageRate(p_combo);                             //コンボによる補正
            float reelAttackGaugeCorrection = Singleton<FishManager>.Instance.FishExcelData.GetPlayerAttackGaugeCorrection(Singleton<TackleManager>.Instance.ElektelVolumeRate);     //ゲージの長さによる補正
            float playerRankSubjectCorrection = Singleton<FishManager>.Instance.FishExcelData.GetPlayerRankSizeCorrection(p_fish.SizeType, Singleton<GameManager>.Instance.PlayerRank);  //魚と自分のランク差による補正
            //ダメージ量計算
            float Damage = (Singleton<PlayerManager>.Instance.AttackState * reelAttackGaugeCorrection) * Utility.Random(0.8f, 1.2f) * playerRankSubjectCorrection;
            //UI
            DamageUIActive(-Damage);

            // Life is reduced by the damage directly.
            p_fish.FishCurrentLife -= Damage;

            //防御行動中に今の行動を
            Singleton<TackleManager>.Instance.NowElektelVolume = 0;
        }
    }

    //====================================================================================================
    /*!
	    @brief	タッチ開始
	    @param	[none]
	    @return	[none]
    */
    //====================================================================================================
    public void TouchDownEvent(tk2dButton source)
    {
        // Taps are ignored while a one-touch is still pending.
        if (mIsOneTouchFlag)
        {
            return;
        }

        IsReelTouch = true;
        // Each accepted tap gets a fresh random one-touch duration between the table's min and
        // max.
        mOneTouchTime = Utility.Random(Singleton<DefineTable>.Instance.GameParame.FightControl_m_OnRetrieveTime_Min, Singleton<DefineTable>.Instance.GameParame.FightControl_m_OnRetrieveTime_Max);

        // During the repeat lockout the touch is recorded, but no reel action starts.
        if (mRepeatedFlag)
        {
            return;
        }


        // Starts the hold count, marks a pending one-touch and begins the repeat lockout.
        mIsTouchFlag = true;
        mIsOneTouchFlag = true;
        mRepeatedFlag = true;
        Debug.Log("----ReelTouchEventStart----");


        // As in TouchingDownEvent, only the first action of a reel captures the start distance.
        if (!mIsReelInStart)
        {
            mReelInStartDist = mCommonGUI.FishDistance;
            mWindingDistance = 0;
        }

        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
        {
            if (!Singleton<InGameGUIManager>.Instance.IsReelIn)
            {
                Singleton<InGameGUIManager>.Instance.IsReelIn = true;
            }
        }

        mIsReelInStart = true;
        m_Emission.SetActive(true);
        if (Singleton<FishManager>.Instance.FightFish && Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>())
        {
            Fish fish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
            // 魚がすぐに離れていく状態を除外
            if (fish.NowFightStatus() != Fish.MoveSelectSubPhase.MoveEscapeDeepTargetMove)
            {
                // The player is not set to reel in while the fish is in its escape-deep move.
                Singleton<PlayerManager>.Instance.Player.ReelIn = true;
            }

            //魚の移動による釣り上げスピード変更
            float FishLifeRate = fish.FishCurrentLife / fish.FishMaxtLife;
            float ReelInSpeed = Singleton<DefineTable>.Instance.GameParame.Line_FightRetrieveSpeed;	//リールの速度
            float FishCorrectionDistanceMeterd = Singleton<InGameGUIManager>.Instance.m_CommonGUI.FishCorrectionDistanceMeter < Singleton<DefineTable>.Instance.GameParame.Line_FightSmallRetrieveSpeedDecision 
                                              && FishLifeRate > 0.8f ? Singleton<DefineTable>.Instance.GameParame.Line_FightSmallRetrieveSpeedCorrection : 1;

            //所持ロッドの設定質量に沿って動かす速度を決める
            mWeightCorrect = Singleton<FishManager>.Instance.FishExcelData.GetFishWeightSubLineCorrection(fish.Weight);

            //魚の体力によって動かす速度の補正
            float life = fish.FishCurrentLife / fish.FishMaxtLife;
            mStaminaCorrct = Singleton<FishManager>.Instance.FishExcelData.GetFishLifeSubLineCorrection(fish.FishCurrentLife, fish.FishMaxtLife);

            // With an empty gauge the tap is cancelled and the lockout lifts, but the reel flags
            // and emission already set stay on.
            if (Singleton<TackleManager>.Instance.ElektelVolumeRate <= 0)
            {
                mIsTouchFlag = false;
                mIsOneTouchFlag = false;
                mRepeatedFlag = false;
                return;
            }


            // 魚がかかったとき
            int c = 0;
            float widthMin = 0;
            float widthMax = 0;
            float heightMin = 0;
            float heightMax = 0;

            //魚のゲージ内にあるかを判定する
            Vector3 CameraPos = Vector3.zero;
            if (Singleton<FishManager>.Instance.FightFish && m_UnderWaterFightCamera.GetComponent<Camera>())
            {
                CameraPos = m_UnderWaterFightCamera.GetComponent<Camera>().WorldToViewportPoint(Singleton<FishManager>.Instance.FightFish.transform.position);
            }

            c = 0;
            widthMin = 0;
            widthMax = 0;
            heightMin = 0;
            heightMax = 0;

            c = 0;
            // Same zone grading as TouchingDownEvent, but there is no rampage branch here.
            for (; c < (int)ReelRotation.Evaluation.Num; c++)
            {
                if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.debugReelParfect)
                {
                    //評価を表示
                    string Str = ReelRotation.Evaluation.perfect.ToString();
                    Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw(Str);

                    // 評価による動く速度を変更
                    mEvaluationCorrct = Bass3Define.EvaluationTbl[(int)ReelRotation.Evaluation.perfect];

                    break;
                }
                if (c == 3)
                {
                    //評価を表示
                    Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw("bad");

                    //評価による動く速度を変更
                    mEvaluationCorrct = Bass3Define.EvaluationTbl[c];
                    break;
                }
                Vector3 l_Pos = Singleton<GameManager>.Instance.GUICamera.WorldToViewportPoint(m_HitFrame.transform.position);
                float Correction = (Singleton<FishManager>.Instance.FightFishGameObject.AttackMaskActive && Singleton<FishManager>.Instance.ReelBoxRate >= 1.0f) ? Singleton<DefineTable>.Instance.GameParame.FightControl_AttackFrameCorrection : 1.0f;

                widthMin = Bass3Define.WidthRange[c, 0] * Correction;
                widthMax = Bass3Define.WidthRange[c, 1] * Correction;
                heightMin = Bass3Define.HeightRange[c, 0] * Correction;
                heightMax = Bass3Define.HeightRange[c, 1] * Correction;

                float widthRange = widthMax - widthMin;
                float heightRange = heightMax - heightMin;

                widthRange *= Singleton<FishManager>.Instance.ReelBoxRate;
                widthMin = 0.5f - widthRange * 0.5f;
                widthMax = 0.5f + widthRange * 0.5f;

                heightRange *= Singleton<FishManager>.Instance.ReelBoxRate;
                heightMin = 0.5f - heightRange * 0.5f;
                heightMax = 0.5f + heightRange * 0.5f;


                widthMin = (widthMin + (l_Pos.x - 0.5f)) * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                widthMax = (widthMax + (l_Pos.x - 0.5f)) * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                heightMin = (heightMin + (l_Pos.y - 0.5f)) * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                heightMax = (heightMax + (l_Pos.y - 0.5f)) * Singleton<FishManager>.Instance.ReelBoxRangeRate;
                if (widthMin <= CameraPos.x && widthMax >= CameraPos.x && heightMin <= CameraPos.y && heightMax >= CameraPos.y)
                {
                    //評価を表示
                    string Str = Enum.ToObject(typeof(Evaluation), c).ToString();
                    Singleton<FishManager>.Instance.getRodButtonGUI().EvaluationDraw(Str);

                    //評価による動く速度を変更
                    mEvaluationCorrct = Bass3Define.EvaluationTbl[c];

                    break;
                }
            }

            // Only a perfect grade extends the combo. Any other grade resets it.
            if (c == (int)ReelRotation.Evaluation.perfect)
            {
                //パーフェクト
                Singleton<PlayerManager>.Instance.AddCombo();    //コンボをカウントする
            }
            else
            {
                Singleton<PlayerManager>.Instance.ResetCombo();  //コンボをリセット
            }

            //コンボ数ごとにゲージ増加補正
            int p_combo = Singleton<PlayerManager>.Instance.ComboNum - 1;
            float ComboRatio = 1.0f;
            if (p_combo >= 1 && p_combo <= 4)
            {
                ComboRatio = ComboAdjustTbl[0];
            }
            else if (p_combo >= 5 && p_combo <= 9)
            {
                ComboRatio = ComboAdjustTbl[1];
            }
            else if (p_combo >= 10)
            {
                ComboRatio = ComboAdjustTbl[2];
            }

            //オートリール中の演出表示用の距離を加算
            mWindingDistance += ReelInSpeed * mStaminaCorrct * mWeightCorrect * FishCorrectionDistanceMeterd * mEvaluationCorrct;
            //色々設定
            Singleton<PlayerManager>.Instance.Player.TapRetrieveSpeedCorrection = Singleton<FishManager>.Instance.FishExcelData.FishFightParame.TapEvaluation_Decision[c].ReelInSpeedCorrection;


            // A bad grade empties the gauge and returns before any attack cancel, lightning or
            // damage.
            if (c == (int)ReelRotation.Evaluation.bad)
            {
                Singleton<TackleManager>.Instance.NowElektelVolume = 0;

                return;
            }

            // Unlike TouchingDownEvent, here the attack is cancelled before the lightning action
            // runs.
            if (c != (int)ReelRotation.Evaluation.bad && fish.AttackMaskActive)
            {
                fish.SetFightStatus(Fish.MoveSelectSubPhase.AttackCancel);
                Singleton<FishManager>.Instance.DefenseDisplay();
            }
            Singleton<LightningEffectManager>.Instance.Action();

            //リールを回したら、ダメージゲージが増えてダメージ処理
            float damageCorrection = Singleton<FishManager>.Instance.FishExcelData.FishFightParame.TapEvaluation_Decision[c].DamageCorrection;         //タップ評価補正値
            float rodPower = Singleton<TackleManager>.Instance.RodPower;          //ロッド剛性の補正
            float rankCorrection = Bass3Define.PlayerRankDamageRate[(int)Singleton<GameManager>.Instance.PlayerData.PlayerRank, (int)fish.SizeType];    //プレイヤーランク補正
            float tutorialDamageCollectionRate = Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial ? 2.0f : 1.0f;   //チュートリアル補正
            float comboPower = p_combo * Singleton<FishManager>.Instance.FishExcelData.GetComboDamageRate(p_combo);                   //コンボによる補正 
            float reelAttackGaugeCorrection = Singleton<FishManager>.Instance.FishExcelData.GetPlayerAttackGaugeCorrection(Singleton<TackleManager>.Instance.ElektelVolumeRate);     //ゲージの長さによる補正
            float playerRankSubjectCorrection = Singleton<FishManager>.Instance.FishExcelData.GetPlayerRankSizeCorrection(fish.SizeType, Singleton<GameManager>.Instance.PlayerRank);  //魚と自分のランク差による補正
            //ダメージ量計算
            float Damage = (Singleton<PlayerManager>.Instance.AttackState * reelAttackGaugeCorrection) * Utility.Random(0.8f, 1.2f) * playerRankSubjectCorrection;
            //UI
            DamageUIActive(-Damage);

            // Life is reduced by the damage directly.
            fish.FishCurrentLife -= Damage;

            //防御行動中に今の行動を
            Singleton<TackleManager>.Instance.NowElektelVolume = 0;
        }
    }

    /// <summary>
    /// ダメージUIの表示を行います。
    /// </summary>
    /// <param name="Damage">ダメージ数</param>
    public void DamageUIActive(float Damage, bool changeActive = false)
    {
        //表示しない場合
        if (Mathf.Floor(Damage) == 0)
        {
            // Values whose floor is 0 (from 0 up to just under 1) show no popup.
            return;
        }

        if (!m_DamageUI.gameObject.activeInHierarchy)
        {
            this.m_DamageUI.gameObject.SetActive(true);
        }
        this.m_DamageText.text = Damage.ToString("F0");
        // Stops any running tween so a new hit restarts the popup from full alpha and a 1×0.8
        // scale.
        iTween.Stop(this.m_DamageUI.gameObject);
        Color color = m_DamageText.color;
        color.a = 1f;
        this.m_DamageText.color = color;
        this.m_DamageUI.transform.localScale = new Vector3(1, 0.8f, 1);
        // The damage text's own alpha animation is restarted for this hit.
        this.m_DamageText.GetComponent<SpriteAlphaBouncingAnimationUnityText>().StartAnimation();

        float DamageBarRatio = 0.1f;       //ダメージバーの割合

        //レベルを表示
        m_AttackLevelNum.color = color;
        m_AttackLevelUI.color = color;

        // The level shown is the first step whose upper edge, (i+1)×0.1, exceeds the gauge rate.
        // Example: a rate of 0.35 gives i=3, so "4". If no step exceeds the rate, the text keeps
        // its previous value.
        for (int i = 0; i < 10; i++)
        {
            if (DamageBarRatio * (i + 1) > Singleton<TackleManager>.Instance.ElektelVolumeRate)
            {

                m_AttackLevelNum.text = (i + 1).ToString();
                break;
            }
        }
        // changeActive hides the level objects and makes them fully transparent. Otherwise their
        // animations restart.
        m_AttackLevelNum.gameObject.SetActive(!changeActive);
        m_AttackLevelUI.gameObject.SetActive(!changeActive);
        if (changeActive)
        {
            color.a = 0;
            m_AttackLevelNum.color = color;
            m_AttackLevelUI.color = color;
        }
        else
        {
            m_AttackLevelNum.GetComponent<SpriteAlphaBouncingAnimationUnityText>().StartAnimation();
            m_AttackLevelUI.GetComponent<SpriteAlphaBouncingAnimationUnityText>().StartAnimation();
            color.a = 0;
        }

        // Starts the scale bounce on the popup.
        m_DamageUI.StartAnimation();
    }

    public void RodCollisionSetActive(bool Active)
    {
        // Before Start has cached the collider, the call does nothing.
        if (mButtonCollider == null)
        {
            return;
        }

        mButtonCollider.enabled = Active;
    }

    /// <summary>リールエミッションGameObjectを取得します</summary>
    public GameObject Emission
    {
        get
        {
            // Lets other components show or hide the same reel effect.
            return m_Emission;
        }
    }

    //====================================================================================================
    /*!
	    @brief	自動リールが行われているかを返す
		@return	[bool型] 自動リールが行われているならtrue
    */
    //====================================================================================================
    public bool IsAutoReelIn
    {
        // Cleared by Update when the fish leaves the hit frame or the player reels in.
        get { return mIsAutoReelIn; }
    }

    //====================================================================================================
    /*!
	    @brief	タッチ終了
	    @param	[none]
	    @return	[none]
    */
    //====================================================================================================
    public void TouchUpEvent(tk2dButton source)
    {
        // Releasing only ends the hold. Any pending one-touch time keeps counting down in Update.
        mIsTouchFlag = false;
        mIsTouchFlagTime = 0.0f;
    }

    //====================================================================================================
    /*!
	    @brief	タッチ位置追従の更新コルーチン
	    @param	[none]
	    @return	[none]
    */
    //====================================================================================================
    private IEnumerator UpdateChaseTouchPoint()
    {
        // Yields once per frame until the coroutine is stopped or the object is disabled.
        while (true)
        {
            yield return 0;
        }
    }

    //====================================================================================================
    /*!
	    @brief	リール操作終了時の魚の引きのアニメーションを開始させるコルーチンを開始させる
	    @param	[none]
	    @return	[none]
    */
    //====================================================================================================
    private void EndTouch()
    {
        // Started by name, so it can be stopped by the same name.
        this.StartCoroutine("EndTouchAnimationWait");
    }

    //====================================================================================================
    /*!
	    @brief	リール操作終了時の魚の引きのアニメーションが終わるまで待つコルーチン
	    @param	[none]
	    @return	[none]
    */
    //====================================================================================================
    private IEnumerator EndTouchAnimationWait()
    {
        // Waits half a second before stopping the player's motion.
        yield return new WaitForSeconds(0.5f);
        Singleton<PlayerManager>.Instance.Player.SetMotionSpeed(0);
    }

    //====================================================================================================
    /*!
	    @brief	リールを巻いてるかどうかを返す
        
		@return	リールを巻いてるならtrue
    */
    //====================================================================================================
    public bool IsReelInStart
    {
        // True from the first reel action until Update ends the reel by distance or by leaving the
        // hit frame.
        get { return mIsReelInStart; }
    }

    /// <summary>
    /// ダメージボタンの色
    /// </summary>
    public Color DamageTextColor
    {
        // Current color of the damage text, including the alpha set in DamageUIActive.
        get { return this.m_DamageText.color; }
    }

    /// <summary>
    /// ダメージUIが表示されているか
    /// </summary>
    public bool DamageUIActiveInHierarchy
    {
        // True only while the popup and all its parents are active.
        get { return this.m_DamageUI.gameObject.activeInHierarchy; }
    }
}
