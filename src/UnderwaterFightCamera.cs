/*
 * A Unity camera that follows the lure underwater while casting, moves into a fight framing once a
 * fish is hooked, turns and tilts to keep the fighting fish on screen, and runs a hook-off
 * sequence that ends in a pause. CameraUpdate is a phase machine: Init, CastingMove,
 * CameraInitTranslate, FightMove, FightEnd and back to CastingMove, while HookOffMove is entered
 * only through SetHookOffCameraMode. Outside the fight and hook-off, the position is an orbit
 * around the lure built from m_Rotation, m_Range and m_CameraHeight. During the fight, a
 * five-entry history of the fish's screen block drives the yaw. Other objects nudge the orbit,
 * reset the retry pose and toggle culling layers.
 */
using UnityEngine;
using System;
using pssystem;

/// <summary>
/// Registers itself with StageCameraManager in Start, and overrides PhaseInit, UpdateImmediately
/// and ResetRotation from CameraBase.
/// </summary>
public class UnderwaterFightCamera : CameraBase
{
    /// <summary>
    /// Set by OnEnable when the camera is enabled mid-fight, so the fight placement happens only
    /// once per fight. Cleared when FightMove sees the fight end.
    /// </summary>
    private bool mIsFightStart;

    //親サブロックの変更ディレイ
    private const float ChangeParentTime = 0.50f;
    /// <summary>
    /// Reset to ChangeParentTime when FightMove detects that the fight has ended.
    /// </summary>
    private float mChageParentTimer = ChangeParentTime;

    /// <summary>
    /// Orbit angle in degrees, added to the player's yaw to choose the camera's side of the lure.
    /// CameraInitTranslate eases it to -180, which puts the camera on the player's side of the
    /// lure.
    /// </summary>
    public float m_Rotation = 0;
    /// <summary>
    /// Added to the lure position to form the LookAt target.
    /// </summary>
    public Vector3 m_Offset;
    /// <summary>
    /// Vertical offset above the lure. OnEnable resets it to DefaultHeight, AddHeight keeps it in
    /// [HeightMin, HeightMax], and CastingMove can raise it to 0.5 near the ground.
    /// </summary>
    public float m_CameraHeight = 2.0f;
    [SerializeField]
    private UnityEngine.GameObject m_Lure;
    [SerializeField]
    private UnityEngine.Vector3 m_LureOffset;
    /// <summary>
    /// Horizontal orbit radius. CastingMove sets it to CastingRange (0.4); CameraInitTranslate and
    /// ResetRetryCamera set it to FightRange (1.5).
    /// </summary>
    public float m_Range = 2.0f;
    [SerializeField]
    private Vector3 m_CameraRotation = Vector3.zero;

    /// <summary>
    /// Degrees added to the base field of view of 60 during FightMove. It changes by 20 degrees per
    /// second while it stays within ±20.
    /// </summary>
    private float m_FightAdjustPos = 0;

    [SerializeField]
    private FightCamera mFightCamera;

    //カメラ移動速度
    [SerializeField]
    private float mMoveCameraSpeed = 0;
    /// <summary>
    /// Advances at 30 units per second in HookOffMove and is compared with mMaxMoveTime.
    /// InitMoveTime zeroes it.
    /// </summary>
    private float mMoveTime = 0f;
    [SerializeField]
    private float mMaxMoveTime;

    //間隔が足らなくなったときに中央のブロックを移動するかを決めるブロック
    [HeaderAttribute("移動するブロック")]
    [SerializeField]
    private UnityEngine.GameObject m_MoveBlock;

    /// <summary>
    /// AddHeight only acts while this is at least WaitGroundHit. CameraInitTranslate sets it to
    /// 1.5, which meets that test.
    /// </summary>
    private float mGroundHitTimer = 1.5f;
    private float mDamping = 5.5f;

    /// <summary>
    /// Latch so the hook-off reward check runs once per crossing of half of mMaxMoveTime. It is
    /// cleared whenever mMoveTime is below that half.
    /// </summary>
    private Boolean isDrawHookOffReward = false;

    //逃走角度範囲
    public float m_FightHeightMargin = 10;
    public float m_FightCameraRotateSpeedAxisX = 10;

    /// <summary>
    /// Lerp rate per second used in CastingMove. It moves 0.05 per frame between CameraDelayMin and
    /// CameraDelayMax. For example, 70 frames of lure action take it from 5.5 to 2.0.
    /// </summary>
    private float mCameraDelay = 5.5f;
    private const float CameraDelayMax = 5.5f;
    private const float CameraDelayMin = 2.00f;
    private const float CameraDelayDiff = 0.05f;

    /// <summary>
    /// Clamp range used only by AddHeight.
    /// </summary>
    private const float HeightMax = 0.15f;
    private const float HeightMin = -0.1f;

    //rangeの初期値
    private const float DefaultRotation = -135.0f;
    //cameraHeightの初期値
    private const float DefaultHeight = 0.1f;
    //カメラの動きにかける係数
    private const float CameraAjustDamping = 8.0f;
    //カメラの移動にかける時間
    private const float CameraTransAjustTime = 1.00f;
    //釣り人から見た前方向の値
    private const float FrontAngle = 180.0f;

    //地面にあったったとみなす時間
    private const float WaitGroundHit = 1.50f;

