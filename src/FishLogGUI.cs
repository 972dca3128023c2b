/*
 * Shows the list of fish caught so far, either as a pause menu or after fishing ends, and restores
 * the in-game GUI when closed. OpenFishLog stores the mode and activates the object, which runs
 * OnEnable: it swaps buttons, hides HUD objects, picks a description text by game mode and builds
 * one row per catch. CloseFishLog deactivates it, so OnDisable destroys those rows, then restores
 * the HUD and resumes time. LoadMainMenu leaves for the title screen, either at once or after an
 * interstitial ad whose closing Update polls for.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class FishLogGUI : MonoBehaviour
{
	[SerializeField] GameObject m_BoatMoveGUI;
	[SerializeField] GameObject m_CastingGUI;
	[SerializeField] GameObject m_AnotherWindowCamera;
	[SerializeField] GameObject m_CastingCamera;
	//中から行われるGUIの処理はここに触れられないようにする。
	[SerializeField] GameObject[] m_HideGameObject;
	[SerializeField] GameObject[] m_ResultHideGameObject;
	[SerializeField] AutoTextSetter m_DescriptionText;
	[SerializeField] GameObject m_ScrollViewContent;
	[SerializeField] RectTransform m_ContentRectTrans;
	[SerializeField] GameObject m_OkButton;
	[SerializeField] GameObject m_QuitButton;
	[SerializeField] GameObject m_BackButton;
	[SerializeField] GameObject m_CameraFream;
	[SerializeField] GameObject m_TargetCameraFream;
	[SerializeField] GameObject m_TargetCameraText;
	[SerializeField] GameObject m_TargetIcon;
	[SerializeField] GameObject m_VibrationButton;
	public enum OpenType
	{
		PauseState,
		LandingState,
	}
	/// <summary>
	/// Index names for m_HideGameObject: CloseFishLog compares array positions with CameraFrame and
	/// EquipWindow, so that array's inspector order must follow this enum. Num is the member count.
	/// </summary>
	public enum HideGUI
	{
		Button,
		VirtualPad,
		EquipWindow,
		TimeParent,
		CameraFrame,
		MissionGUI,
		NpcGetFishIconGUI,
		SoloMissionGUI,
		Num,
	}
	/// <summary>
	/// Set when the casting camera was active at open time, so CloseFishLog hides the virtual pad
	/// and turns the camera controller back on.
	/// </summary>
	bool mIsActiveBoatMoveGUI;
	readonly Color BlueColor = new Color(0.5686f, 0.6196f, 0.7647f);
	FishLogGUI.OpenType mOpenType;
	/// <summary>
	/// Rows that fit the base content height; past this the content grows by AddHeightValue per
	/// extra row, e.g. 8 fish at unit scale give 300 + 3 × 60 = 480.
	/// </summary>
	const int ViewMax = 5;
	const float AddHeightValue = 60.0f;
	//基準解像度
	const float ReferenceWidth = 480f;
	/// <summary>
	/// Unscaled local position of the first row. Each later row sits 60 lower, matching
	/// AddHeightValue, and both axes are multiplied by the resolution scale.
	/// </summary>
	const float ReferenceHeight = -30f;
	const float FixHeight = 300.0f;
	/// <summary>
	/// Raised while the interstitial shown by LoadMainMenu is open; Update then loads the title
	/// screen.
	/// </summary>
	bool mCloseInterstitialFlag;
	// Use this for initialization
	void Start()
	{
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			string languageString = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "jp" : "en";
			m_QuitButton.GetComponent<tk2dSprite>().SetSprite("button_weighin_" + languageString);
		}
	}
	// Update is called once per frame
	void Update()
	{
		// Polled every frame because the ad closes outside this object. Clearing the flag first
		// means the title load is requested only once.
		if(mCloseInterstitialFlag && Singleton<GameManager>.Instance.CloseInterstitial)
		{
			mCloseInterstitialFlag = false;
			Singleton<GameManager>.Instance.RequestInterstitial();
			Singleton<GameManager>.Instance.LoadGameToTitle();
		}
	}

	public void OpenFishLog(FishLogGUI.OpenType openType)
	{
		Singleton<InGameGUIManager>.Instance.IsPauseMenu = true;
		// The mode must be stored before activation, because SetActive(true) runs OnEnable, which
		// reads it. If the object is already active, OnEnable does not run again and nothing is
		// rebuilt.
		mOpenType = openType;
		gameObject.SetActive(true);
	}

	void OnEnable()
	{
		Singleton<InGameGUIManager>.Instance.TargetGUIActive(false);
		// Pause mode offers back, quit and vibration, and landing mode offers only OK. The
		// vibration button is left as it is in landing mode.
		if(mOpenType == OpenType.PauseState)
		{
			m_OkButton.SetActive(false);
			m_BackButton.SetActive(true);
			m_QuitButton.SetActive(true);
			m_VibrationButton.SetActive(true);
		}
		else
		{
			m_OkButton.SetActive(true);
			m_BackButton.SetActive(false);
			m_QuitButton.SetActive(false);
		}
		// Records whether casting-camera view was active so close can restore the matching
		// controls. The casting GUI is hidden in both cases.
		if(m_CastingCamera.activeSelf == true)
		{
			mIsActiveBoatMoveGUI = true;
			m_CastingGUI.SetActive(false);
			Singleton<InGameGUIManager>.Instance.m_CommonGUI.CameraController.SetActive(false);
		}
		else
		{
			mIsActiveBoatMoveGUI = false;
			m_CastingGUI.SetActive(false);	
		}
		// Pause mode hides the HUD in m_HideGameObject plus the camera and target frames. Landing
		// mode hides m_ResultHideGameObject instead. Null entries are skipped.
		if(mOpenType == OpenType.PauseState)
		{
			for(int i = 0; i < m_HideGameObject.Length; i++)
			{
				if(m_HideGameObject[i])
				{
					m_HideGameObject[i].SetActive(false);
				}
			}
			m_CameraFream.SetActive(false);
			m_TargetCameraFream.SetActive(false);
			m_TargetCameraText.SetActive(false);
			m_TargetIcon.SetActive(false);
		}
		else
		{
			for(int i = 0; i < m_ResultHideGameObject.Length; i++)
			{
				if(m_ResultHideGameObject[i])
				{
					m_ResultHideGameObject[i].SetActive(false);
				}
			}
			//ここでガイドが残ってたから消しちゃう
			Singleton<PlayerManager>.Instance.Player.ReelIn = false;
			// A lure still in InputButtonMove is switched to its wait-move state before the log
			// covers the screen.
			if(Singleton<PlayerManager>.Instance.getLureAction.getBassLureState() == LureAction.BassLureState.InputButtonMove)
			{
				Singleton<PlayerManager>.Instance.getLureAction.InputButtonWaitMove();
			}	
		}

		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
		   Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)
		{
			// Text path from two-digit course and mission numbers: course 3, mission 7 gives
			// "mission/hr03_mission_07". Bass3Define.ChangeText is appended only for languages
			// other than Japanese and US English, and only when a weight or length target is
			// nonzero. Other game modes keep the previous text.
			string stagename = "hr" + ((int)Singleton<GameManager>.Instance.getCourseType()).ToString("D2"); // ステージ
			string missionname = Singleton<GameManager>.Instance.MissionNum.ToString("D2");
			if(!LanguageManager.Instance.CheckUSAEnglish())
			{
				if(Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishWeight != 0 ||
				   Singleton<GameManager>.Instance.GetMissionInformation.fishGrossWeight != 0 ||
				   Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishLength != 0)
				{
					if(LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
					{
						m_DescriptionText.setTextFileName ("mission/" + stagename + "_mission_" + missionname + Bass3Define.ChangeText, 0);
					}
					else
					{
						m_DescriptionText.setTextFileName ("mission/" + stagename + "_mission_" + missionname, 0);
					}
				}
				else
				{
					if(LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
					{
						m_DescriptionText.setTextFileName ("mission/" + stagename + "_mission_" + missionname, 0);
					}
					else
					{
						m_DescriptionText.setTextFileName ("mission/" + stagename + "_mission_" + missionname, 0);
					}
				}
			}
			else
			{
				//ミッション
				if(Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishWeight != 0 || Singleton<GameManager>.Instance.GetMissionInformation.fishGrossWeight != 0 || Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishLength != 0)
				{
					m_DescriptionText.setTextFileName ("mission/" + stagename + "_mission_" + missionname, 0);
				}
				else
				{
					m_DescriptionText.setTextFileName ("mission/" + stagename + "_mission_" + missionname, 0);
				}
			}
		}
		else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
		{
			m_DescriptionText.setTextFileName ("common/free_fishing",0);
		}
		else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			int tournamentNum = Singleton<GameManager>.Instance.GetTournamentNum;
			m_DescriptionText.setTextFileName("tournament/tournament_description_" + tournamentNum.ToString("D2"),0);
		}

		//釣果表示
		FishListInstantiate();
	}

	void OnDisable()
	{
		// Rows from FishListInstantiate are destroyed each time the log hides, so the next open
		// starts empty instead of stacking duplicates. Unity performs the destruction at the end
		// of the frame.
		foreach(Transform n in m_ScrollViewContent.transform)
		{
			Destroy(n.gameObject);
		}
	}

	/// <summary>
	/// Creates one row per entry of the player's catch list, in list order, and sizes the content
	/// so it scrolls once more than ViewMax rows exist.
	/// </summary>
	void FishListInstantiate()
	{
		List<PlayerManager.PlayerGetFishList> getList = Singleton<PlayerManager>.Instance.getFishList();
		int num = getList.Count;
		// Up to ViewMax rows keep FixHeight unscaled. Longer lists scale the base and each extra
		// row by the vertical resolution scale, e.g. 7 fish at scale 1.5 give 300 × 1.5 + 2 × 90 =
		// 630.
		if(num <= ViewMax)
		{
			m_ContentRectTrans.sizeDelta = new Vector2(0.0f, FixHeight); 
		}
		else
		{
			//解像度ボケ対処
			m_ContentRectTrans.sizeDelta = new Vector2(0.0f, FixHeight * Utility.GetResolutionScale().y + (num - ViewMax) * (AddHeightValue * Utility.GetResolutionScale().y)); 
		}

		for (int i = 0 ;i < num ;i++) 
		{
			GameObject obj = (GameObject)Instantiate (Resources.Load("GUI/FishListLog"), Vector3.zero, Quaternion.Euler (0, 0, 0));
			obj.transform.parent = m_ScrollViewContent.transform;
			Vector2 k = Utility.GetResolutionScale();
			// Row i sits at (480, −30 − 60i) before scaling, so row 2 at scale (1, 1) lands at
			// (480, −150).
			Vector3 pos = new Vector3(ReferenceWidth, ReferenceHeight + -60 * i,0);
			pos.x *= k.x;
			pos.y *= k.y;
			obj.transform.localPosition = pos;

			obj.transform.localRotation = Quaternion.Euler (0, 0, 0);
			//数値設定

			//length
			float length = getList[i].length;
			//weight
			float weight = getList[i].weight;
			// US English shows weight multiplied by Bass3Define.OneLbs and length divided by
			// Bass3Define.OneInch. Both are printed with two decimals.
			if(LanguageManager.Instance.CheckUSAEnglish())
			{
				weight *= Bass3Define.OneLbs;
				length /= Bass3Define.OneInch;
			}
			
			var lengthObj = obj.transform.Find("Length").GetComponent<Text>();
			var weightObj = obj.transform.Find("Weight").GetComponent<Text>();
			var timeObj = obj.transform.Find("Time").GetComponent<Text>();
			var fishTypeObj = obj.transform.Find("FishType").GetComponent<Text>();
			var weightUnitObj = obj.transform.Find("WeightUnit").GetComponent<Text>();
			var lengthUnitObj = obj.transform.Find("LengthUnit").GetComponent<Text>();

			lengthObj.text = length.ToString("f2");
			weightObj.text = weight.ToString("f2");
			timeObj.text = getList[i].hourTime.ToString("D2") + ":" + getList[i].minuteTime.ToString("D2");

			// Outside free fishing, a catch with smallOrMore or designationKind false is drawn in
			// BlueColor and the rest in white. In free fishing the prefab's colours stay.
			if(Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.FreeFishing)
			{
				if(getList[i].smallOrMore == false 
				   || getList[i].designationKind == false)
				{
					//文字色変更
					timeObj.color = BlueColor;
					lengthObj.color = BlueColor;
					weightObj.color = BlueColor;
					fishTypeObj.color = BlueColor;
					weightUnitObj.color = BlueColor;
					lengthUnitObj.color = BlueColor;
				}
				else
				{
					//文字色変更
					timeObj.color = Color.white;
					lengthObj.color = Color.white;
					weightObj.color = Color.white;
					fishTypeObj.color = Color.white;
					weightUnitObj.color = Color.white;
					lengthUnitObj.color = Color.white;
				}
			}
			//画像
			obj.transform.Find("FishType").GetComponent<AutoTextSetter> ().setTextFileName ("common/fish_name_" + ((int)getList[i].fishType).ToString("D2"), 0);
			// The fish type's integer value indexes both the name text file and FishIconData, so
			// the icon table needs an entry for every type that can appear.
			obj.transform.Find("Image").GetComponent<RawImage>().texture = Singleton<DefineTable>.Instance.FishParame.FishIconData[(int)getList[i].fishType];

			//漢字多言語外で行う処理
			if(LanguageManager.Instance.CheckUSAEnglish())
			{
				obj.transform.Find("WeightUnit").GetComponent<Text>().text = Bass3Define.WeightUnit_en;
				obj.transform.Find("LengthUnit").GetComponent<Text>().text = Bass3Define.LengthUnit_en;
			}
			else
			{
				obj.transform.Find("WeightUnit").GetComponent<Text>().text = Bass3Define.WeightUnit_jp;
				obj.transform.Find("LengthUnit").GetComponent<Text>().text = Bass3Define.LengthUnit_jp;
			}
		}
	}
	/// <summary>
	/// Reverses OnEnable and resumes play. Deactivating first triggers OnDisable, yet the rest of
	/// this method still runs. Only m_HideGameObject is re-shown, so objects hidden from
	/// m_ResultHideGameObject stay hidden.
	/// </summary>
	void CloseFishLog()
	{
		Singleton<InGameGUIManager>.Instance.TargetGUIActive(true);
		gameObject.SetActive(false);
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		if(mIsActiveBoatMoveGUI == true)
		{
			m_CastingGUI.SetActive(true);
			Singleton<InGameGUIManager>.Instance.m_CommonGUI.VirtualPad.SetActive(false);
		}
		else
		{
			m_CastingGUI.SetActive(true);
		}
		for(int i = 0; i < m_HideGameObject.Length; i++)
		{
			// With the boat camera active, the camera frame and equipment window stay hidden while
			// the other entries return. Otherwise every non-null entry is re-shown.
			if(Singleton<StageCameraManager>.Instance.IsCameraActive(StageCameraManager.CameraType.BoatCamera))
			{
				if(i == (int)FishLogGUI.HideGUI.CameraFrame 
				   || i == (int)FishLogGUI.HideGUI.EquipWindow)
				{
					if(m_HideGameObject[i])
					{
						m_HideGameObject[i].SetActive(false);
					}
				}
				else
				{
					if(m_HideGameObject[i])
					{
						m_HideGameObject[i].SetActive(true);
					}
				}
			}
			else
			{
				if(m_HideGameObject[i])
				{
					m_HideGameObject[i].SetActive(true);
				}
			}
		}
		//カメラがフィッシュが見つかった可視状態になっていたら、壊して戻す。（カメラの中で行われてるのだもう、しょうがない）
		if(Singleton<StageCameraManager>.Instance.getCastPointCamera().FishFlag)
		{
			// The target frame, text and icon return only if the cast-point camera found fish and
			// a target index other than −1 is set. In that case the plain camera frame is hidden.
			if(Singleton<PlayerManager>.Instance.Player.TargetFishIndex != -1)
			{
				m_CameraFream.SetActive(false);
				m_TargetCameraFream.SetActive(true);
				m_TargetCameraText.SetActive(true);
				m_TargetIcon.SetActive(true);
			}
			else
			{
				m_TargetCameraFream.SetActive(false);
				m_TargetCameraText.SetActive(false);
				m_TargetIcon.SetActive(false);
			}
		}
		else
		{
			m_TargetCameraFream.SetActive(false);
			m_TargetCameraText.SetActive(false);
			m_TargetIcon.SetActive(false);		
		}
		if(mIsActiveBoatMoveGUI == true)
		{
			Singleton<InGameGUIManager>.Instance.m_CommonGUI.VirtualPad.SetActive(false);
			Singleton<InGameGUIManager>.Instance.m_CommonGUI.CameraController.SetActive(true);
		}
		// Ends the pause: clears the pause-menu flag, sets the NPC and stage-timer flags, restores
		// time scale 1 and hides the vibration button.
		Singleton<InGameGUIManager>.Instance.IsPauseMenu = false;
		Singleton<GameManager>.Instance.NpcPauseFlag = true;
		Singleton<StageFlow>.Instance.IsTimeTimer = true;
		Time.timeScale = 1;
		m_VibrationButton.SetActive(false);
	}

	/// <summary>
	/// Takes the same exit path Update takes after an interstitial. LoadMainMenu registers this
	/// method by name with the fallback rectangle display.
	/// </summary>
	void closeRectangle()
	{
		mCloseInterstitialFlag = false;
		Singleton<GameManager>.Instance.RequestInterstitial();
		Singleton<GameManager>.Instance.LoadGameToTitle();
	}
	/// <summary>
	/// Tournaments hand the return to LogGUI.MainMenuReturn and stop before the button sound. Free
	/// fishing clears the profile-send flag before leaving.
	/// </summary>
	void LoadMainMenu()
	{
		// トーナメントは成績を送ってから戻る(LogGUI)
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			Singleton<InGameGUIManager>.Instance.LogGUI.GetComponent<LogGUI>().MainMenuReturn();
			return;
		}
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
		{
			Singleton<GameManager>.Instance.IsFishingSendProfileData = false;
		}
		//広告を次の遷移の時までに読み終わっているか
		if(!Singleton<GameManager>.Instance.IsAdNoDisplay)
		{
			// With ads allowed, the interstitial is shown and Update waits for it to close. If
			// ShowInterstitial reports none, the flag is cleared and the rectangle display calls
			// closeRectangle instead. With ads off, the title loads at once.
			mCloseInterstitialFlag = true;
			AdMobInterstitialManager.Instance.show(false);
			if(!AdMobInterstitialManager.Instance.ShowInterstitial)
			{
				//ここで広告が出てこなかった場合はAdMobのは出ていないけどone社の出てんじゃねーの？と確かめる
				OnesCompanyRectangle.Instance.Display();
				mCloseInterstitialFlag = false;
				OnesCompanyRectangle.Instance.SetSendObject(gameObject,"closeRectangle");
			}
			else
			{
				mCloseInterstitialFlag = true;
			}
		}
		else
		{
			Singleton<GameManager>.Instance.LoadGameToTitle();
		}
	}
}
