/*
 * Holds debug switches as a ScriptableObject asset that other code reads through properties.
 * Nearly every property returns its field exactly as set in the Inspector; only FishEatFast also
 * requires isDebugMode, so the master debug switch does not gate the other switches. A few
 * properties have setters, which let runtime code change those values on the shared asset.
 * OnValidate pushes two Inspector values straight into the running game: timeScale into
 * Time.timeScale, and the itemUse checkboxes into ItemManager item flags when that manager exists.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// デバッグフラグを見る用データ
/// </summary>
public class DebugParams : ScriptableObject
{
    /// <summary>
    /// Master debug switch; apart from its own property, it only affects FishEatFast.
    /// </summary>
    [SerializeField]
    [Header("デバッグモード")]
    private bool isDebugMode;
    [SerializeField]
    private bool isDebugFpsDisp;
    /// <summary>
    /// OnValidate copies this int into Time.timeScale, so only whole speeds are possible: 1 is
    /// normal, 2 doubles game time, and 0 stops time-scaled updates.
    /// </summary>
    [SerializeField]
    private int timeScale = 1;

    [SerializeField]
    [Header("ログモード")]
    private bool isDebugLogMode;
    /// <summary>
    /// One of the few values with a public setter, so runtime code can switch the debug GUI without
    /// the Inspector.
    /// </summary>
    [SerializeField]
    private bool debugGuiEnabled;
    [SerializeField]
    private bool skipGameStartAnimations;
    [SerializeField]
    private bool isPlayerLvMode;
    [SerializeField]
    private bool isLureLvMode;
    [SerializeField]
    private bool isAllMissionRelease;
    [SerializeField]
    private bool isAllAvatar;
    [SerializeField]
    private bool isAllItemFull;
    [SerializeField]
    private bool isAllLureFull;
    [SerializeField]
    private bool isMoner;
    [SerializeField]
    private bool isAdDisp;
    [SerializeField]
    private bool isBoatSpd;
    [SerializeField]
    private bool isMugenFish;
    [SerializeField]
    private bool isHookGaugeStop;
    [SerializeField]
    private bool isReelParfect;
    [SerializeField]
    private bool isFishSizeType;
    /// <summary>
    /// Has no effect unless isDebugMode is also on; see FishEatFast.
    /// </summary>
    [SerializeField]
    private bool fishEatFast = false;
    [SerializeField]
    private bool lureColliderDisp = false;
    [Header("魚のアピール値を頭の上に表示")]
    [SerializeField]
    private bool lureFishPointrDisp = false;
    [SerializeField]
    private GameManager.DebugLanguageType debugLanguage;
    [SerializeField]
    [Tooltip("チュートリアルの矢印位置設定用")]
    private bool tutorialArrowPositionSet = false;
    [SerializeField]
    [Tooltip("トーナメントのダミーデータ送信ボタン表示フラグ")]
    private bool debugSendTournamentDummyData;
    [SerializeField]
    [Tooltip("プロフィールのダミーデータ送信ボタン表示フラグ")]
    private bool debugSendProfileDummyData;
    /// <summary>
    /// Exposed as isDebugPositionType despite the is prefix; the value is a
    /// SchoolController.PositionType, not a flag.
    /// </summary>
    [SerializeField]
    [Tooltip("設定された層に魚を配置")]
    /// <summary>
    /// 設定された層に魚を配置
    /// </summary>
    private SchoolController.PositionType debugPositionType;
    /// <summary>
    /// Defaults to false and can be set at runtime through isDebugAllActiveFishPoint.
    /// </summary>
    [SerializeField]
    [Tooltip("フィッシングポイントをすべて表示するフラグ true 全表示")]
    /// <summary>
    /// フィッシングポイントをすべて表示するフラグ true 全表示
    /// </summary>
    private bool debugAllActiveFishPoint = false;

    /// <summary>
    /// Settable at runtime; the default of 0 adds nothing to the base of 50 named in the tooltip.
    /// </summary>
    [SerializeField]
    [Tooltip("魚のアクティブ距離変更　50＋この値")]
    /// <summary>
    /// 魚のアクティブ距離変更　50＋この値
    /// </summary>
    private float debugFishingPointActiveDistance = 0.0f;
    [SerializeField]
    private bool isGameSpeed;
    [SerializeField]
    private bool isForcedRetryHookOff;
    [SerializeField]
    private bool isDebugReinglingArea;
    [SerializeField]
    [Tooltip("無限ボーナス")]
    private bool isDebugInfinityBonus;
    /// <summary>
    /// Like isWeatherChange and isMonsterSizeChange below, this holds an enum value read through an
    /// Is-named property, not a bool.
    /// </summary>
    [Tooltip("魚のサイズを強制変更")]
    [SerializeField]
    private SchoolChild.SizeType isSizeChange;
    [Tooltip("天気を強制変更")]
    [SerializeField]
    private GameManager.Weather isWeatherChange;
    [SerializeField]
    [Tooltip("モンスターサイズの大きさ分類を強制変更")]
    private SchoolChild.SizeType isMonsterSizeChange;

    /// <summary>
    /// One flag chooses between two actions; per its tooltip, true sends the NPC tournament data
    /// and false updates it.
    /// </summary>
    [SerializeField]
    [Tooltip("NPCのトーナメントデータ送信、更新フラグ true送信 false更新")]
    private bool isTournamentNPCRegister;
    [SerializeField]
    [Tooltip("Interstitial開始ボタン表示")]
    private bool isInterstitialStartButtonFlag;
    /// <summary>
    /// Has a public setter, so code can switch between the test and live ad IDs at runtime, per its
    /// tooltip.
    /// </summary>
    [SerializeField]
    [Tooltip("広告ID分岐trueテスト用false本番用")]
    private bool isAdMobIDFlag;
    [SerializeField]
    [Tooltip("FPS表示フラグ")]
    private bool isDrawFPSFlag;

    [Tooltip("リビジョン番号表示フラグ")]
    [SerializeField]
    private bool isDrawRevisionFlag;
    [Tooltip("ミッション,フリー全ロック非表示フラグ true全非表示")]
    [SerializeField]
    private bool isNotDrawLockIconFlag;
    /// <summary>
    /// Settable at runtime; per the tooltip, a set weight or length target is shifted to plus or
    /// minus one of the given value.
    /// </summary>
    [SerializeField]
    [Tooltip("重さ長さの指定がある時指定された値±1した値に変える")]
    private bool isChangeBoundaryLine;
    [SerializeField]
    [Tooltip("ミッションクリアデバッグボタン表示非表示フラグ")]
    private bool isMissionClearButtonFlag;

    [SerializeField]
    [Header("ルアーアクションのレベルをスキップするかどうか")]
    private bool m_ActionLevelSkip = false;
    /// <summary>
    /// 色々なアニメーションスキップ
    /// </summary>
    public bool SkipGameStartAnimations { get { return skipGameStartAnimations; } }
    public bool IsDebugMode { get { return isDebugMode; } }
    public bool IsDebugFpsDisp { get { return isDebugFpsDisp; } }
    public bool DebugGuiEnabled { get { return debugGuiEnabled; } set { debugGuiEnabled = value; } }
    /// <summary>
    /// Combines the two flags so that the fast-eating option cannot apply while debug mode is off.
    /// </summary>
    public bool FishEatFast
    {
        get
        {
            return (isDebugMode && fishEatFast);
        }
    }

    public int TimeScale { get { return timeScale; } }
    public bool IsDebugLogMode { get { return isDebugLogMode; } }

    /// <summary>
    /// Like most flags here, the player and lure level modes are returned whatever isDebugMode
    /// holds.
    /// </summary>
    public bool IsDebugPlayerLvMode { get { return isPlayerLvMode; } }
    public bool IsDebugLureLvMode { get { return isLureLvMode; } }
    public bool IsDebugInfinityBonus { get { return isDebugInfinityBonus; } }

    /// <summary>
    /// フックオフを出来ないようにする
    /// </summary>
    [Header("フックオフを出来ないようにする")]
    [Tooltip("true:On false:Off")]
    [SerializeField]
    private bool isNotHookOff;


    /// <summary>
    /// ミッションの選択のみ
    /// </summary>
    public bool isDebugAllMissionRelease { get { return isAllMissionRelease; } }
    /// <summary>
    /// 服全部
    /// </summary>
    public bool isDebugAllAvatar { get { return isAllAvatar; } }
    /// <summary>
    /// アイテム全所持
    /// </summary>
    public bool isDebugAllItemFull { get { return isAllItemFull; } }
    /// <summary>
    /// ルアー全所持
    /// </summary>
    public bool isDebugAllLureFull { get { return isAllLureFull; } }
    /// <summary>
    /// 所持金9999999
    /// </summary>
    public bool isDebugMoner { get { return isMoner; } }
    /// <summary>
    /// 広告の表示
    /// </summary>
    public bool isDebugAdDisp { get { return isAdDisp; } }
    /// <summary>
    /// ボートの進む速度をアップさせる あくまで速くする
    /// </summary>
    public bool isDebugBoatSpd { get { return isBoatSpd; } }
    /// <summary>
    /// 魚力無限 魚の能力値を下げる 止まるので実質無限
    /// </summary>
    public bool isDebugMugenFish { get { return isMugenFish; } }
    /// <summary>
    /// フックゲージ停止　よく読んで　あくまで止まる　フッキングポイントは有効
    /// </summary>
    public bool isDebugHookGaugeStop { get { return isHookGaugeStop; } }
    /// <summary>
    /// パーフェクトよんでね。
    /// </summary>
    public bool isDebugReelParfect { get { return isReelParfect; } }

    public bool isDebugGameSpeed { get { return isGameSpeed; } }

    public bool isDebugFishSize { get { return isFishSizeType; } }

    public bool isDebuglureColliderDisp { get { return lureColliderDisp; } }
    public bool isDebuglureFishPointrDisp { get { return lureFishPointrDisp; } }

    public bool isDebugForcedRetryHookOff { get { return isForcedRetryHookOff; } }

    /// <summary>
    /// NCMBのサーバーのデバック判定用
    /// </summary>
    [Tooltip("デバックならTRUE")]
    [Header("NCMBのサーバーのデバック判定用")]
    [SerializeField]
    private bool isDebugServerFlag;
    /// <summary>
    /// サーバーの種類
    /// </summary>
    [Header("サーバーの種類")]
    [Tooltip("Developer:開発者用\nDebug:デバッグ用\nRelease:公開用\n")]
    [SerializeField]
    private NCMBEventManager.AccessPointServer m_AccessPointServer;

    public bool IsDebugServerFlag { get { return isDebugServerFlag; } }

    #region ハードの設定

    /// <summary>
    /// バイブを使わない設定
    /// </summary>
    [Header("バイブレーションを使わないフラグ")]
    [Tooltip("true:On false:Off")]
    [SerializeField]
    private bool isNotVibration;

    #endregion
	
	[Tooltip("true:On false:Off")]
    [Header("各モードに入る時の通信を行わない")]
    [SerializeField] private bool isNotEnterModeConnecting;
    public bool IsNotVibration { get { return isNotVibration; } }
    public bool IsNotHookOff { get { return isNotHookOff; } }
    public bool IsNotEnterModeConnecting { get { return isNotEnterModeConnecting;} }
    [Tooltip("true:On false:Off")]
    [Header("ロックされているミッションでも入れるようにする")]
    [SerializeField]
    private bool isDebugLockEnterMission;
    public bool IsDebugLockEnterMission { get { return isDebugLockEnterMission; } }
    [Tooltip("true:On false:Off")]
    [Header("ステージを全部解放する")]
    [SerializeField]
    private bool isDebugReleaseStage;
    public bool IsDebugReleaseStage { get { return isDebugReleaseStage; } }

    [Header("すべての魚を常時アクティブ状態にする")]
    [SerializeField]
    [Tooltip("true:On false:Off")]
    private bool isAllFishActive;
    public bool IsAllFishActive { get { return isAllFishActive; } }

    public GameManager.DebugLanguageType DebugLanguage { get { return debugLanguage; } }

    public bool isTutorialArrowPositionSet { get { return tutorialArrowPositionSet; } }

    public bool isDebugSendTournamentDummyData { get { return debugSendTournamentDummyData; } }
    public bool isDebugSendProfileDummyData { get { return debugSendProfileDummyData; } }

    public SchoolController.PositionType isDebugPositionType { get { return debugPositionType; } }

    /// <summary>
    /// Returns the Inspector choice of server type; it is read separately from IsDebugServerFlag,
    /// and neither value is derived from the other here.
    /// </summary>
    public NCMBEventManager.AccessPointServer AccessPointServer { get { return m_AccessPointServer; } }
    /// <summary>
    /// These setters write the asset field directly; in the Unity Editor, values changed this way
    /// on an asset during Play Mode remain after Play Mode ends.
    /// </summary>
    public bool isDebugAllActiveFishPoint { get { return debugAllActiveFishPoint; } set { debugAllActiveFishPoint = value; } }
    public float isDebugFishingPointActiveDistance { get { return debugFishingPointActiveDistance; } set { debugFishingPointActiveDistance = value; } }

    /// <summary>
    /// アイテム使用
    /// </summary>
    [Tooltip("アイテム使用フラグ")]
    [SerializeField]
    private bool[] itemUse = new bool[10];


    public bool IsDebugReinglingArea { get { return isDebugReinglingArea; } }

    public SchoolChild.SizeType IsSizeChange { get { return isSizeChange; } }

    public GameManager.Weather IsWeatherChange { get { return isWeatherChange; } }

    public SchoolChild.SizeType IsMonsterSizeChange { get { return isMonsterSizeChange; } }

    public bool IsTournamentNPCRegister {get{return isTournamentNPCRegister;}}

    public bool IsInterstitialStartButtonFlag { get { return isInterstitialStartButtonFlag; } }
    public bool IsAdMobIDFlag { get { return isAdMobIDFlag; } set { isAdMobIDFlag = value; } }
    public bool IsDrawFPSFlag { get { return isDrawFPSFlag; } }

    public bool IsDrawRevisionFlag { get { return isDrawRevisionFlag; } }

    public bool IsNotDrawLockIconFlag { get { return isNotDrawLockIconFlag; } }

    public bool IsChangeBoundaryLine { get { return isChangeBoundaryLine; } set { isChangeBoundaryLine = value; } }
    public bool IsMissionClearButtonFlag { get { return isMissionClearButtonFlag; } }
    public bool ActionLevelSkip { get { return m_ActionLevelSkip; } }

    /// <summary>
    /// Unity calls this in the Editor when the asset loads or an Inspector value changes, so the
    /// time scale and item flags follow each edit at once, including during Play Mode.
    /// </summary>
    void OnValidate()
    {
        // Runs on every validation, so any Inspector edit to this asset also resets Time.timeScale
        // to this value and overrides speed changes made elsewhere.
        Time.timeScale = TimeScale;

        // Skips the item sync when no ItemManager instance is alive, so only the time scale is
        // applied then.
        if (ItemManager.IsAlive)
        {
            // The fixed count of 10 matches the new bool[10] default; itemUse and
            // Bass3Define.ItemFlags must each hold at least 10 entries, and entry i of one pairs
            // with entry i of the other.
            for (int i = 0; i < 10; i++)
            {
                // Both states are written each time, so clearing a box removes the item flag
                // instead of leaving it set; for example, itemUse[3] false calls
                // FlagOff(ItemFlags[3]).
                if (itemUse[i])
                {
                    ItemManager.Instance.FlagOn(Bass3Define.ItemFlags[i]);
                }
                else
                {
                    ItemManager.Instance.FlagOff(Bass3Define.ItemFlags[i]);
                }
            }
        }
    }


    // Update is called once per frame
    void Update()
    {

    }
}