    //カメラプライオリティ－の際の釣り人との距離
    private const float CastingRange = 0.40f;
    //ファイト時の釣り人との距離
    private const float FightRange = 1.50f;

    //カメラのリズミカルさを調整する値
    private const float FightDamping = 2.0f;

    /// <summary>
    /// Signed yaw speed in degrees per second during FightMove. Positive turns right and negative
    /// turns left. It accelerates by AddAxisYSpeed and is capped at ±FightCameraRotateSpeedAxisY.
    /// </summary>
    private float m_FightCameraRotateSpeedAxisY = 0;

    public float FightCameraRotateSpeedAxisY = 70;
    public float AttractedRotateSpeed = 60.0f;
    public float AddAxisYSpeed = 70;
    public float SubAxisYSpeed = 240;
    /// <summary>
    /// Per-frame decay factor for the yaw speeds once the camera is past the turn margin, or when
    /// the fish is centred.
    /// </summary>
    private float DivAxisSpeed = 0.8f;
    public float m_FightWidthMargin = 65;
    public float SubMargin = 10;

    //魚が左ブロックに居ると判断する位置
    private const float LeftPointMin = 0.0f;
    private const float LeftPointMax = 2.0f;

    //魚が中央ブロックに居ると判断する位置
    private const float CenterPointMin = 3.0f;
    private const float CenterPointMax = 5.0f;

    //魚が右ブロックに居ると判断する位置
    private const float RightPointMin = 6.0f;
    private const float RightPointMax = 8.0f;

    //魚カメラ移動方向を判定するブロック移動を判定する速度の保存数
    private const int fishSpeedArrayNum = 5;

    /// <summary>
    /// Rolling histories, shifted left each FightMove frame. Index 0 holds the value from four
    /// updates earlier, so the yaw logic, which reads fishDirArray[0], reacts to a change of block
    /// four frames late.
    /// </summary>
    private float[] fishSpeedArray = new float[fishSpeedArrayNum];
    private int[] fishDirArray = new int[fishSpeedArrayNum];

    /// <summary>
    /// カメラの移動先
    /// </summary>
    public enum MoveType
    {
        Left,
        Center,
        Right,
    }
    /// <summary>
    /// Block the fish is in this frame. mPreMoveType records the last left or right direction acted
    /// on.
    /// </summary>
    private MoveType mMoveType;
    private MoveType mPreMoveType;

    /// <summary>
    /// Yaw speed last applied. It keeps turning the camera, while decaying, after the fish leaves a
    /// side or the margin is reached.
    /// </summary>
    private float mCameraRot;

    private UnityEngine.Vector3 targetPos;
    /// <summary>
    /// Pose captured on the first FightMove frame. Yaw limits are measured from its y, and pitch
    /// limits from its x.
    /// </summary>
    private UnityEngine.Vector3 mDefaultEulerAngles;
    private UnityEngine.Vector3 mRetryEulerAngles;

    /// <summary>
    /// Yaw accumulated without wrapping, so comparisons with mDefaultEulerAngles.y hold across
    /// 0/360. For example, with a default of 350 and a turn of +20, the transform reads 10 but this
    /// reads 370.
    /// </summary>
    private float mCameraRotationY;
    /// <summary>
    /// Snapshot taken in HookOffMove and restored by ResetRetryCamera.
    /// </summary>
    private float mCameraRetryRortationY;

    /// <summary>
    /// Holds a reference to this camera's own Transform, so getDefaultTransform reflects the
    /// current pose, not the pose at capture time.
    /// </summary>
    private UnityEngine.Transform mDefaulttransform;
    /// <summary>
    /// The fight fish's "Model/Root" child, looked up on the first FightMove frame.
    /// </summary>
    private UnityEngine.GameObject mFightFishRoot;



    /// <summary>
    /// Cleared in Init and CameraInitTranslate so that FightMove captures a fresh baseline pose.
    /// </summary>
    private bool mIsInitTargetPos = false;

    private Camera mMyCamera;

    /// <summary>
    /// Hysteresis flag for the downward ground probe in CastingMove. It flips only when the probed
    /// distance crosses DefaultHeight.
    /// </summary>
    private bool mIsCameraGroundNear = false;

    /// <summary>
    /// Phases run by CameraUpdate. Only HookOffMove is entered solely from outside, through
    /// SetHookOffCameraMode.
    /// </summary>
    public enum Phase
    {
        Init,
        CastingMove,
        CameraInitTranslate,
        FightMove,
        FightEnd,
        HookOffMove,
    }

    private Phase mPhase = Phase.Init;
    public UnityEngine.GameObject MoveBlock
    {
        get
        {
            return m_MoveBlock;
        }
    }
    /// <summary>
    /// Time spent in CameraInitTranslate. The switch to FightMove needs at least 0.3 seconds.
    /// </summary>
    private float mInitTransTimer;

    [NonSerialized]
    public BaseCameraEffect CameraEffect;

    /// <summary>
    /// エフェクト移動時に使用する値
    /// </summary>
    [NoPlayConstFieldAttribute]
    [SerializeField]
    private float m_MinFishPosZ = 0.0f;
    /// <summary>
    /// Both bounds are overwritten in Start with the viewport depths of two child marker blocks, so
    /// the serialized values only stand until then.
    /// </summary>
    [NoPlayConstFieldAttribute]
    [SerializeField]
    private float m_MaxFishPosZ = 0.0f;

