/*
 * Provides a debug layer for the fishing game: logging and ray-drawing wrappers that only act when
 * the serialized DebugParams enable log mode, and an immediate-mode OnGUI overlay of test buttons.
 * The overlay is rebuilt on every GUI event. A "Debug" button opens a main panel that edits player
 * level, lure levels, missions, avatars, items, money, ad flags, server test data, language and
 * several settings. In the "Game" scene a second button opens a fishing panel of toggles. Each
 * control has its own DebugParams gate, and state is spread across this singleton's fields, the
 * DebugParams object and GameManager's player data, with the fishing toggles exposed as public
 * fields and the DebugStaminaMax property.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// デバッグマネージャ
/// </summary>
public class DebugManager : Singleton<DebugManager>
{
    /// <summary>
    /// Settings object assigned in the inspector. Every gate in this class reads it through
    /// Instance.DebugParams, and several OnGUI buttons write their toggles straight back into it at
    /// run time.
    /// </summary>
    [SerializeField]
    private DebugParams debugParams;
    private bool debugParams_DebugBlurSimulation;

    /// <summary>
    /// Whether the main debug panel is open. The shared Debug/DebugCancel button flips it, and
    /// OnGUI checks it before drawing the panel block.
    /// </summary>
    private bool					debugButtonFlag					= false;
	/// <summary>
	/// Whether the fishing debug panel is open. The button that flips it is only drawn while the
	/// current scene is "Game".
	/// </summary>
	private bool					debugButtonFishingFlag			= false;
	/// <summary>
	/// Public toggles for the fishing panel. This class only writes them. Their defaults of false
	/// (and None for the size) mean no change in behaviour until a button is pressed.
	/// </summary>
	public  bool					debugBoatSpdUp					= false;
    public  bool					debugReelParfect				= false;
	public  bool					debugHookGaugeStop				= false;
	public  bool					debugMugenTimer					= false;
	/// <summary>
	/// Size chosen by the size button, which cycles it. None means no size is forced, and None is
	/// shown with its own caption.
	/// </summary>
	public  SchoolChild.SizeType	debugSizeType					= SchoolChild.SizeType.None;
	public  bool					debugTimeUp						= false;
	/// <summary>
	/// Private stamina toggle, readable from outside only through the DebugStaminaMax property.
	/// </summary>
	private bool					debugStaminaMax					= false;
	public  bool					debugGameSpeed					= false;
	/// <summary>
	/// Button captions. The toggle handlers overwrite several of them on each press, so the caption
	/// tracks the toggle's state. The other captions are fixed and are concatenated with live
	/// values (bonus time, language, flag values) when drawn.
	/// </summary>
	private string					debugadDispString				= "Disp = false";
	private string					debugReelParfectString			= "Parfect";
	private string					debugHookGaugeStopString  		= "HookStop";
	private string					debugMugenTimerString			= "TimeStop";
	private string					debugSendTournamentDummyData	= "トーナメント0";
	private string					debugSendTournamentDummyDataNext= "トーナメント1";
	private string					debugSendProfileDummyDataNext	= "プロフィール";
	private string					debugAllFishingPointActive		= "AllFishPointActive_false";
	private string					debugFishingPointRenge_Plus		= "FishingPointRenge_Plus";
	private string					debugFishingPointRenge_Minus	= "FishingPointRenge_Minus";
	private string					debugFishingPointRenge_Reset	= "debugFishingPointRenge_Reset";
	private string					debugBonusDay					= "ボーナス-1日\n";
	private string					LanguageChange					= "言語:";
	private string					debugStaminaMaxString			= "StaminaMax";
	private string					debugGameSpeedString			= "GameSpeed";
	private string                  debugSendTournamentNpcData      = "トーナメント用NPCデータ送信";
	private string                  debugInterstitialButtou         = "Interstitialデバッグ用ボタン";
	private string                  debugAdmobIDFlag                = "AdmobID flag = ";
	private string                  debugBoundaryLine               = "境界";
    private string                  debugEXPAdd                     = "EXPを99にする";
    private string                  debugBackgroundAdd              = "背景を更新する";

    /// <summary>
    /// Backing field for IsCreateNCMBEventManagerFlag. Within this class only that property reads
    /// or writes it.
    /// </summary>
    private bool                    mIsCreateNCMBEventManagerFlag;

    public DebugManager()
    {
    }

    /// <summary>
    /// Read-only access to the serialized settings. The gates in this class go through Instance, so
    /// they always consult the singleton's copy.
    /// </summary>
    public DebugParams DebugParams
    {
        get
        {
            return debugParams;
        }
    }
    void Start()
    {
        // Announces debug mode once when the object starts. The message goes through DebugLog, so
        // it only appears if IsDebugLogMode is also on.
        if(Instance.DebugParams.IsDebugMode) {
            Instance.DebugLog("デバッグモードが有効になっています。");
        }
    }
        
    void Update()
    {
    }

    /// <summary>
    /// デバッグログ表示
    /// </summary>
    /// <param name="str">出力する内容</param>
    public void DebugLog(object str)
    {
        // Output is gated on IsDebugLogMode, not IsDebugMode, so logging can be silenced while the
        // debug overlay stays available.
        if(Instance.DebugParams.IsDebugLogMode) {
            Debug.Log(str);
        }
    }

    public void DebugLog(string str)
    {
        // String overload. A string argument binds here at compile time instead of to the object
        // overload, and it behaves the same way.
        if(Instance.DebugParams.IsDebugLogMode) {
            Debug.Log(str);
        }
    }

    /// <summary>
    /// デバッグ時のみ、エラーログを表示
    /// </summary>
    public void DebugLogError(object str)
    {
        // Uses the same gate as DebugLog, so errors routed through here are silent whenever log
        // mode is off.
        if(Instance.DebugParams.IsDebugLogMode) {
            Debug.LogError(str);
        }
    }

    public void DebugLogError(string str)
    {
        if(Instance.DebugParams.IsDebugLogMode) {
            Debug.LogError(str);
        }
    }

    /// <summary>
    /// デバッグ時のみ、Unityのビュー上に線を画く
    /// </summary>
    /// <param name="start">スタート位置</param>
    /// <param name="dir">向かう方向</param>
    /// <param name="color">色</param>
    public void DebugDrawRay(Vector3 start, Vector3 dir, Color color)
    {
        // Also gated on IsDebugLogMode. Debug.DrawRay with no duration lasts a single frame, so
        // callers must call it every frame to keep the ray visible.
        if(Instance.DebugParams.IsDebugLogMode) {
            Debug.DrawRay(start, dir, color);
        }
    }

    /// <summary>
    /// デバッグ時のみ、引数の結果を確認する
    /// </summary>
    /// <param name="condition">表示するか条件</param>
    /// <param name="message">表示する文章</param>
    public void DebugAssert(bool condition, string message)
    {
        if(Instance.DebugParams.IsDebugLogMode) {
        }
    }


    /// <summary>
    /// GUI処理
    /// </summary>
    void OnGUI()
    {
        // Per-axis scale from a 960x640 design layout to the real screen, and every rect below is
        // multiplied by these factors. For example, on 1920x1280 both factors are 2, so a button
        // at x 60 with width 100 lands at x 120 with width 200. Because the axes scale separately,
        // aspect ratio is not preserved.
        float magni_speedW	= Screen.width  / 960f; 
		float magni_speedH	= Screen.height / 640f;
		
        if(Instance.DebugParams.IsDebugMode && Instance.DebugParams.IsDebugFpsDisp) {
            // Instantaneous rate from the last frame only: a deltaTime of 0.016 s shows 62.50.
            // Time.deltaTime is scaled, so while the game-speed button has timeScale at 10 the
            // shown value is a tenth of the real rate.
            float nowFps = 1f / Time.deltaTime;
            GUIStyleState state = new GUIStyleState();
            state.textColor = Color.cyan;
            GUIStyle style = new GUIStyle();
            style.normal = state;
            GUI.Label(new Rect(250 * magni_speedW, 0 * magni_speedH, 100 * magni_speedW, 100 * magni_speedH), "■FPS" + nowFps.ToString("f2"), style);
        }

		// The open and close buttons share one rect and test opposite values of the flag. Exactly
		// one of them is drawn per pass, and a click swaps which caption appears.
		if (Instance.DebugParams.IsDebugMode && !debugButtonFlag && GUI.Button(new Rect( 0 * magni_speedW,100 * magni_speedH,100 * magni_speedW,30 * magni_speedH),"Debug")) {
			debugButtonFlag = true;
		}
		if (Instance.DebugParams.IsDebugMode && debugButtonFlag   && GUI.Button(new Rect( 0 * magni_speedW,100 * magni_speedH,100 * magni_speedW,30 * magni_speedH),"DebugCancel")) {
			debugButtonFlag = false;
		}

		
		// The whole main panel runs only while it is open. It is laid out in design-space columns
		// at x 60, 200, 300, 350 and 400, and each section checks its own DebugParams gate.
		if (debugButtonFlag) {
		   //プレイヤーレベル設定
            if(Instance.DebugParams.IsDebugPlayerLvMode) {
                // GUI.Button is evaluated first, so the button is still drawn at level 99, but the
                // && makes a click there do nothing.
                if(GUI.Button(new Rect(60 * magni_speedW, 150 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "PlLvUp") && GameManager.Instance.PlayerLV != 99) { 
                    int exp = 0;
                    // Each step adds round(i*x + x) with x = BaseExpNum*correction(i+1), which is
                    // (i+1)*x. The total is therefore the sum over levels k = 1..LV of
                    // k*BaseExpNum*correction(k), with each term rounded separately. With
                    // BaseExpNum 100 and a correction of 1 everywhere, LV 3 gives 100+200+300 =
                    // 600. The bound reads PlayerData.LV before PlayerLV is incremented.
                    for(int i = 0 ; i < GameManager.Instance.PlayerData.LV ; i++)
                    {
                        exp += Mathf.RoundToInt(i * (Bass3Define.BaseExpNum * DefineTable.Instance.PlayerParame.GetEXPCorrection(i+1)) + Bass3Define.BaseExpNum * DefineTable.Instance.PlayerParame.GetEXPCorrection(i+1));
                    }
                    // Order of steps: raise the level, overwrite EXP with the computed total, then
                    // let DebugGetTackle and updateRank work on the new values.
                    GameManager.Instance.PlayerLV++;
                    GameManager.Instance.PlayerEXP = exp;
					GameManager.Instance.DebugGetTackle();
                    GameManager.Instance.updateRank();
                }
                // Mirror of the level-up button, with clicks ignored at level 1. Here the level is
                // decremented before the loop, and the loop bound is PlayerData.LV - 1, so for the
                // same LV value it sums one level fewer than the up button.
                if(GUI.Button(new Rect(60 * magni_speedW, 180 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "PlLvDown") && GameManager.Instance.PlayerLV != 1) {
                    GameManager.Instance.PlayerLV--;
                    int exp = 0;
                    for(int i = 0 ; i < GameManager.Instance.PlayerData.LV - 1 ; i++)
                    {
                        exp += Mathf.RoundToInt(i * (Bass3Define.BaseExpNum * DefineTable.Instance.PlayerParame.GetEXPCorrection(i+1)) + Bass3Define.BaseExpNum * DefineTable.Instance.PlayerParame.GetEXPCorrection(i+1));
                    }
                    GameManager.Instance.PlayerEXP = exp;
                    GameManager.Instance.updateRank();
                }
                // Black 30-point style, rebuilt on every pass, used for the GameManager.PlayerLV
                // readout beside the two buttons.
                GUIStyleState state = new GUIStyleState();
                state.textColor = Color.black;
                GUIStyle style = new GUIStyle();
                style.normal = state;
                style.fontSize = 30;
                GUI.Label(new Rect(170 * magni_speedW, 165 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "LV" + GameManager.Instance.PlayerLV.ToString("D"),style);
		    }
		    //ルアーレベル設定
            if(Instance.DebugParams.IsDebugLureLvMode) {
                if(GUI.Button(new Rect(60 * magni_speedW, 220 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "AllLureLvUp")) { 
                    // Raises lure slots 0 through 9 by one each, skipping any slot already at
                    // LureLvMax. The count of 10 is fixed here.
                    for(int i = 0 ; i < 10 ; i++)
                    {
                        int lureLv = GameManager.Instance.PlayerData.getLureLv(i);
                        if(lureLv != Bass3Define.LureLvMax) {
                            GameManager.Instance.PlayerData.setLureLv(i , lureLv + 1);
                        }
                    }
                }
                if(GUI.Button(new Rect(60 * magni_speedW, 250 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "AllLureLvDown")) {
                    // Lowers the same ten slots by one each, with a floor of 1.
                    for(int i = 0 ; i < 10 ; i++)
                    {
                        int lureLv = GameManager.Instance.PlayerData.getLureLv(i);
                        if(lureLv != 1) {
                            GameManager.Instance.PlayerData.setLureLv(i , lureLv - 1);
                        }
                    }
                }
                GUIStyleState state = new GUIStyleState();
                state.textColor = Color.black;
                GUIStyle style = new GUIStyle();
                style.normal = state;
                style.fontSize = 30;
                // The readout shows only slot 0's level.
                GUI.Label(new Rect(170 * magni_speedW, 230 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "ALLLV" + GameManager.Instance.PlayerData.getLureLv(0).ToString("D"),style);
            }
            //すべてのミッションをアクティブ状態にする
            if(Instance.DebugParams.isDebugAllMissionRelease) {
                if(GUI.Button(new Rect(60 * magni_speedW, 290 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "AllMission")) {
                    // Releases every mission index 0..MissionMaxNum-1 on every course. Courses are
                    // reached by casting 0..CourseNum-1, so the CourseType values must run
                    // contiguously from 0.
                    for(int i = 0 ; i < Bass3Define.CourseNum ; i++)
                    {
                        GameManager.CourseType course = (GameManager.CourseType)i;
                        for(int j = 0 ; j < Bass3Define.MissionMaxNum ; j++)
                        {
                            GameManager.Instance.setCourseRelease(course , j);
                        }
                    }
                }
            }
            //すべてのアバターを使えるようにする
            if(Instance.DebugParams.isDebugAllAvatar) {
                if(GUI.Button(new Rect(60 * magni_speedW, 330 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "AllAvatar")) {
                    // Marks faces 0-19, clothes 0-19 and boat types 0-5 as purchased. The boat
                    // indices are cast to BoatManager.BoatType.
                    for(int i = 0 ; i < 20 ; i++)
                    {
                        GameManager.Instance.PlayerData.setFacePurchasedFlag(i , true);
                    }
                    for(int i = 0 ; i < 20 ; i++)
                    {
                        GameManager.Instance.PlayerData.setClothesPurchasedFlag(i , true);
                    }
                    for(int i = 0 ; i < 6 ; i++)
                    {
                        GameManager.Instance.PlayerData.setBoatPurchasedFlag((BoatManager.BoatType)i , true);
                    }
                }
            }
            //すべてのアイテムを満タンにする
            if(Instance.DebugParams.isDebugAllItemFull) {
                if(GUI.Button(new Rect(60 * magni_speedW, 370 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "AllItemFull")) {
                    // Each press adds 9 to every item kind 0..ItemKindMax-1. Any cap on the count
                    // is left to addItemPossessionNum.
                    for(int i = 0 ; i < Bass3Define.ItemKindMax ; i++)
                    {
                        GameManager.Instance.PlayerData.addItemPossessionNum(i , 9);
                    }
                }
            }
            //モナー増やし
            if(Instance.DebugParams.isDebugMoner) {
                if(GUI.Button(new Rect(60 * magni_speedW, 410 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "MonerUp")) {
                    // Adds 1000, then clamps to 999999. For example, 999500 becomes 1000500 and is
                    // clamped to 999999.
                    GameManager.Instance.PlayerData.Money += 1000;
                    if(999999 <= GameManager.Instance.PlayerData.Money) {
                        GameManager.Instance.PlayerData.Money = 999999;
                    }
        
                }
                if(GUI.Button(new Rect(60 * magni_speedW, 440 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "MonerDown")) {
                    // Subtracts 1000, then floors at 0. For example, 400 becomes -600 and is set
                    // to 0.
                    GameManager.Instance.PlayerData.Money -= 1000;
                    if(GameManager.Instance.PlayerData.Money < 0) {
                        GameManager.Instance.PlayerData.Money = 0;
                    }
                }
                GUIStyleState state = new GUIStyleState();
                state.textColor = Color.black;
                GUIStyle style = new GUIStyle();
                style.normal = state;
                style.fontSize = 30;
                GUI.Label(new Rect(170 * magni_speedW, 435 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "Moner" + GameManager.Instance.PlayerData.Money.ToString("D"),style);
            }
            //広告切り変え
            if(Instance.DebugParams.isDebugAdDisp) {
                if(GUI.Button(new Rect(60 * magni_speedW, 480 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), debugadDispString)) {
                    // Flips BuyUpgrade and sets IsBuyCoin to the same new value, so the two stay
                    // equal. The caption reads "Disp = true" after BuyUpgrade goes false, and
                    // "Disp = false" after it goes true.
                    if(GameManager.Instance.PlayerData.BuyUpgrade == true) {
                        GameManager.Instance.PlayerData.BuyUpgrade = false;
                        GameManager.Instance.IsBuyCoin = false;
                        debugadDispString = "Disp = true";
                    } else if(GameManager.Instance.PlayerData.BuyUpgrade == false) {
                        GameManager.Instance.PlayerData.BuyUpgrade = true;
                        GameManager.Instance.IsBuyCoin = true;
                        debugadDispString = "Disp = false";
                    }
                }
            }
            //サイズ指定
            if(Instance.DebugParams.isDebugFishSize) {
                // The caption array is indexed by the enum's integer value, so Monster through
                // Small must map to 0 through 3. None is handled separately.
                string[] sizeTypeStr = new string[4]{"Monster","Big","Middle","Small"};
                string str = string.Empty;
                if(debugSizeType != SchoolChild.SizeType.None) {
                    str = sizeTypeStr[(int)debugSizeType];
                } else {
                    str = "None";
                }
                if(GUI.Button(new Rect(60 * magni_speedW, 520 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH),str)) {
                    // Each press steps to the next enum value, and stepping past Small wraps back
                    // to None.
                    debugSizeType++;
                    if(debugSizeType >= SchoolChild.SizeType.Small+1)  debugSizeType = SchoolChild.SizeType.None;
                }
            }
            //ダミートーナメントデータ送信
            if(Instance.DebugParams.isDebugSendTournamentDummyData) {
                // Sending a dummy tournament takes up to three presses. If EventCourseDay is 0 or
                // less, a press requests server time. If there is no ProfileId, a press sends the
                // profile. Otherwise, a press sets TournamentIndex to 0 and sends 20 dummy
                // records. Each early return ends this OnGUI pass, so every control after it is
                // skipped for that event. The status label is drawn only during the click event.
                if(GUI.Button(new Rect(200 * magni_speedW, 160 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH),debugSendTournamentDummyData)) {
                    GUIStyleState state = new GUIStyleState();
                    state.textColor = Color.black;
                    GUIStyle style = new GUIStyle();
                    style.normal = state;
                    style.fontSize = 30;
                    if(NCMBEventManager.Instance.EventCourseDay <= 0) {
                        NCMBEventManager.Instance.GetNiftyTime();
                        GUI.Label(new Rect(200 * magni_speedW, 160 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH),"日付取得",style);
                        return;
                    } else if(GameManager.Instance.NiftyCloudData.ProfileId == null) {
                        NCMBEventManager.Instance.SetProfileData(false);
                        GUI.Label(new Rect(200 * magni_speedW, 160 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH),"プロフィールデータ送信",style);
                        return;
                    } else {
                        GameManager.Instance.TournamentIndex = 0;
                        for(int i = 0 ; i < 20 ; i++)
                        {
                            NCMBEventManager.Instance.SetTournamentDummyData();
                        }
                        GUI.Label(new Rect(200 * magni_speedW, 160 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH),"ダミーデータ送信",style);
                    }
                }
                // Same three-step sequence for TournamentIndex 1, on the next row.
                if(GUI.Button(new Rect(200 * magni_speedW, 200 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH),debugSendTournamentDummyDataNext)) {
                    GUIStyleState state = new GUIStyleState();
                    state.textColor = Color.black;
                    GUIStyle style = new GUIStyle();
                    style.normal = state;
                    style.fontSize = 30;
                    if(NCMBEventManager.Instance.EventCourseDay <= 0) {
                        NCMBEventManager.Instance.GetNiftyTime();
                        GUI.Label(new Rect(200 * magni_speedW, 200 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH),"日付取得",style);
                        return;
                    } else if(GameManager.Instance.NiftyCloudData.ProfileId == null) {
                        NCMBEventManager.Instance.SetProfileData(false);
                        GUI.Label(new Rect(200 * magni_speedW, 200 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH),"プロフィールデータ送信",style);
                        return;
                    } else {
                        GameManager.Instance.TournamentIndex = 1;
                        for(int i = 0 ; i < 20 ; i++)
                        {
                            NCMBEventManager.Instance.SetTournamentDummyData();
                        }
                        GUI.Label(new Rect(200 * magni_speedW, 200 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH),"ダミーデータ送信",style);
                    }
                }
            }
            //ダミープロフィールデータ送信
            if(Instance.DebugParams.isDebugSendProfileDummyData) {
                // Same preconditions as the tournament buttons, but this sends 20 dummy profile
                // records and leaves TournamentIndex untouched.
                if(GUI.Button(new Rect(200 * magni_speedW, 240 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH),debugSendProfileDummyDataNext)) {
                    GUIStyleState state = new GUIStyleState();
                    state.textColor = Color.black;
                    GUIStyle style = new GUIStyle();
                    style.normal = state;
                    style.fontSize = 30;
                    if(NCMBEventManager.Instance.EventCourseDay <= 0) {
                        NCMBEventManager.Instance.GetNiftyTime();
                        GUI.Label(new Rect(200 * magni_speedW, 240 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH),"日付取得",style);
                        return;
                    } else if(GameManager.Instance.NiftyCloudData.ProfileId == null) {
                        NCMBEventManager.Instance.SetProfileData(false);
                        GUI.Label(new Rect(200 * magni_speedW, 240 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH),"プロフィールデータ送信",style);
                        return;
                    } else {
                        for(int i = 0 ; i < 20 ; i++)
                        {
                            NCMBEventManager.Instance.SetProfileDummyData();
                        }
                        GUI.Label(new Rect(200 * magni_speedW, 240 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH),"ダミーデータ送信",style);
                    }
                }
            }
			//釣り場表示
			if (Instance.DebugParams.IsDebugMode) {
				// Flips isDebugAllActiveFishPoint in the settings object and sets the caption to
				// the new value.
				if(GUI.Button(new Rect(200 *magni_speedW, 280 *magni_speedH, 200 * magni_speedW, 30 * magni_speedH), debugAllFishingPointActive)) {
					GUIStyleState state = new GUIStyleState();
					state.textColor = Color.black;
					GUIStyle style = new GUIStyle();
					style.normal = state;
					style.fontSize = 30;
					if(Instance.DebugParams.isDebugAllActiveFishPoint == true) {
						debugAllFishingPointActive = "AllFishPointActive_false";
						Instance.DebugParams.isDebugAllActiveFishPoint = false;
					}else if(Instance.DebugParams.isDebugAllActiveFishPoint == false) {
						debugAllFishingPointActive = "AllFishPointActive_true";
						Instance.DebugParams.isDebugAllActiveFishPoint = true;
					}
				}
				if(Instance.DebugParams.IsDebugMode) {
					if (GUI.Button(new Rect(200 * magni_speedW, 320 * magni_speedH, 200 * magni_speedW, 30 * magni_speedH), debugFishingPointRenge_Plus)) {
						GUIStyleState state = new GUIStyleState();
						state.textColor = Color.black;
						GUIStyle style = new GUIStyle();
						style.normal = state;
						style.fontSize = 30;
						// Widens the fishing-point activation distance by 5 per press, so three
						// presses from 0 give 15.
						Instance.DebugParams.isDebugFishingPointActiveDistance += 5.0f;
					}
				}
				if (GUI.Button(new Rect(200 * magni_speedW, 360 * magni_speedH, 200 * magni_speedW, 30 * magni_speedH), debugFishingPointRenge_Minus)) {
					GUIStyleState state = new GUIStyleState();
					state.textColor = Color.black;
					GUIStyle style = new GUIStyle();
					style.normal = state;
					style.fontSize = 30;
					// Narrows the same distance by 5 per press. No bound is applied here.
					Instance.DebugParams.isDebugFishingPointActiveDistance -= 5.0f;
				}
				if (GUI.Button(new Rect(200 * magni_speedW, 400 * magni_speedH, 200 * magni_speedW, 30 * magni_speedH), debugFishingPointRenge_Reset)) {
					GUIStyleState state = new GUIStyleState();
					state.textColor = Color.black;
					GUIStyle style = new GUIStyle();
					style.normal = state;
					style.fontSize = 30;
					// Puts the distance back to 0.
					Instance.DebugParams.isDebugFishingPointActiveDistance = 0.0f;
				}

			}
            //毎日ボーナス-1
            if(Instance.DebugParams.IsDebugMode) {
				// The caption shows the current BonusDayTime. Each press moves it back one day and
				// saves immediately.
				if(GUI.Button(new Rect(200 * magni_speedW, 440 * magni_speedH, 200 * magni_speedW, 30 * magni_speedH), debugBonusDay + Singleton<GameManager>.Instance.BonusDayTime)) {
                    GameManager.Instance.BonusDayTime -= System.TimeSpan.FromDays(1);
                    GameManager.Instance.Save();
				}
            }
            //言語切り替え
            if(Instance.DebugParams.IsDebugMode) {
                // The caption names the current language. After ChangeLanguage, the active scene
                // is reloaded by name so its content is rebuilt under the new setting.
                string NextLanguage = ((LanguageManager.Instance.inLanguage == SystemLanguage.Japanese) ? "日本語" : "英語");
				if(GUI.Button(new Rect(200 * magni_speedW, 480 * magni_speedH, 200 * magni_speedW, 30 * magni_speedH), LanguageChange + NextLanguage)) {
			 		LanguageManager.Instance.ChangeLanguage();
			 		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
			 	 }
            }

			//言語検査ボタン
			if(Instance.DebugParams.IsDebugMode) {
				// Same reload pattern for the English variant, with the caption chosen by
				// IsNotUSA.
				string NextLanguage = ((LanguageManager.Instance.IsNotUSA == true) ? "その他英語" : "アメリカ英語");
					if(GUI.Button(new Rect(400 * magni_speedW, 480 * magni_speedH, 200 * magni_speedW, 30 * magni_speedH), NextLanguage)) {
						LanguageManager.Instance.ChangeEnglish();
						SceneManager.LoadScene(SceneManager.GetActiveScene().name);
					}
			}

            if (Instance.DebugParams.IsTournamentNPCRegister)
            {
                // Needs an event day first: without one, a press only requests server time and
                // ends the pass. With one, a press sends NPC tournament data for indices 0 through
                // 9. The status label is drawn at y 440, not on the button's row.
                if (GUI.Button(new Rect(200 * magni_speedW, 500 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), debugSendTournamentNpcData))
                {
                    GUIStyleState state = new GUIStyleState();
                    state.textColor = Color.black;
                    GUIStyle style = new GUIStyle();
                    style.normal = state;
                    style.fontSize = 30;
                    if (NCMBEventManager.Instance.EventCourseDay <= 0)
                    {
                        NCMBEventManager.Instance.GetNiftyTime();
                        GUI.Label(new Rect(200 * magni_speedW, 440 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "日付取得", style);
                        return;
                    }
                    else
                    {
                        for (int i = 0; i < 10; i++ )
                        {
                            NCMBEventManager.Instance.SetNpcTournamentData(i);
                        }
                        GUI.Label(new Rect(200 * magni_speedW, 440 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "ダミーデータ送信", style);
                    }
                }
            }
			
			if(Instance.DebugParams.IsInterstitialStartButtonFlag){
				// Asks the interstitial manager to show an ad, passing false.
				if (GUI.Button(new Rect(200 * magni_speedW, 480 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), debugInterstitialButtou)) {
					AdMobInterstitialManager.Instance.show(false);
				}
			}
			//AdmobID　spec/free　切り替え
			if(Instance.DebugParams.IsDebugMode){
				// Flips IsAdMobIDFlag. The caption appends the flag's value as "True" or "False".
				if (GUI.Button(new Rect(200 * magni_speedW, 520 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), debugAdmobIDFlag + Instance.DebugParams.IsAdMobIDFlag.ToString()) ) {
						if (Instance.DebugParams.IsAdMobIDFlag == true) {
							Instance.DebugParams.IsAdMobIDFlag = false;
						} else {
							Instance.DebugParams.IsAdMobIDFlag = true;
						}
				 }
			}
			//課金有効
			if(Instance.DebugParams.IsDebugMode) {
		 		// One-way switch: it sets only BuyUpgrade, leaves IsBuyCoin alone and does not
		 		// save.
		 		if(GUI.Button(new Rect(200 * magni_speedW, 560 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), "BuyUpgrade")) {
			 	    GameManager.Instance.PlayerData.BuyUpgrade			= true;
		 		}
			}
			//EXP最大
			if(Instance.DebugParams.IsDebugMode) {
				if(GUI.Button(new Rect(200 * magni_speedW, 600 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), debugEXPAdd)) {
			 	    int exp = 0;
                    // Loops over levels i = 1..LV. While correction(i+1) is not 1, it adds
                    // round(i*B*correction(i+1)). Otherwise it adds round((L-1)*B*V) plus
                    // round((i-(L-1))*B), where B is BaseExpNum, L is EXPCorrectionLevel and V is
                    // EXPCorrectionVolume. For example, with B 100, L 3 and V 1.5, a step with
                    // correction 1 at i 5 adds 300 + 300 = 600.
                    for(int i = 1 ; i < GameManager.Instance.PlayerData.LV + 1 ; i++) {
                        if(DefineTable.Instance.PlayerParame.GetEXPCorrection(i+1) != 1) {
                            exp += Mathf.RoundToInt(i * Bass3Define.BaseExpNum * DefineTable.Instance.PlayerParame.GetEXPCorrection(i+1));
                        } else {//レベル上限に達している場合は上限のコレクション分のEXPを引く
                            exp += Mathf.RoundToInt((DefineTable.Instance.PlayerParame.EXPCorrectionLevel-1)*Bass3Define.BaseExpNum*DefineTable.Instance.PlayerParame.EXPCorrectionVolume);
                            exp += Mathf.RoundToInt((i - (DefineTable.Instance.PlayerParame.EXPCorrectionLevel-1)) * Bass3Define.BaseExpNum);
                        }
                    }
                    // Stores the total minus one, leaving EXP one point short of the computed sum,
                    // then saves.
                    GameManager.Instance.PlayerData.EXP = exp - 1;
				    GameManager.Instance.Save();
		 		}
			}
            //背景更新
            if(Instance.DebugParams.IsDebugMode)
            {
                if (GUI.Button(new Rect(350 * magni_speedW, 600 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), debugBackgroundAdd))
                {
                    // Backdates UpdateDayTime to a fixed parsed timestamp. This handler does not
                    // save.
                    GameManager.Instance.PlayerData.UpdateDayTime = System.DateTime.Parse("2016/04/01 00:00:00");
                }
            }
			//境界線切り替え
			if(Instance.DebugParams.IsDebugMode) {
				// The caption is built from the flag's value before the click. After a click flips
				// the flag, the new value shows on the next pass.
				bool debugBoundaryLineFlag = Instance.DebugParams.IsChangeBoundaryLine;
				if(GUI.Button(new Rect(300 * magni_speedW, 160 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), debugBoundaryLine + debugBoundaryLineFlag.ToString())) {
					GUIStyleState state = new GUIStyleState();
					state.textColor = Color.black;
					GUIStyle style = new GUIStyle();
					style.normal = state;
					style.fontSize = 30;
					if (Instance.DebugParams.IsChangeBoundaryLine == true) {
						Instance.DebugParams.IsChangeBoundaryLine = false;
					} else if (Instance.DebugParams.IsChangeBoundaryLine == false){
						Instance.DebugParams.IsChangeBoundaryLine = true;
					}
				}
			}
		}
		
		//釣り用デバッグ
		if(GameManager.Instance.getCurrentScene() == "Game") {
			// The fishing-panel open and close buttons appear only when getCurrentScene() returns
			// "Game". The panel block below checks only the flag.
			if(Instance.DebugParams.IsDebugMode && !debugButtonFishingFlag   && GUI.Button(new Rect(800 * magni_speedW,150 * magni_speedH,100 * magni_speedW,30 * magni_speedH),"DebugFishing")) {
				debugButtonFishingFlag = true;
			}
			if(Instance.DebugParams.IsDebugMode && debugButtonFishingFlag   && GUI.Button(new Rect(800 * magni_speedW,150 * magni_speedH,100 * magni_speedW,30 * magni_speedH),"DebugFishingCancel")) {
				debugButtonFishingFlag = false;
			}
		}
		
		if (debugButtonFishingFlag) {
            //ボートスピード変更
            if(Instance.DebugParams.isDebugBoatSpd) {
                // Flips the public debugBoatSpdUp. Its caption is fixed and does not reflect the
                // state.
                if(GUI.Button(new Rect(850 * magni_speedW,190 * magni_speedH,100 * magni_speedW,30 * magni_speedH),"BoatSpdUp")) {
                    if(debugBoatSpdUp == true) {
                        debugBoatSpdUp = false;
                    } else if(debugBoatSpdUp == false) {
                        debugBoatSpdUp = true;
                    }
                }
            }

			//無限タイマー
			if(Instance.DebugParams.isDebugFishSize) {
				// Time-stop toggle, shown under the isDebugFishSize gate. The caption is
				// "TimeStop" while off and "TimeStart" while on.
				if(GUI.Button(new Rect(850 * magni_speedW, 230 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), debugMugenTimerString)) {
					if(debugMugenTimer == true) {
						debugMugenTimerString = "TimeStop";
						debugMugenTimer = false;
					} else if(debugMugenTimer == false) {
						debugMugenTimerString = "TimeStart";
						debugMugenTimer = true;
					}
				}
			}
			//針射出ゲージ停止
			if(Instance.DebugParams.isDebugHookGaugeStop) {
				// Hook-gauge toggle. The caption is "HookStop" while off and "HookStart" while on.
				if(GUI.Button(new Rect(850 * magni_speedW,270 * magni_speedH,100 * magni_speedW,30 * magni_speedH), debugHookGaugeStopString)) {
					if(debugHookGaugeStop == true) {
						debugHookGaugeStopString = "HookStop";
						debugHookGaugeStop = false;
					} else if(debugHookGaugeStop == false) {
						debugHookGaugeStopString = "HookStart";
						debugHookGaugeStop = true;
					}
				}
			}
			//リールノーマルパーフェクト
			if(Instance.DebugParams.isDebugReelParfect) {
				// Reel toggle. The caption is "Parfect" while off and "Normal" while on.
				if(GUI.Button(new Rect(850 * magni_speedW,310 * magni_speedH,100 * magni_speedW,30 * magni_speedH), debugReelParfectString)) {
					if(debugReelParfect == true) {
						debugReelParfectString = "Parfect";
						debugReelParfect = false;
					} else if(debugReelParfect == false) {
						debugReelParfectString = "Normal";
						debugReelParfect = true;
					}
				}
			}
			//ゲームスピード倍増
			if(Instance.DebugParams.isDebugGameSpeed) {
				if(GUI.Button(new Rect(850 * magni_speedW, 350 * magni_speedH, 100 * magni_speedW, 30 * magni_speedH), debugGameSpeedString)) {
					string str = debugGameSpeedString;
					// From the default false, the first press sets timeScale to 1 and the flag to
					// true, and the next press sets timeScale to 10 and the flag back to false.
					// Time.timeScale is global, so the speed stays in effect after the panel
					// closes or the scene changes.
					if(debugGameSpeed == true) {
						str += "*10";
						Time.timeScale = 10.0f;
						debugGameSpeed = false;
					} else if(debugGameSpeed == false) {
						str += "*1";
						Time.timeScale = 1.0f;
						debugGameSpeed = true;
					}
				}
			}
			//スタミナ最大
			if(Instance.DebugParams.isDebugReelParfect) {
				// Stamina toggle, shown under the isDebugReelParfect gate. Its private flag is
				// read through DebugStaminaMax.
				if(GUI.Button(new Rect(850 * magni_speedW,430 * magni_speedH,100 * magni_speedW,30 * magni_speedH), debugStaminaMaxString)) {
					if(debugStaminaMax == true) {
						debugStaminaMaxString = "NormalStamina";
						debugStaminaMax = false;
					} else if(debugStaminaMax == false) {
						debugStaminaMaxString = "MaxStamina;";
						debugStaminaMax = true;
					}
				}
			}
		}
    }

    /// <summary>
    /// Read-only view of the stamina toggle set by the fishing panel.
    /// </summary>
    public bool DebugStaminaMax { 
		get { return debugStaminaMax;}
	}

    /// <summary>
    /// Plain get/set over the backing field, with no side effects.
    /// </summary>
    public bool IsCreateNCMBEventManagerFlag
    {
        get
        {
            return mIsCreateNCMBEventManagerFlag;
        }
        set
        {
            mIsCreateNCMBEventManagerFlag = value;
        }
    }
};
