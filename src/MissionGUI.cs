/*
 * Keeps a mission briefing panel in step with the GameManager singleton. Every frame it redraws
 * the weather, the time window, the mission text, the lure and cast limits and the stage name,
 * then decides whether the lock overlay covers the go-fishing button. When the singleton's
 * UnLockCheckFlag is set, it releases the current mission and saves once. When ClearMissionNum
 * holds a mission and no upgrade window is up, it pops a clear window and resets that number to -1
 * so the window opens only once. ReturnStageSelect, OpenMissionOpenWindow and CloseWindow switch
 * the panel, its overlay windows and the stage-select GUI on and off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissionGUI : MonoBehaviour
{
	// 回転表示GUI
	GameObject m_CurrentRotationGUI;
	/// <summary>
	/// Assigned from outside. ReturnStageSelect hides it only when it is set.
	/// </summary>
	public GameObject CurrentRotationGUI{
		get{
			return m_CurrentRotationGUI;
		}
		set{
			m_CurrentRotationGUI = value;
		}
	}
	private bool mIsPressStartButton;

	public bool IsPressStartButton
	{
		get{ return mIsPressStartButton;	}
	}


	//ミッションステージ選択GUI
	[SerializeField]
	private GameObject m_MissionStageSelectGUI;
	
	[SerializeField] private AutoTextSetter m_TimeZoneText;		// 時間帯文字エリア
	[SerializeField] private AutoTextSetter m_SeasonText;		// 季節文字エリア
	[SerializeField] private AutoTextSetter m_WeatherText;		// 天気文字エリア
	[SerializeField] private AutoTextSetter m_WaterTemperatureText;// 水温文字エリア
	[SerializeField] private AutoTextSetter m_MissionContents;	// ミッション文字エリア
	[SerializeField] private AutoTextSetter m_LimitLureText;	// 使用ルアー条件
	[SerializeField] private Text 			m_StartTimeText;	// 開始時間
	[SerializeField] private Text			m_EndTimeText;		// 終了時間
	[SerializeField] private Text			m_CastingLimitText;	// 回数条件
	[SerializeField] private GameObject 	m_LockGoFishingGUI;	// つりへ行くボタン	//鍵ロック
	[SerializeField] private GameObject 	m_SettingGUI;		// 設定画面
	[SerializeField] private GameObject		m_ItemPurchaseGUI;	// アイテム購入

	[SerializeField] private GameObject		m_3DRotationGUI;	// 3D回転

	//フレーム
	[SerializeField] private tk2dSprite		mLureTypeFrame;     // ルアー種類フレーム
	[SerializeField] private tk2dSprite		mCastNumFrame;      // キャスト数フレーム

	[SerializeField] private Text			mKeeperSizeText;	// キーパーサイズ

	[SerializeField] private tk2dSprite		mSelectStageName;	// ステージ名

	//ミッション達成窓
	[SerializeField] private GameObject		mMissionOpenFrame;	//達成時の窓
	[SerializeField] private Text		    mMissionOpenText;	//クリア用のテキスト

	[SerializeField] GameObject mFilter;		// フィルター

	/// <summary>
	/// Sprite-name prefixes indexed by the course's DisplaySegmentNumber. Index 2 gives
	/// "menu_name_field_hr05_jp", and an index outside 0–9 throws.
	/// </summary>
	private string[] mSelectStageFileName =
	{
		"hr04_",
		"hr06_",
		"hr05_",
		"hr07_",
		"hr09_",
	
		"hr05_",
		"hr06_",
		"hr07_",
		"hr08_",
		"hr09_"

	};

	//天気アイコン
	[Header("天気アイコン")]
	[SerializeField] private tk2dSprite		m_WeatherIcon;		// 天気アイコン


// Use this for initialization
private void Awake()
{
		// デバッグ用ステージ選択アンロック
		if (Singleton<DebugManager>.Instance.DebugParams.IsDebugLockEnterMission)
		{
			// Debug unlock: with the lock button's BoxCollider disabled, the button no longer
			// receives clicks even while it is shown.
			m_LockGoFishingGUI.GetComponent<BoxCollider>().enabled = false;
		}


}

// Update is called once per frame
void Update ()
{
	//ミッション情報GUIの描画更新
	MissionTextUpdate ();

	//ミッションGUIの更新
	MissionGUIUpdate ();
}

void MissionGUIUpdate()
{
	// 動画を見て鍵を開けたミッションを解放する
	if(Singleton<GameManager>.Instance.UnLockCheckFlag)
	{
		// The flag is cleared before releasing, so the release and Save run once for each time the
		// flag is set, not every frame.
		Singleton<GameManager>.Instance.UnLockCheckFlag = false;
		Singleton<GameManager>.Instance.setCourseRelease(Singleton<GameManager>.Instance.getCourseType(),Singleton<GameManager>.Instance.MissionNum);
		Singleton<GameManager>.Instance.Save();
	}

	// Mission 0 is never locked. For other missions the button's lock follows the release state of
	// the current course and mission.
	if(Singleton<GameManager>.Instance.MissionNum != 0)
	{
		if(Singleton<GameManager>.Instance.isCourseRelease(Singleton<GameManager>.Instance.getCourseType(),Singleton<GameManager>.Instance.MissionNum))
		{
			m_LockGoFishingGUI.gameObject.SetActive(false);
		}
		else
		{
			m_LockGoFishingGUI.gameObject.SetActive(true);
		}
	}
	else
	{
		m_LockGoFishingGUI.gameObject.SetActive(false);
	}

	// Runs last, so this debug flag overrides whatever state the checks above chose.
	if(Singleton<DebugManager>.Instance.DebugParams.IsNotDrawLockIconFlag == true)
		{
			m_LockGoFishingGUI.gameObject.SetActive(false);
		}


}

	//ミッション情報GUIの描画更新
void MissionTextUpdate()
{
	// The weather enum's number is padded to two digits, so weather 3 reads the
	// "mission/weather_03" text.
	m_WeatherText.setTextFileName("mission/weather_" + ((int)Singleton<GameManager>.Instance.GetMissionInformation.weather).ToString("D2"),0);

	//天気アイコン
		m_WeatherIcon.SetSprite("icon_wether_l_"+((int)Singleton<GameManager>.Instance.GetMissionInformation.weather).ToString("D2"));	

	// 開始時間、終了時間テキスト
	int startTimeH 	= Singleton<GameManager>.Instance.GetMissionInformation.startTimeHour;
	int startTimeM = Singleton<GameManager>.Instance.GetMissionInformation.startTimeMinute;
	int endTimeH 	= Singleton<GameManager>.Instance.GetMissionInformation.endTimeHour;
	int endTimeM 	= Singleton<GameManager>.Instance.GetMissionInformation.endTimeMinute;

	// Only the minutes are zero-padded: hour 6 and minute 5 show as "6:05".
	m_StartTimeText.text = startTimeH.ToString("D") + ":" + startTimeM.ToString("D2");
	m_EndTimeText.text = endTimeH.ToString("D") + ":" + endTimeM.ToString("D2");

	// ミッションテキストは釣場の種類、と
	// ミッション目標(あとミッションレベル）を見て、構成し表示する
		string courseTypeNum = Bass3Define.StageNameTbl[(int)Singleton<GameManager>.Instance.getCourseType()];	
		int missionIndex = Singleton<GameManager>.Instance.MissionNum;

		// Stays empty for Japanese and US English, so those languages read the base mission file.
		string missionDiff = string.Empty;	//日本語以外の場合、ミッション表記を変更する

		if (LanguageManager.Instance.CheckUSAEnglish() == false && LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
		{//日本語以外
			//重さ、重さ合計、長さのいずれかの条件がある場合は別ファイルを参照する
			if(Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishWeight != 0 || Singleton<GameManager>.Instance.GetMissionInformation.fishGrossWeight != 0 || Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishLength != 0)
			{
				missionDiff = Bass3Define.ChangeText;
			}
		}

		// Course 2 and mission 7 give "mission/hr02_mission_07", plus the ChangeText suffix when
		// one is set.
		m_MissionContents.setTextFileName("mission/" + "hr" +((int)Singleton<GameManager>.Instance.getCourseType()).ToString("D2") 
		    + "_mission_" + missionIndex.ToString("D2") + missionDiff, 0);

		//制限リミットを設定する
		m_LimitLureText.setTextFileName("mission/lure_limit_" + ((int)Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction).ToString("D2"),0);

		//制限リミットが無い場合に写らないようにする
		if (Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction == GameManager.LureConditionType.ALL)
		{
			// An ALL restriction hides both the lure text and its frame. Its text file is still
			// set on the line above.
			m_LimitLureText.gameObject.SetActive(false);
			mLureTypeFrame.gameObject.SetActive(false);
		}
		else
		{
			m_LimitLureText.gameObject.SetActive(true);
			mLureTypeFrame.gameObject.SetActive(true);
		}

		//キャスティング制限値
		if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
		{
				// 無制限の場合
				if (Singleton<GameManager>.Instance.GetMissionInformation.castingRestriction < 0 ) {
					m_CastingLimitText.text = "Unlimited";
					m_CastingLimitText.gameObject.SetActive( false );
					mCastNumFrame.gameObject.SetActive( false );
				} else if ( Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction == GameManager.LureConditionType.ALL) {
					m_CastingLimitText.text = Singleton<GameManager>.Instance.GetMissionInformation.castingRestriction.ToString() + "回まで";
					m_CastingLimitText.gameObject.SetActive(true);
					mCastNumFrame.gameObject.SetActive(true);
				} else {
					m_CastingLimitText.gameObject.SetActive( false );
					mCastNumFrame.gameObject.SetActive( false );
				}

		} else {
			// 無制限の場合
			if (Singleton<GameManager>.Instance.GetMissionInformation.castingRestriction < 0) {
				m_CastingLimitText.text = "Unlimited";
				m_CastingLimitText.gameObject.SetActive( false );
				mCastNumFrame.gameObject.SetActive( false );

			} else if (Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction == GameManager.LureConditionType.ALL) {
				m_CastingLimitText.text = Singleton<GameManager>.Instance.GetMissionInformation.castingRestriction.ToString() + " cast";
				m_CastingLimitText.gameObject.SetActive(true);
				mCastNumFrame.gameObject.SetActive(true);
			} else {
				m_CastingLimitText.gameObject.SetActive( false );
				mCastNumFrame.gameObject.SetActive( false );
			}

		}


		int gotoss = (int)Singleton<GameManager>.Instance.getCourseType();

			// The stage-name sprite always takes the "jp" suffix, whatever the language.
			mSelectStageName.SetSprite("menu_name_field_" + mSelectStageFileName[ Singleton_Data<CourseSegmentManager>.Instance.DisplaySegmentNumber[ gotoss ] ] + "jp");


		//釣り達成時のウィンドウ描画
		if ( Singleton<GameManager>.Instance.ClearMissionNum != -1 && !Singleton<GameManager>.Instance.IsUpgradeWindowFlag ) {					// 新クリアミッションあり

			// クリア
			OpenMissionOpenWindow(Singleton<GameManager>.Instance.ClearMissionNum);
			// Reset so the clear window opens once for each cleared mission, not on every frame.
			Singleton<GameManager>.Instance.ClearMissionNum = -1;

		}



}

	/// <summary>
	/// Plays the cancel sound, hides this panel and any rotation GUI, then shows the stage-select
	/// GUI if it is assigned.
	/// </summary>
	private void ReturnStageSelect()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		this.gameObject.SetActive(false);

		if(CurrentRotationGUI)
		{
			CurrentRotationGUI.SetActive(false);
		}

		if(m_MissionStageSelectGUI)
		{
			m_MissionStageSelectGUI.SetActive(true);
		}

	}

	/// <summary>
	/// 鍵の付いたミッションを押した: リワード広告へ行く（見終わると GameManager.UnLockMission）
	/// </summary>
	private void OnRewardAdsMove()
	{
		// The ad is shown only when IsLode is true. Otherwise the tap does nothing.
		if(AdmobRewardManager.Instance.IsLode)
		{
			AdmobRewardManager.Instance.Show(AdmobRewardManager.RewardState.StageRelease);
		}
	}

	private void OpenSettingGUI()
	{
		// Hands the go-fishing press to the GameGUIManager singleton.
		Singleton<GameGUIManager>.Instance.PressFishingGo();
	}

	private void LoadGameScene()
	{
	}

	/// <summary>
	/// Lets other code refresh the panel at once, in the same order Update uses.
	/// </summary>
	public void MissionInfoUpdate()
	{
		//ミッション情報GUIの描画更新
		MissionTextUpdate ();

		//ミッションGUIの更新
		MissionGUIUpdate ();
	}




	/// <summary>
	/// Sets OpenMissionWindowFlag and shows the filter, the frame and the text. The message is the
	/// language's prefix, the mission number and the suffix, so mission 3 sits between
	/// MissionOpenText_En_00 and _En_01 for non-Japanese languages.
	/// </summary>
	public void OpenMissionOpenWindow(int missionIndex)
	{
		Singleton<GameManager>.Instance.OpenMissionWindowFlag = true;
			mFilter.SetActive(true);
			mMissionOpenFrame.SetActive(true);

			mMissionOpenText.gameObject.SetActive (true);

		if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
		{
			mMissionOpenText.text = Bass3Define.MissionOpenText_Jp_00 + missionIndex.ToString() +  Bass3Define.MissionOpenText_Jp_01;
		}
		else
		{
			mMissionOpenText.text = Bass3Define.MissionOpenText_En_00 + missionIndex.ToString() + Bass3Define.MissionOpenText_En_01;
		}

	}

	/// <summary>
	/// Undoes OpenMissionOpenWindow: it clears the flag and hides the filter, the frame and the
	/// text.
	/// </summary>
	public void CloseWindow()
	{
			Singleton<GameManager>.Instance.OpenMissionWindowFlag = false;
			mFilter.SetActive(false);
			mMissionOpenFrame.SetActive(false);
			
			mMissionOpenText.gameObject.SetActive (false);
	}

}