    public float MinFishPosZ
    {
        get
        {
            return m_MinFishPosZ;
        }
    }
    public float MaxFishPosZ
    {
        get
        {
            return m_MaxFishPosZ;
        }
    }
    /// <summary>
    /// Depth span between the two marker blocks. For example, depths of 1.0 and 3.0 give 2.0.
    /// </summary>
    public float FishPosZRate
    {
        get
        {
            return m_MaxFishPosZ - m_MinFishPosZ;
        }
    }

    /// <summary>
    /// Caches the Camera and BaseCameraEffect, then converts the world positions of the children
    /// "Block_A4" and "Block_C4" to viewport space. The z of each result, its distance from the
    /// camera in world units, becomes the min and max fish depth.
    /// </summary>
    void Start()
    {
        Singleton<StageCameraManager>.Instance.RegisterUnderwaterFightCamera(this);
        mMyCamera = GetComponent<Camera>();

        CameraEffect = GetComponent<BaseCameraEffect>();
        var blockMin = mMyCamera.WorldToViewportPoint(transform.Find("Block_A4").position);
        m_MinFishPosZ = blockMin.z;
        var blockMax = mMyCamera.WorldToViewportPoint(transform.Find("Block_C4").position);
        m_MaxFishPosZ = blockMax.z;
    }

