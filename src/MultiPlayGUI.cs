/*
 * Keeps the versus mission panel in step with GameManager's current mission. Update, and the
 * public MissionInfoUpdate, first rewrite the weather, time range, mission text, lure and casting
 * limits and stage name, then show or hide the lock overlay on the go-fishing control. Most text
 * is chosen by building keys from two-digit indices and passing them to AutoTextSetter. A
 * ClearMissionNum other than -1 opens the mission-open popup one time, and CloseWindow dismisses
 * it; both set GameManager.OpenMissionWindowFlag. ReturnStageSelect hides this panel and its
 * rotation view and reactivates the stage select GUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiPlayGUI : MonoBehaviour
{
    /// <summary>
    /// Assigned from outside through CurrentRotationGUI; ReturnStageSelect hides it when it is set.
    /// </summary>
    private GameObject m_CurrentRotationGUI;

    private bool mIsPressStartButton = false;

    /// <summary>
    /// Indexed by the value DisplaySegmentNumber maps the course type to, so that value must be 0
    /// to 9 for the stage name sprite lookup.
    /// </summary>
    private string[] mSelectStageFileName = {
        "hr00_",
        "hr01_",
        "hr02_",
        "hr03_",
        "hr04_",
        "hr05_",
		"hr06_",
		"hr07_",
		"hr08_",
		"hr09_"
	};

	[SerializeField]
	private GameObject m_MissionStageSelectGUI;

	[SerializeField]
	private AutoTextSetter m_TimeZoneText;
	[SerializeField]
	private AutoTextSetter m_SeasonText;
	[SerializeField]
    private AutoTextSetter m_WeatherText;
    [SerializeField]
    private AutoTextSetter m_WaterTemperatureText;
    [SerializeField]
    private AutoTextSetter m_MissionContents;
	[SerializeField]
	private AutoTextSetter m_LimitLureText;
	[SerializeField]
	private Text m_StartTimeText;
	[SerializeField]
	private Text m_EndTimeText;
	[SerializeField]
	private Text m_CastingLimitText;

	[SerializeField]
	private GameObject m_LockGoFishingGUI;

	[SerializeField]
	private GameObject m_SettingGUI;

	[SerializeField]
	private GameObject m_ItemPurchaseGUI;

	[SerializeField]
	private GameObject m_3DRotationGUI;
  
    [SerializeField]
	private tk2dSprite mLureTypeFrame;

	[SerializeField]
	private tk2dSprite mCastNumFrame;

	[SerializeField]
	private Text mKeeperSizeText;

	[SerializeField]
	private tk2dSprite mSelectStageName;

	[SerializeField]
	private GameObject mMissionOpenFrame;
	[SerializeField]
	private Text mMissionOpenText;
	[SerializeField]
	private GameObject mFilter;


	[SerializeField]
    [Header("天気アイコン")]
	private tk2dSprite m_WeatherIcon;

	[SerializeField]
    [Header("時間の間に挟まっているテキスト")]
	private Text m_TimeBar;

	// Use this for initialization
	void Awake()
	{
		// With the debug lock flag on, the lock overlay's collider is disabled from the start, so
		// it no longer takes touches.
		if ( Singleton<DebugManager>.Instance.DebugParams.IsDebugLockEnterMission )
		{
			m_LockGoFishingGUI.GetComponent<BoxCollider>().enabled = false;
		}
	}

    void Update()
    {
        // Text is refreshed before the lock state, and this runs every frame, so changes to
        // GameManager show up on the next frame.
        MissionTextUpdate();
        MissionGUIUpdate();
    }

    public GameObject CurrentRotationGUI
    {
        set { m_CurrentRotationGUI = value; }
        get { return m_CurrentRotationGUI; }
    }

    public bool IsPressStartButton
    {
        get { return mIsPressStartButton; }
    }

    /// <summary>
	/// ミッションGUIの更新
	/// </summary>
	private void MissionGUIUpdate()
	{
		// Mission 0 never shows the lock; any other mission shows it only while isCourseRelease_VS
		// reports that mission as not released on the current course.
		if ( Singleton<GameManager>.Instance.MissionNum != 0 ) 
		{
			if ( Singleton<GameManager>.Instance.isCourseRelease_VS( Singleton<GameManager>.Instance.getCourseType(), Singleton<GameManager>.Instance.MissionNum ) )
			{
				m_LockGoFishingGUI.gameObject.SetActive( false );
			}
			else 
			{
				m_LockGoFishingGUI.gameObject.SetActive( true );
			}
		}
        else
        {
			m_LockGoFishingGUI.gameObject.SetActive( false );
        }
		// Checked last so the debug flag overrides the result above.
		if ( Singleton<DebugManager>.Instance.DebugParams.IsNotDrawLockIconFlag )
		{
			m_LockGoFishingGUI.gameObject.SetActive( false );
		}
    }

    //ミッション情報のテキストの更新
    private void MissionTextUpdate()
    {
        //天気の情報を更新
        m_WeatherText.setTextFileName( "mission/weather_" + ( ( int )Singleton<GameManager>.Instance.GetMissionInformation.weather ).ToString( "D2" ) );
        //天気のアイコンを変更
        m_WeatherIcon.SetSprite("icon_wether_l_" + ((int)Singleton<GameManager>.Instance.GetMissionInformation.weather).ToString("D2"));

		// Hours are printed without padding and minutes with two digits, so 9 and 5 give "9:05".
		int startHour		= Singleton<GameManager>.Instance.GetMissionInformation.startTimeHour;
		int startMinute		= Singleton<GameManager>.Instance.GetMissionInformation.startTimeMinute;
		int endHour			= Singleton<GameManager>.Instance.GetMissionInformation.endTimeHour;
		int endMinute		= Singleton<GameManager>.Instance.GetMissionInformation.endTimeMinute;

		m_StartTimeText.text = startHour.ToString("D") + ":" + startMinute.ToString("D2");  
		// An infinite-time mission shows only the start time followed by "～", with an empty end
		// time.
		if( Singleton<GameManager>.Instance.GetInfiniteTimeMission )
		{
			m_TimeBar.text = "～";
			m_EndTimeText.text = string.Empty;
		} 
		else 
		{
			m_TimeBar.text = "-";
			m_EndTimeText.text = endHour.ToString("D") + ":" + endMinute.ToString("D2");
		}

        //ミッション内容の情報を更新
        string segmentNum = "hr" + ((int)Singleton<GameManager>.Instance.getCourseType()).ToString("D2");
        int missionNum = Singleton<GameManager>.Instance.MissionNum;
		// Appended only outside Japanese and US English, and only when a weight, gross weight or
		// length condition is nonzero; otherwise the key ends with the mission number.
		string changeDelimiter = string.Empty;
		if( !LanguageManager.Instance.CheckUSAEnglish() && 
			LanguageManager.Instance.inLanguage != SystemLanguage.Japanese ) 
		{
			if( Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishWeight != 0 || 
				Singleton<GameManager>.Instance.GetMissionInformation.fishGrossWeight != 0 ||
				Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishLength != 0 ) 
			{
				changeDelimiter = Bass3Define.ChangeText;
			}
		}
        // For course 2 and mission 5 the key is "mission/hr02_vs_05" plus the delimiter.
        m_MissionContents.setTextFileName( "mission/hr" + ( ( int )Singleton<GameManager>.Instance.getCourseType() ).ToString( "D2" ) + "_vs_" + missionNum.ToString( "D2" ) + changeDelimiter);
		m_LimitLureText.setTextFileName("mission/lure_limit_" + ((int)Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction).ToString("D2"));

		// With no lure restriction (ALL), the lure limit text and its frame are hidden.
		if( Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction == GameManager.LureConditionType.ALL ) 
		{
			m_LimitLureText.gameObject.SetActive( false );
			mLureTypeFrame.gameObject.SetActive( false );
		} 
		else 
		{
			m_LimitLureText.gameObject.SetActive( true );
			mLureTypeFrame.gameObject.SetActive( true );
		}

		// The two language branches differ only in the count suffix. A negative limit hides the
		// casting display. A limit is shown only when lures are unrestricted, so a lure
		// restriction hides the cast count.
		if( LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ) 
		{
			if( Singleton<GameManager>.Instance.GetMissionInformation.castingRestriction < 0 ) 
			{
				m_CastingLimitText.text = "Unlimited";
				m_CastingLimitText.gameObject.SetActive( false );
				mCastNumFrame.gameObject.SetActive( false );
			}
			else if( Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction == GameManager.LureConditionType.ALL )
			{
				m_CastingLimitText.text = Singleton<GameManager>.Instance.GetMissionInformation.castingRestriction.ToString() + "回まで";
				m_CastingLimitText.gameObject.SetActive( true );
				mCastNumFrame.gameObject.SetActive( true );
			} 
			else 
			{
				m_CastingLimitText.gameObject.SetActive( false );
				mCastNumFrame.gameObject.SetActive( false );
			}
		} 
		else 
		{
			if( Singleton<GameManager>.Instance.GetMissionInformation.castingRestriction < 0 ) 
			{
				m_CastingLimitText.text = "Unlimited";
				m_CastingLimitText.gameObject.SetActive( false );
				mCastNumFrame.gameObject.SetActive( false );
			}
			else if( Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction == GameManager.LureConditionType.ALL )
			{
				m_CastingLimitText.text = Singleton<GameManager>.Instance.GetMissionInformation.castingRestriction.ToString() + " cast";
				m_CastingLimitText.gameObject.SetActive( true );
				mCastNumFrame.gameObject.SetActive( true );
			} 
			else 
			{
				m_CastingLimitText.gameObject.SetActive( false );
				mCastNumFrame.gameObject.SetActive( false );
			}
		}

        // The course type is mapped through DisplaySegmentNumber first, so the displayed name can
        // differ from the course index.
        int setNum = (int)Singleton<GameManager>.Instance.getCourseType();

        mSelectStageName.SetSprite( "menu_name_field_" + mSelectStageFileName[ Singleton_Data<CourseSegmentManager>.Instance.DisplaySegmentNumber[ setNum ] ] + "jp" );

		// Resetting to -1 right after opening matters because this runs every frame; without it
		// the popup would reopen each frame. It waits while the upgrade window flag is set.
		if( Singleton<GameManager>.Instance.ClearMissionNum != -1 && !Singleton<GameManager>.Instance.IsUpgradeWindowFlag ) 
		{
			OpenMissionOpenWindow( Singleton<GameManager>.Instance.ClearMissionNum );
			Singleton<GameManager>.Instance.ClearMissionNum = -1;
		}
    }

    private void ReturnStageSelect()
    {
        Singleton< SoundManager >.Instance.PlaySE( "seCancel" );

        this.gameObject.SetActive( false );
        // Unity objects test false when unassigned or destroyed, so missing references are
        // skipped.
        if ( m_CurrentRotationGUI )
        {
            m_CurrentRotationGUI.SetActive( false );
        }

        if ( m_MissionStageSelectGUI )
        {
            m_MissionStageSelectGUI.SetActive( true );
        }
    }

	//ゲーム開始
	private void OpenSettingGUI()
	{
		//ゲームシーンを読み込む前に画面を遷移させることにしたため、GUIManager内のボタンの処理で全て処理することにした
		Singleton<GameGUIManager>.Instance.PressFishingGo();
	}

    private void LoadGameScene()
    {
    }

	/// <summary>
	/// ミッション情報の更新
	/// </summary>
	public void MissionInfoUpdate()
	{
		// Same order as Update, so callers can refresh the panel immediately instead of waiting a
		// frame.
		MissionTextUpdate();
		MissionGUIUpdate();
	}

	/// <summary>
	/// ミッションオープンウィンドウを開く処理
	/// </summary>
	/// <param name="missionIndex">解放されたミッションの番号</param>
	public void OpenMissionOpenWindow( int missionIndex )
	{
		// The filter is activated together with the frame and text, and CloseWindow turns all of
		// them off again.
		Singleton< GameManager >.Instance.OpenMissionWindowFlag = true;
		mFilter.SetActive( true );
		mMissionOpenFrame.SetActive( true );
		mMissionOpenText.gameObject.SetActive( true );
		// The message is a fixed prefix, the mission number and a fixed suffix, in Japanese or
		// otherwise English.
		if( LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ) 
		{
			mMissionOpenText.text = Bass3Define.MissionOpenText_Jp_00 + missionIndex.ToString() + Bass3Define.MissionOpenText_Jp_01;
		}	
		else 
		{
			mMissionOpenText.text = Bass3Define.MissionOpenText_En_00 + missionIndex.ToString() + Bass3Define.MissionOpenText_En_01;
		}
	}

	/// <summary>
	/// ミッションオープンウィンドウをクローズする処理
	/// </summary>
	public void CloseWindow()
	{
		// Clears the flag that OpenMissionOpenWindow set and hides the same three objects.
		Singleton< GameManager >.Instance.OpenMissionWindowFlag = false;
		mFilter.SetActive( false );
		mMissionOpenFrame.SetActive( false );
		mMissionOpenText.gameObject.SetActive( false );
	}
}