    /// <summary>
    /// Resets the height and follow delay. If enabled during a fight that has not been placed yet,
    /// it puts the camera m_Range from the lure at the player's yaw minus FrontAngle and keeps its
    /// current height. If no fight is running, it places the camera on the normal orbit and aims
    /// it. If the fight was already placed, the position is left as it is.
    /// </summary>
    void OnEnable()
    {
        m_CameraHeight = DefaultHeight;

        mCameraDelay = CameraDelayMax;

        if (Singleton<FishManager>.Instance.IsFighting && !mIsFightStart)
        {
            Player player = Singleton<PlayerManager>.Instance.Player;

            UnityEngine.Vector3 position;

            // Example: with a player yaw of 90, the angle is -90, so sin is -1 and cos is 0. With
            // a range of 2 the camera lands at lure.x - 2, between the lure and a player facing
            // +x.
            position.x = m_Lure.transform.position.x + UnityEngine.Mathf.Sin((player.transform.eulerAngles.y - FrontAngle) * Mathf.Deg2Rad) * m_Range;
            position.z = m_Lure.transform.position.z + UnityEngine.Mathf.Cos((player.transform.eulerAngles.y - FrontAngle) * Mathf.Deg2Rad) * m_Range;

            position.y = transform.position.y;
            transform.position = position;

            mIsFightStart = true;
        }
        else
        {
            Player player = Singleton<PlayerManager>.Instance.Player;
            if (player && !Singleton<FishManager>.Instance.IsFighting)
            {
                UnityEngine.Vector3 position;

                position.x = m_Lure.transform.position.x + UnityEngine.Mathf.Sin((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;
                position.z = m_Lure.transform.position.z + UnityEngine.Mathf.Cos((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;
                position.y = m_Lure.transform.position.y + m_CameraHeight;

                transform.position = position;


                transform.LookAt(m_Lure.transform.position + m_Offset);
            }
        }
    }

    /// <summary>
    /// One frame of the phase machine, followed by a clamp of m_MoveBlock's height. An early return
    /// in FightMove, during a sync, also skips that clamp.
    /// </summary>
    void CameraUpdate()
    {
        Player player = Singleton<PlayerManager>.Instance.Player;

        CastingInfo castingInfo = Singleton<PlayerManager>.Instance.CastingInfo;

        switch (mPhase)
        {
            // Snaps straight to the orbit without easing, clears the baseline and ground flags,
            // and hands over to CastingMove on the next frame.
            case Phase.Init:
                {
                    UnityEngine.Vector3 position;

                    position.x = m_Lure.transform.position.x + UnityEngine.Mathf.Sin((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;
                    position.z = m_Lure.transform.position.z + UnityEngine.Mathf.Cos((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;
                    position.y = m_Lure.transform.position.y + m_CameraHeight;

                    transform.position = position;


                    transform.LookAt(m_Lure.transform.position + m_Offset);

                    mIsInitTargetPos = false;

                    mIsCameraGroundNear = false;

                    mPhase = Phase.CastingMove;
                }
                break;
            case Phase.CastingMove:
                {
                    GameObject lureObject = null;
                    if (Singleton<PlayerManager>.Instance.CurrentEquipLureCameraRoot)
                    {
                        lureObject = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
                    }
                    else if (Singleton<PlayerManager>.Instance.CurrentEquipLureRoot)
                    {
                        lureObject = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
                    }

                    m_Range = CastingRange;

                    UnityEngine.GameObject fishObj = Singleton<FishManager>.Instance.FightFish;
                    bool biteDown = false;
                    // Casting-style following continues while the hooked fish is in BiteDown, even
                    // though IsFighting is already true. Any other fight state moves on to
                    // CameraInitTranslate.
                    if (fishObj && fishObj.GetComponent<Fish>().FishPhase == Fish.Phase.BiteDown)
                    {
                        biteDown = true;
                    }

                    if (!Singleton<FishManager>.Instance.IsFighting || biteDown)
                    {
                        UnityEngine.Vector3 position;

                        position.x = lureObject.transform.position.x + UnityEngine.Mathf.Sin((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;
                        position.z = lureObject.transform.position.z + UnityEngine.Mathf.Cos((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;

                        //ルアーの前方５０センチに地面があったら高さを上げる
                        RaycastHit cameraHit;
                        // Probes 10 units straight down from the camera's current position. A miss
                        // leaves cameraHit at its default, whose distance of 0 counts as below
                        // DefaultHeight.
                        bool longHit = Physics.Raycast(transform.position, new Vector3(0.0f, -1.0f, 0.0f), out cameraHit, 10.0f);
                        //手前に地面がなくなったら戻す
                        //長過ぎ地面の変化を感知すると戻ってしまうので、短い感知でも判定
                        if (cameraHit.distance < DefaultHeight && !mIsCameraGroundNear)
                        {
                            mIsCameraGroundNear = true;
                        }
                        //手前に地面がなくなったら戻す
                        else if (cameraHit.distance >= DefaultHeight && mIsCameraGroundNear)
                        {
                            mIsCameraGroundNear = false;
                        }

                        // While near the ground, the height rises 0.25 per second up to 0.5. From
                        // 0.1, that takes 1.6 seconds.
                        if (mIsCameraGroundNear)
                        {
                            m_CameraHeight += 0.25f * Time.deltaTime;

                            //０時を過ぎ位置付近まで行ったら到達したとみなす
                            if (m_CameraHeight >= 0.5f)
                            {
                                m_CameraHeight = 0.5f;
                            }
                        }

                        position.y = lureObject.transform.position.y + m_CameraHeight;

                        // Lure action lowers the lerp rate toward 2.0, so the camera trails more
                        // loosely, and idle raises it toward 5.5. At 60 fps, a rate of 5.5 closes
                        // about 9% of the gap per frame and a rate of 2.0 about 3%.
                        if (Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction)
                        {
                            if (mCameraDelay > CameraDelayMin)
                            {
                                mCameraDelay -= CameraDelayDiff;

                                if (mCameraDelay <= CameraDelayMin)
                                {
                                    mCameraDelay = CameraDelayMin;
                                }
                            }

                            transform.position = UnityEngine.Vector3.Lerp(transform.position, position, mCameraDelay * Time.deltaTime);
                        }
                        else
                        {
                            if (mCameraDelay < CameraDelayMax)
                            {
                                mCameraDelay += CameraDelayDiff;

                                if (mCameraDelay >= CameraDelayMax)
                                {
                                    mCameraDelay = CameraDelayMax;
                                }
                            }

                            transform.position = UnityEngine.Vector3.Lerp(transform.position, position, mCameraDelay * Time.deltaTime);
                        }
                        //ゆっくり向かなくなる条件
                        //・パットのコントロールをしているとき
                        //・アクションしていなくて地面の座標を確認しなくなったとき１５秒に5度程度
                        if (Singleton<PlayerManager>.Instance.getLureStateInfo().IsPadControll || !Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction || mIsCameraGroundNear)
                        {
                            var lerpRot = UnityEngine.Quaternion.LookRotation(lureObject.transform.position - transform.position);
                            //パッドコントロール時か、地面に接近しているときは座標を変更する
                            if (Singleton<PlayerManager>.Instance.getLureStateInfo().IsPadControll || mIsCameraGroundNear)
                            {
                                transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, lerpRot, CameraDelayMax * Time.deltaTime);
                            }
                            else
                            {
                                transform.rotation = UnityEngine.Quaternion.Slerp(transform.rotation, lerpRot, FightDamping * Time.deltaTime);
                            }
                        }
                    }
                    else
                    {
                        mPhase = Phase.CameraInitTranslate;
                    }
                }
                break;
            case Phase.CameraInitTranslate:
                {
                    // Eases the camera from the casting orbit into the fight pose. The radius
                    // becomes FightRange, m_Rotation moves to -180 and the height moves to
                    // DefaultHeight, each closing about 13% of the gap per frame at 60 fps with a
                    // rate of 8.
                    mIsInitTargetPos = false;

                    m_Range = FightRange;

                    mGroundHitTimer = 1.5f;

                    UnityEngine.Vector3 position;

                    position.x = m_Lure.transform.position.x + UnityEngine.Mathf.Sin((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;
                    position.z = m_Lure.transform.position.z + UnityEngine.Mathf.Cos((player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad) * m_Range;
                    position.y = m_Lure.transform.position.y + m_CameraHeight;

                    //最低位置を守る
                    if (position.y > -1.0f)
                    {
                        position.y = -1.0f;
                    }

                    m_Rotation = UnityEngine.Mathf.Lerp(m_Rotation, -180.0f, CameraAjustDamping * Time.deltaTime);

                    m_CameraHeight = UnityEngine.Mathf.Lerp(m_CameraHeight, DefaultHeight, CameraAjustDamping * Time.deltaTime);

                    transform.position = UnityEngine.Vector3.Lerp(transform.position, position, CameraAjustDamping * Time.deltaTime);

                    transform.LookAt(m_Lure.transform.position + m_Offset);

                    // Keeps only the yaw from LookAt and zeroes the pitch, so the camera stays
                    // level while it translates.
                    var cameraRot = transform.localEulerAngles;
                    cameraRot.x = 0.0f;
                    transform.localEulerAngles = cameraRot;

                    //カメラの位置補正
                    if (mInitTransTimer >= 0.3f &&
                        UnityEngine.Mathf.Abs(m_Rotation) <= FrontAngle + 1.00f && UnityEngine.Mathf.Abs(m_Rotation) >= FrontAngle - 1.00f
                        )
                    {
                        if (Singleton<FishManager>.Instance.FightFish)
                        {
                            Singleton<FishManager>.Instance.FightFish.transform.parent = transform;
                        }

                        mInitTransTimer = 0;
                        mPhase = Phase.FightMove;
                        for (int i = 0; i < fishSpeedArrayNum; i++)
                        {
                            fishSpeedArray[i] = 0;
                            fishDirArray[i] = 0;
                        }
                    }

                    // Incremented after the check, so the first frame in this phase tests against
                    // the value left over from earlier.
                    mInitTransTimer += UnityEngine.Time.deltaTime;
                }
                break;
            case Phase.FightMove:
                {
                    //通信中は処理しない
                    if (Singleton<NCMBEventManager>.Instance.IsSyncConnecting())
                    {
                        // Skips the whole frame, including the MoveBlock clamp at the end, while a
                        // sync is in progress.
                        return;
                    }

                    // The first FightMove frame fixes the baseline that the yaw and pitch limits
                    // are measured from.
                    if (!mIsInitTargetPos)
                    {
                        targetPos = transform.position;
                        mDefaultEulerAngles = transform.eulerAngles;
                        mCameraRotationY = transform.eulerAngles.y;
                        mDefaulttransform = transform;

                        if (Singleton<FishManager>.Instance.FightFish)
                        {
                            mFightFishRoot = Singleton<FishManager>.Instance.FightFish.transform.Find("Model/Root").gameObject;
                        }

                        mIsInitTargetPos = true;
                    }

                    UnityEngine.Vector3 distance = new Vector3(0, 0, 0);

                    float retrieveSpeed = 0;

                    // The fish distance below 3 uses half of Bass3Define.RetrieveSpeed as an extra
                    // factor. Otherwise ReelOut selects the sub correction instead of the regular
                    // one.
                    if (Singleton<InGameGUIManager>.Instance.m_CommonGUI.FishDistance < 3f)
                    {
                        retrieveSpeed = castingInfo.retrieveSpeed * castingInfo.retrieveSpeedMultiply * (Bass3Define.RetrieveSpeed / 2) / Singleton<DefineTable>.Instance.GameParame.GetFightLineLengthCorrection();
                    }
                    else
                    {
                        if (Singleton<PlayerManager>.Instance.Player.ReelOut)
                        {
                            retrieveSpeed = castingInfo.retrieveSpeed * castingInfo.retrieveSpeedMultiply / Singleton<DefineTable>.Instance.GameParame.GetSubFightLineLengthCorrection();
                        }
                        else
                        {
                            retrieveSpeed = castingInfo.retrieveSpeed * castingInfo.retrieveSpeedMultiply / Singleton<DefineTable>.Instance.GameParame.GetFightLineLengthCorrection();
                        }
                    }

                    // Horizontal unit direction from the lure toward the player. If the two share
                    // x and z, Normalize yields zero and targetPos does not move.
                    UnityEngine.Vector3 foward = player.transform.position - castingInfo.lurePos;
                    foward.y = 0;
                    foward = UnityEngine.Vector3.Normalize(foward);

                    distance = foward * retrieveSpeed * Time.deltaTime;
                    targetPos += distance;

                    // targetPos slides toward the player at retrieveSpeed, with its height pinned
                    // to -1.
                    targetPos.y = -1f;

                    Fish fish = null;

                    GameObject lureObj = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
                    Vector2 lurePos2D = new Vector2(lureObj.transform.position.x, lureObj.transform.position.z);
                    Vector2 boatPos2D = new Vector2(Singleton<BoatManager>.Instance.getBoat().transform.position.x, Singleton<BoatManager>.Instance.getBoat().transform.position.z);
                    float lineToBoatDis = Vector2.Distance(lurePos2D, boatPos2D);

                    if (Singleton<FishManager>.Instance.FightFish)
                    {
                        //ファイト魚情報
                        fish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
                    }

                    float fovAdjustValue = 20f * Time.deltaTime;
                    float fovMaxValue = 20f;

                    //着底状態時は画角を変化させない
                    if (fish && fish.CurrentLayer != Fish.Layer.LayerB)
                    {
                        if (m_FightAdjustPos >= -fovMaxValue && m_FightAdjustPos <= fovMaxValue)
                        {
                            if (fish.CurrentLayer == Fish.Layer.LayerC)
                            {
                                fovAdjustValue = -fovAdjustValue;
                            }

                            m_FightAdjustPos += fovAdjustValue;

                            transform.GetComponent<Camera>().fieldOfView = 60f + m_FightAdjustPos;
                        }
                    }
                    //着底状態時は戻す
                    else if (fish)
                    {
                        //プラスだったらマイナスにする処理 Minを超えたらMin値にする
                        if (m_FightAdjustPos > 0)
                        {
                            fovAdjustValue = -fovAdjustValue;

                            if (m_FightAdjustPos + fovAdjustValue < 0)
                            {
                                fovAdjustValue = -m_FightAdjustPos;
                            }

                            m_FightAdjustPos += fovAdjustValue;

                            transform.GetComponent<Camera>().fieldOfView = 60f + m_FightAdjustPos;
                        }
                        //マイナスだったらプラスにする処理 Maxを超えたらMax値にする
                        else if (m_FightAdjustPos < 0)
                        {
                            if (m_FightAdjustPos + fovAdjustValue > 0)
                            {
                                fovAdjustValue = -m_FightAdjustPos;
                            }

                            m_FightAdjustPos += fovAdjustValue;

                            transform.GetComponent<Camera>().fieldOfView = 60f + m_FightAdjustPos;
                        }
                    }

                    if (Singleton<FishManager>.Instance.FightFish)
                    {
                        var fishOB = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();

                        if (fishOB)
                        {
                            //移動方向判別
                            //左
                            if (fishOB.CurrentPoint >= LeftPointMin && fishOB.CurrentPoint <= LeftPointMax)
                            {
                                mMoveType = MoveType.Left;
                            }
                            //真ん中
                            else if (fishOB.CurrentPoint >= CenterPointMin && fishOB.CurrentPoint <= CenterPointMax)
                            {
                                mMoveType = MoveType.Center;
                            }
                            //右
                            else
                            {
                                mMoveType = MoveType.Right;
                            }

                            //魚がジャンプ移行だったら強制的に中央としてカメラを動かす
                            if (fishOB.IsJumpPhase())
                            {
                                mMoveType = MoveType.Center;
                            }

                            //魚の移動方向
                            for (int i = 0; i < (fishSpeedArrayNum - 1); i++)
                            {
                                fishSpeedArray[i] = fishSpeedArray[i + 1];
                                fishDirArray[i] = fishDirArray[i + 1];
                            }
                            fishSpeedArray[(fishSpeedArrayNum - 1)] = fishOB.FishMoveSpeed;
                            fishDirArray[(fishSpeedArrayNum - 1)] = (int)mMoveType;
                        }


                        //ブロック移動
                        if (fishOB && fishOB.TargetPointGameObject)
                        {
                            Fish.BlockType fishTargetBlockType = fishOB.getBlockType(fishOB.CurrentPoint);
                            Fish.BlockType fishPreBlockType = fishOB.getBlockType(fishOB.PreviewPoint);

                            // Leftward acceleration also needs the fish's current point to map to
                            // BlockType.Left, while rightward acceleration needs only the history.
                            bool leftCondition = ((fishTargetBlockType == Fish.BlockType.Left));



                            //右から移動が来てるときに、加算を止める
                            if (fishDirArray[0] == (int)MoveType.Right)
                            {
                                //範囲内だったら補正値を増やす
                                if (mDefaultEulerAngles.y + (m_FightWidthMargin - SubMargin) > mCameraRotationY)
                                {
                                    m_FightCameraRotateSpeedAxisY += (AddAxisYSpeed) * Time.deltaTime;

                                    if (m_FightCameraRotateSpeedAxisY >= FightCameraRotateSpeedAxisY)
                                    {
                                        m_FightCameraRotateSpeedAxisY = FightCameraRotateSpeedAxisY;
                                    }
                                }
                                else
                                {
                                    if (m_FightCameraRotateSpeedAxisY < 0)
                                    {
                                        m_FightCameraRotateSpeedAxisY = 0;
                                    }
                                }
                            }
                            else if (fishDirArray[0] == (int)MoveType.Left)
                            {
                                //範囲内だったら補正値を増やす
                                if (mDefaultEulerAngles.y - (m_FightWidthMargin - SubMargin) < mCameraRotationY && leftCondition)
                                {
                                    m_FightCameraRotateSpeedAxisY -= (AddAxisYSpeed) * Time.deltaTime;

                                    if (m_FightCameraRotateSpeedAxisY <= -FightCameraRotateSpeedAxisY)
                                    {
                                        m_FightCameraRotateSpeedAxisY = -FightCameraRotateSpeedAxisY;
                                    }
                                }
                                else
                                {
                                    if (m_FightCameraRotateSpeedAxisY > 0)
                                    {
                                        m_FightCameraRotateSpeedAxisY = 0;
                                    }
                                }
                            }


                            // Turns freely inside default yaw ±m_FightWidthMargin (65). Between 55
                            // and 65 it turns at the held speed without accelerating. Past 65,
                            // both speeds are multiplied by 0.8 each frame, so 70 falls to about
                            // 7.5 after 10 frames.
                            if (fishDirArray[0] == (int)MoveType.Right)
                            {
                                mPreMoveType = (MoveType)fishDirArray[0];
                                //カメラ移動(右回転)

                                //範囲内だったら回転させる
                                if (mDefaultEulerAngles.y + m_FightWidthMargin > mCameraRotationY)
                                {
                                    mCameraRot = m_FightCameraRotateSpeedAxisY;
                                    transform.eulerAngles += new Vector3(0, m_FightCameraRotateSpeedAxisY * Time.deltaTime, 0);
                                    mCameraRotationY += (m_FightCameraRotateSpeedAxisY * Time.deltaTime);
                                }
                                else
                                {
                                    mCameraRot *= DivAxisSpeed;
                                    m_FightCameraRotateSpeedAxisY *= DivAxisSpeed;
                                    transform.eulerAngles += new Vector3(0, mCameraRot * Time.deltaTime, 0);
                                    mCameraRotationY += (mCameraRot * Time.deltaTime);
                                }
                            }
                            else if (fishDirArray[0] == (int)MoveType.Left)
                            {
                                mPreMoveType = (MoveType)fishDirArray[0];
                                //カメラ移動(左回転)
                                //範囲内だったら回転させる
                                if (mDefaultEulerAngles.y - m_FightWidthMargin < mCameraRotationY)
                                {
                                    mCameraRot = m_FightCameraRotateSpeedAxisY;
                                    transform.eulerAngles += new Vector3(0, m_FightCameraRotateSpeedAxisY * Time.deltaTime, 0);
                                    mCameraRotationY += (m_FightCameraRotateSpeedAxisY * Time.deltaTime);
                                }
                                else
                                {
                                    mCameraRot *= DivAxisSpeed;
                                    m_FightCameraRotateSpeedAxisY *= DivAxisSpeed;
                                    transform.eulerAngles += new Vector3(0, mCameraRot * Time.deltaTime, 0);
                                    mCameraRotationY += (mCameraRot * Time.deltaTime);
                                }
                            }
                            else
                            {
                                // Center, or the zero-filled history at fight start, only decays
                                // the speed.
                                mCameraRot *= DivAxisSpeed;
                                m_FightCameraRotateSpeedAxisY *= DivAxisSpeed;
                                transform.eulerAngles += new Vector3(0, mCameraRot * Time.deltaTime, 0);
                                mCameraRotationY += (mCameraRot * Time.deltaTime);
                            }
                        }

                        // The fish's viewport y runs from 0 at the bottom to 1 at the top. Both
                        // pitches are mapped from 0–360 into -180–180 before they are compared.
                        Vector3 moved = GetComponent<Camera>().WorldToViewportPoint(Singleton<FishManager>.Instance.FightFish.transform.position);
                        float addTargetAngle = transform.eulerAngles.x > 180 ? transform.eulerAngles.x - 360 : transform.eulerAngles.x;
                        float targetAngle = mDefaultEulerAngles.x > 180 ? mDefaultEulerAngles.x - 360 : mDefaultEulerAngles.x;
                        
                        //下を向きすぎ防止
                        if (addTargetAngle <= -25)
                        {
                            transform.SetEulerAngleX(-24);
                        }

                        //上に
                        if (0 <= moved.y && CastingRange >= moved.y)
                        {
                            if (addTargetAngle < targetAngle + m_FightHeightMargin)
                            {
                                transform.eulerAngles += new Vector3(m_FightCameraRotateSpeedAxisX * Time.deltaTime, 0, 0);
                            }
                        }
                        //下に
                        else if (moved.y >= 0.6f && moved.y <= 1.0f)
                        {
                            if (addTargetAngle > targetAngle - m_FightHeightMargin)
                            {
                                transform.eulerAngles -= new Vector3(m_FightCameraRotateSpeedAxisX * Time.deltaTime, 0, 0);
                            }
                        }
                    }

                    // Passes the orbit angle to the linked FightCamera every FightMove frame.
                    mFightCamera.SetRotation(m_Rotation);

                    // When the fight ends, FightEnd returns to CastingMove on the next frame
                    // without passing through Init.
                    if (!Singleton<FishManager>.Instance.IsFighting)
                    {
                        mIsFightStart = false;
                        mChageParentTimer = ChangeParentTime;
                        mPhase = Phase.FightEnd;
                    }
                }
                break;
            case Phase.FightEnd:
                {
                    mPhase = Phase.CastingMove;
                }
                break;
            case Phase.HookOffMove:
                {
                    // HookOffMove keeps the camera aimed at the fish while mMoveTime runs. For
                    // example, a mMaxMoveTime of 60 reaches half at 1 second and full at 2
                    // seconds.
                    bool forcedRetryHookOff = false;
                    if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode &&
                        Singleton<DebugManager>.Instance.DebugParams.isDebugForcedRetryHookOff == true)
                    {
                        forcedRetryHookOff = true;
                    }

                    Fish fishObj = Singleton<FishManager>.Instance.FightFishGameObject;

                    mMoveTime += 30f * Time.deltaTime;
                    transform.LookAt(Singleton<FishManager>.Instance.FightFishGameObject.transform.position);

                    if (mMoveTime > mMaxMoveTime / 2)
                    {
                        if (!isDrawHookOffReward)
                        {
                            // Snapshots the yaw for ResetRetryCamera and shows the reward only
                            // while ReStartFightNum is below the allowed maximum.
                            mRetryEulerAngles = transform.eulerAngles;
                            mCameraRetryRortationY = mCameraRotationY;

                            //リトライ可能
                            if (Singleton<InGameGUIManager>.Instance.ReStartFightNum < Singleton<InGameGUIManager>.Instance.GetReStartFightMaxNum )
                            {
                                Singleton<InGameGUIManager>.Instance.DrawHookOffReward();
                            }

                            isDrawHookOffReward = true;
                        }
                    }
                    else
                    {
                        isDrawHookOffReward = false;
                    }

                    // Pauses once, guarded by IsPause, and stops the stage timer when the sequence
                    // completes.
                    if (mMoveTime > mMaxMoveTime && !Singleton<pssystem.PauseManager>.Instance.IsPause)
                    {
                        Singleton<pssystem.PauseManager>.Instance.startPause();
                        Singleton<StageFlow>.Instance.IsTimeTimer = false;
                    }
                }
                break;
            default:
                break;
        }

        //ここから下はm_MoveBlockを上げるが、できる位置じゃないので補正かける
        if (m_MoveBlock.transform.position.y > Singleton<DefineTable>.Instance.FishParame.FightHeightPos)
        {
            var pos = m_MoveBlock.transform.position;
            pos.y = Singleton<DefineTable>.Instance.FishParame.FightHeightPos;
            m_MoveBlock.transform.position = pos;
        }
    }

    /// <summary>
    /// Outside a fight, the camera updates after other scripts have moved. If IsFighting changes
    /// between Update and LateUpdate, that frame runs CameraUpdate twice or not at all.
    /// </summary>
    void LateUpdate()
    {
        if( !Singleton<FishManager>.Instance.IsFighting )
        {
            CameraUpdate();
        }
    }

    /// <summary>
    /// During a fight, the camera updates in Update so that the fish parented to it moves in the
    /// same frame.
    /// </summary>
    void Update()
    {
        if( Singleton<FishManager>.Instance.IsFighting )
        {
            CameraUpdate();
        }
    }

    /// <summary>
    /// Ignored during a fight. Otherwise it reparents the camera under the stage camera manager and
    /// restarts from Init.
    /// </summary>
    public override void PhaseInit()
    {
        if( !Singleton<FishManager>.Instance.IsFighting )
        {
            transform.parent = Singleton<StageCameraManager>.Instance.getStageCameraManagerTransform();
            mPhase = Phase.Init;
        }
    }

    public override void UpdateImmediately()
    {
    }

    /// <summary>
    /// The input is a rate in degrees per second, scaled by the frame time.
    /// </summary>
    public void AddRotation(float addRotation)
    {
        m_Rotation += addRotation * Time.deltaTime;
    }
    public float GetRotation()
    {
        return m_Rotation;
    }

    /// <summary>
    /// Applies only after the ground-hit wait and while the lure is not in its under-camera lock.
    /// For example, 0.1 plus 0.2 × 0.5 gives 0.2, which is clamped to 0.15.
    /// </summary>
    public void AddHeight(float addHeight)
    {
        if(mGroundHitTimer >= WaitGroundHit && !m_Lure.GetComponent<LureAction>().getIsUnderCameraLock())
        {
            //移動量を算出
            m_CameraHeight += addHeight * Time.deltaTime;

            if (m_CameraHeight <= HeightMin)
            {
                m_CameraHeight = HeightMin;
            }

            //移動上限量を超える場合は値を修正する
            if (m_CameraHeight >= HeightMax)
            {
                m_CameraHeight = HeightMax;
            }
        }
    }

    public Transform getDefaultTransform()
    {
        return mDefaulttransform;
    }

    /// <summary>
    /// Sets the angle directly, with no frame-time scaling, unlike AddRotation.
    /// </summary>
    public override void ResetRotation(float rotation)
    {
        m_Rotation = rotation;
    }

    /// <summary>
    /// Sets any phase. This is the only entry into HookOffMove.
    /// </summary>
    public void SetHookOffCameraMode(Phase value)
    {
        mPhase = value;
    }

    public Phase GetPhase()
    {
        return mPhase;
    }

    /// <summary>
    /// Adds the named layer's bit to the camera's culling mask. DisableCullingMask clears it.
    /// </summary>
    public void ActiveCullingMask(string LayerName)
    {
        mMyCamera.cullingMask |= 1 << LayerMask.NameToLayer(LayerName);
    }

    public void DisableCullingMask(string LayerName)
    {
        mMyCamera.cullingMask &= ~(1 << LayerMask.NameToLayer(LayerName));
    }

    public void InitMoveTime()
    {
        mMoveTime = 0;
    }

    /// <summary>
    /// Restores the yaw captured at the hook-off midpoint, zeroes both yaw speeds, aims at the
    /// lure, brings the lure to the camera's height and levels the pitch. It then re-parents the
    /// fish and fills the history with Center so the yaw waits for new direction data. mPhase is
    /// not changed here.
    /// </summary>
    public void ResetRetryCamera()
    {
        transform.eulerAngles = mRetryEulerAngles;
        mCameraRotationY = mCameraRetryRortationY;
        mCameraRot = 0;
        m_FightCameraRotateSpeedAxisY = 0;

        transform.LookAt(m_Lure.transform.position + m_Offset);

        var pos = m_Lure.transform.position;
        pos.y = transform.position.y;
        m_Lure.transform.position = pos;

        var cameraRot = transform.localEulerAngles;
        cameraRot.x = 0.0f;
        transform.localEulerAngles = cameraRot;

        m_Range = FightRange;

        if (Singleton<FishManager>.Instance.FightFish)
        {
            Singleton<FishManager>.Instance.FightFish.transform.parent = transform;
        }

        //ファイト中と同じ処理をする
        for (int i = 0; i < fishSpeedArrayNum; i++)
        {
            //移動方向を分からなくした状態でスタート
            fishDirArray[i] = (int)MoveType.Center;
        }
    }
}
