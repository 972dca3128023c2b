/*
 * Shows the results window for VS missions, either as a pause menu or in the landing state,
 * listing the player and each NPC with two stats chosen by the mission's condition type.
 * OpenBattleMissionLog must set the open type before activating the object, because OnEnable reads
 * it to choose buttons, hide in-game GUI and fill the rows through setIndexParam.
 * CloseBattleMissionLog reverses those changes and resumes play. Leaving for the title goes
 * through LoadMainMenu. LoadMainMenu may first show an interstitial ad, and Update waits for that
 * ad to close.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class BattleMissionLogGUI : MonoBehaviour
{
	/// <summary>
	/// Names the slots of m_HideGameObject by index, so the inspector order must match.
	/// CloseBattleMissionLog keeps EquipWindow (2) and CameraFrame (4) hidden while the boat camera
	/// is active. Num equals 7, the number of named slots.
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
		Num
	}

	/// <summary>
	/// Row count that setActiveIndexText walks, so each per-row text array and m_Result need at
	/// least three entries.
	/// </summary>
	private const int MaxCharaNum = 3;
	/// <summary>
	/// Set in OnEnable from whether m_CastingCamera is active; on close it decides whether the
	/// virtual pad is swapped for the camera controller.
	/// </summary>
	private bool mIsActiveBoatMoveGUI = false;
	// ボートが移動できるならtrue

	// OPENしたときの画面
	public enum OpenType
	{
		/// <summary>
		/// PauseState shows the Back, Quit and vibration buttons and hides m_HideGameObject;
		/// LandingState shows OK, lights the clear stars and hides m_HideResultGUI.
		/// </summary>
		PauseState,
		// ポーズ窓
		LandingState,
		// 着水
	}

	/// <summary>
	/// OpenBattleMissionLog must set this before activation, because OnEnable reads it to lay out
	/// the window.
	/// </summary>
	private OpenType mOpenType;

	[SerializeField]
	private GameObject m_BoatMoveGUI;
	[SerializeField]
	private GameObject m_CastingGUI;
	[SerializeField]
	private GameObject m_AnotherWindowCamera;
	[SerializeField]
	private GameObject m_CastingCamera;
	[SerializeField]
	private GameObject m_OkButton;
	[SerializeField]
	private GameObject m_QuitButton;
	[SerializeField]
	private GameObject m_BackButton;
	[SerializeField]
	private GameObject[] m_HideGameObject;
	[SerializeField]
	private GameObject[] m_HideResultGUI;

	[SerializeField]
	private GameObject[] m_RankFrame;

	//　ミッション説明
	[SerializeField]
	private AutoTextSetter m_DescriptionText;

	[SerializeField]
	private tk2dSprite[] m_RankingFrame;
	[SerializeField]
	private Text[] m_NameText;
	[SerializeField]
	private Text[] m_Index0_TypeA;
	[SerializeField]
	private Text[] m_Index0_TypeB;
	[SerializeField]
	private Text[] m_Index0_TypeC;
	[SerializeField]
	private Text[] m_UnitIndex0_TypeA;
	[SerializeField]
	private Text[] m_UnitIndex0_TypeB;
	[SerializeField]
	private Text[] m_UnitIndex0_TypeC;
	[SerializeField]
	private Text[] m_Index1;
	[SerializeField]
	private Text[] m_UnitIndex1;
	[SerializeField]
	private GameObject[] m_Result;
	[SerializeField]
	private AutoTextSetter m_CategoryText0;
	[SerializeField]
	private AutoTextSetter m_CategoryText1;

	// アバター用 パブリック値
	[SerializeField, Tooltip("顔アバター切り替え用")]
	private tk2dSprite[] m_FaceTexture;
	[SerializeField, Tooltip("服アバター切り替え用")]
	private tk2dSprite[] m_ClothesTexture;

	//　Shareボタン
	[SerializeField]
	private GameObject mShareButton;
	[SerializeField]
	private GameObject	mShareMissionClear;
	[SerializeField]
	private tk2dSprite[]	mShareMissionClearStar;

	[SerializeField]
	private GameObject m_VibrationButton;

	/* 星のテクスチャ名 */
	private const string onStarFileName = "e_star_on";


	/// <summary>
	/// Raised when LoadMainMenu shows an interstitial; Update then waits for
	/// GameManager.CloseInterstitial before loading the title.
	/// </summary>
	bool mCloseInterstitialFlag = false;


	private void Start()
	{
	}

	void Update(){
		//インタースティシャル広告を閉じた場合
		if(mCloseInterstitialFlag && Singleton<GameManager>.Instance.CloseInterstitial)
		{
			// Cleared first so the title is loaded only once per closed ad, and the next
			// interstitial is requested before leaving.
			mCloseInterstitialFlag = false;
			//次回のインタースティシャル処理
			Singleton<GameManager>.Instance.RequestInterstitial();
			
			Singleton<GameManager>.Instance.LoadGameToTitle ();
		}
	}

	/// <summary>
	/// Toggles every stat text, unit label and result mark for all three rows. OnEnable turns them
	/// all off so setIndexParam can switch on just the ones its condition type uses.
	/// </summary>
	private void setActiveIndexText(bool isActive)
	{
		for (int i = 0; i < MaxCharaNum; ++i)
		{
			m_Index0_TypeA[i].gameObject.SetActive(isActive);
			m_Index0_TypeB[i].gameObject.SetActive(isActive);
			m_Index0_TypeC[i].gameObject.SetActive(isActive);
			m_UnitIndex0_TypeA[i].gameObject.SetActive(isActive);
			m_UnitIndex0_TypeB[i].gameObject.SetActive(isActive);
			m_UnitIndex0_TypeC[i].gameObject.SetActive(isActive);
			m_Index1[i].gameObject.SetActive(isActive);
			m_UnitIndex1[i].gameObject.SetActive(isActive);
			m_Result[i].gameObject.SetActive(isActive);
		}
	}

	// 重さを小数点以下2桁に丸めた文字列にして返す
	private string UnitConvertGramToLbs(float gram)
	{
		gram = Utility.ToHalfAdjust(gram, 2);
		// F2 always prints two decimals, so a rounded 3 shows as "3.00" and 12.5 as "12.50".
		return gram.ToString("F2");
	}

	// 長さを小数点以下2桁に丸めた文字列にして返す
	private string UnitConvertCentimeterToInch(float centimeter)
	{
		centimeter = Utility.ToHalfAdjust(centimeter, 2);
		return centimeter.ToString("F2");
	}

	/// <summary>
	/// Fills one row's two stat columns by condition type: weight conditions show total then max
	/// weight, length conditions show max length then weight, and count conditions show fish count
	/// then total weight. Column 0 uses a separate text set per kind (TypeA, TypeB, TypeC), while
	/// column 1 always uses m_Index1. Any other condition type leaves the row's texts hidden.
	/// </summary>
	private void setIndexParam( GameManager.VSMissionFishLogStatus status, int index )
	{
		switch(Singleton<GameManager>.Instance.GetMissionInformation.conditionType)
		{
			case GameManager.ConditionType.VS_MaxWeight:
			case GameManager.ConditionType.VS_SpeedFishingWeight:
				m_CategoryText0.setTextFileName("common/total_weight");
				m_CategoryText1.setTextFileName("common/max_weight");		
				m_Index0_TypeA[index].text = UnitConvertGramToLbs(status.totalWeight);
				// Units come from Bass3Define: the _en set when CheckUSAEnglish is true, and the
				// _jp set otherwise.
				if ( LanguageManager.Instance.CheckUSAEnglish() ) 	m_UnitIndex0_TypeA[index].text = Bass3Define.WeightUnit_en;
				else m_UnitIndex0_TypeA[index].text = Bass3Define.WeightUnit_jp;
		
				m_Index0_TypeA[index].gameObject.SetActive(true);
				m_UnitIndex0_TypeA[index].gameObject.SetActive(true);
				
				m_Index1[index].text = UnitConvertGramToLbs(status.maxWeight);
				if ( LanguageManager.Instance.CheckUSAEnglish() ) 		m_UnitIndex1[index].text = Bass3Define.WeightUnit_en;
				else m_UnitIndex1[index].text = Bass3Define.WeightUnit_jp;

				m_Index1[index].gameObject.SetActive(true);
				m_UnitIndex1[index].gameObject.SetActive(true);
				break;
			
			case GameManager.ConditionType.VS_MaxLength:
			case GameManager.ConditionType.VS_SpeedFishingLength:
				m_CategoryText0.setTextFileName("common/length");
				m_CategoryText1.setTextFileName("common/weight");

				m_Index0_TypeB[index].text = UnitConvertCentimeterToInch(status.maxLength);
				if ( LanguageManager.Instance.CheckUSAEnglish() )  m_UnitIndex0_TypeB[index].text = Bass3Define.LengthUnit_en;
				else m_UnitIndex0_TypeB[index].text =  Bass3Define.LengthUnit_jp;
			
				m_Index0_TypeB[index].gameObject.SetActive(true);
				m_UnitIndex0_TypeB[index].gameObject.SetActive(true);
				
				m_Index1[index].text = UnitConvertGramToLbs(status.weight);
				if ( LanguageManager.Instance.CheckUSAEnglish() )  m_UnitIndex1[index].text = Bass3Define.WeightUnit_en;
				else m_UnitIndex1[index].text = Bass3Define.WeightUnit_jp;
				 
				m_Index1[index].gameObject.SetActive(true);
				m_UnitIndex1[index].gameObject.SetActive(true);
				break;
		
			case GameManager.ConditionType.VS_FishNum:
			case GameManager.ConditionType.VS_SpeedFishingNum:
				m_CategoryText0.setTextFileName("common/num");
				m_CategoryText1.setTextFileName("common/total_weight");
			
				// The fish count is an integer with no unit label, so m_UnitIndex0_TypeC stays
				// hidden.
				m_Index0_TypeC[index].text = status.fishNum.ToString();
			
				m_Index0_TypeC[index].gameObject.SetActive(true);
				
				m_Index1[index].text = UnitConvertGramToLbs(status.totalWeight);
				if ( LanguageManager.Instance.CheckUSAEnglish() ) m_UnitIndex1[index].text = Bass3Define.WeightUnit_en;
				else m_UnitIndex1[index].text = Bass3Define.WeightUnit_jp;
				
				m_Index1[index].gameObject.SetActive(true);
				m_UnitIndex1[index].gameObject.SetActive(true);
				break;
		}
	}

	/// <summary>
	/// Runs each time OpenBattleMissionLog activates the object. It hides the target GUI and all
	/// stat texts, sets the buttons for mOpenType and hides the casting GUI and in-game objects. It
	/// then fills one row per participant and sets the mission description.
	/// </summary>
	private void OnEnable()
	{
		Singleton<InGameGUIManager>.Instance.TargetGUIActive(false);
		setActiveIndexText(false);

		if (mOpenType == OpenType.PauseState)
		{
			m_OkButton.SetActive(false);
			m_BackButton.SetActive(true);
			m_QuitButton.SetActive(true);

			m_VibrationButton.SetActive(true);
			
			mShareMissionClear.SetActive(false);
			for(int i = 0; i < mShareMissionClearStar.Length; i++)
			{
				mShareMissionClearStar[i].gameObject.SetActive(false);
			}

		}
		else
		{
			m_OkButton.SetActive(true);
			m_BackButton.SetActive(false);
			m_QuitButton.SetActive(false);

			// Lights the first ClearStarNum stars. For example, ClearStarNum 2 gives stars 0 and 1
			// the "e_star_on" sprite, so ClearStarNum must not exceed the star array length.
			for(int i = 0; i < Singleton<GameManager>.Instance.ClearStarNum; i++)
			{
				mShareMissionClearStar[i].SetSprite(onStarFileName);
			}

		}

		// カメラの操作GUIがアクティブの場合
		if ( m_CastingCamera.activeSelf )
		{
			mIsActiveBoatMoveGUI = true;
			m_CastingGUI.SetActive( false );
			Singleton<InGameGUIManager>.Instance.m_CommonGUI.CameraController.SetActive( false );
		}
		else
		{
			mIsActiveBoatMoveGUI = false;
			m_CastingGUI.SetActive( false );
		}

		// ポーズ状態ならGUI消し込み開始
		if (mOpenType == OpenType.PauseState)
		{
			for (int i = 0; i < m_HideGameObject.Length; ++i)
			{
				m_HideGameObject[i].SetActive(false);
			}
		}
		else if(mOpenType == OpenType.LandingState)
		{
			for (int i = 0; i < m_HideResultGUI.Length; ++i)
			{
				if ( m_HideResultGUI[i] != null )
					m_HideResultGUI[i].SetActive(false);
			}
			// Landing stops reeling, and a lure in the InputButtonMove state is switched to its
			// waiting move.
			Singleton<PlayerManager>.Instance.Player.ReelIn = false;
			if(Singleton<PlayerManager>.Instance.getLureAction.getBassLureState() == LureAction.BassLureState.InputButtonMove){
				Singleton<PlayerManager>.Instance.getLureAction.InputButtonWaitMove();
			}
		}

		MissionInfoTbl.MissionInfo mInfo = Singleton<GameManager>.Instance.GetMissionInformation;
		// All rank frames are hidden, then one per participant is shown: the player plus each NPC.
		// Two NPCs light frames 0 to 2, so m_RankFrame needs at least that many entries.
		for( int i = 0; i < m_RankFrame.Length; ++i )
		{
			m_RankFrame[i].SetActive( false );
		}
		for( int i = 0; i < mInfo.npcDataNum.Length + 1; ++i )
		{
			m_RankFrame[i].SetActive( true );
		}
		
		GameManager.VSMissionFishLogStatus status;
		int resultIndex = 0;
		// getFishLogStatus(i) supplies each row. The player's row uses its name as is, while NPC
		// names are looked up as localization keys. resultIndex remembers the player's row for the
		// landing result mark.
		for ( int i = 0; i < mInfo.npcDataNum.Length + 1; ++i )
		{
			status = Singleton<GameManager>.Instance.getFishLogStatus( i );
			if ( status.playerFlag )
			{
				if(mOpenType == OpenType.LandingState)
				{
					m_Result[i].SetActive( true );
					resultIndex = i;
				}
				m_RankingFrame[i].SetSprite( "list_line_pl" );
				m_NameText[i].text = status.name;
				m_FaceTexture[i].SetSprite( status.faceIconPass );
				m_ClothesTexture[i].SetSprite( status.clothesIconPass );
			}
			else
			{
				m_RankingFrame[i].SetSprite( "list_line" );
				m_NameText[i].text = AutoTextSetter.GetLocalizationText(status.name);
				m_FaceTexture[i].SetSprite( status.faceIconPass );
				m_ClothesTexture[i].SetSprite( status.clothesIconPass );
			}

			setIndexParam(status, i);
		}


		if(mOpenType == OpenType.LandingState)
		{
			if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission
			   || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)
			{
				// When time has run out in a speed-fishing condition, the player's result mark
				// that was shown above is hidden again.
				if(Singleton<GameManager>.Instance.IsTimeUpFlag)
				{
					// スピードフィッシングはリザルト画面に表記しない
					switch (Singleton<GameManager>.Instance.GetMissionInformation.conditionType)
					{
						case GameManager.ConditionType.VS_SpeedFishingNum:
						case GameManager.ConditionType.VS_SpeedFishingWeight:
						case GameManager.ConditionType.VS_SpeedFishingLength:
							m_Result[resultIndex].SetActive(false);
							break;
						default:
							break;
					}
				}
			}
		}

		// コース番号追加
		string courseNum = "hr" + ((int)(Singleton<GameManager>.Instance.getCourseType())).ToString("D2");
		// Builds the description key from the course type and mission number, both zero-padded to
		// two digits: course 3 and mission 5 give "mission/hr03_vs_05". Bass3Define.ChangeText is
		// appended only for languages that are neither USA English nor Japanese, and only when the
		// required weight, gross weight or length is nonzero. Every other case uses the plain key.
		string missionNum = (Singleton<GameManager>.Instance.MissionNum).ToString("D2");
		
		if ( LanguageManager.Instance.CheckUSAEnglish() == false )
		{
			if ( Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishWeight != 0 
			    || Singleton<GameManager>.Instance.GetMissionInformation.fishGrossWeight != 0 
			    || Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishLength != 0 )
			{
				if ( LanguageManager.Instance.inLanguage != SystemLanguage.Japanese )
				{
					m_DescriptionText.setTextFileName("mission/" + courseNum + "_vs_" + missionNum + Bass3Define.ChangeText);	
				}
				else 
				{
					m_DescriptionText.setTextFileName("mission/" + courseNum + "_vs_" + missionNum);				
				}
			}
			else 
			{
				m_DescriptionText.setTextFileName("mission/" + courseNum + "_vs_" + missionNum);			
			}
		} 
		else 
		{
			if ( Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishWeight != 0 
			    || Singleton<GameManager>.Instance.GetMissionInformation.fishGrossWeight != 0 
			    || Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishLength != 0 )
			{
				m_DescriptionText.setTextFileName("mission/" + courseNum + "_vs_" + missionNum);
			}
			else
			{
				m_DescriptionText.setTextFileName("mission/" + courseNum + "_vs_" + missionNum);
			}
		}	
	}

	/// <summary>
	/// Stores openType before SetActive(true) so the OnEnable that follows sees it, and marks the
	/// pause menu as open.
	/// </summary>
	public void OpenBattleMissionLog(OpenType openType)
	{
		Singleton<InGameGUIManager>.Instance.IsPauseMenu = true;
		mOpenType = openType;
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Undoes OnEnable. It restores the target GUI, sets the time scale back to 1, shows the
	/// casting GUI and re-shows the hidden in-game objects. EquipWindow and CameraFrame stay hidden
	/// while the boat camera is active.
	/// </summary>
	private void CloseBattleMissionLog()
	{
		Singleton<InGameGUIManager>.Instance.TargetGUIActive(true);
		Time.timeScale = 1.0f;
		gameObject.SetActive(false);
		if ( mIsActiveBoatMoveGUI )
		{
			m_CastingGUI.SetActive( true );
		}
		else
		{
			m_CastingGUI.SetActive( true );
		}
		for (int i = 0; i < m_HideGameObject.Length; ++i)
		{
			if(Singleton<StageCameraManager>.Instance.IsCameraActive( StageCameraManager.CameraType.BoatCamera ))
			{
				if( i == (int)HideGUI.CameraFrame || i == (int)HideGUI.EquipWindow )
				{
					m_HideGameObject[i].SetActive(false);
				}
				else
				{
					m_HideGameObject[i].SetActive(true);
				}
			}
			else
			{
				m_HideGameObject[i].SetActive(true);
			}

		}
		// When the casting camera was active at open, the virtual pad is hidden and the camera
		// controller is restored.
		if ( mIsActiveBoatMoveGUI )
		{
			Singleton<InGameGUIManager>.Instance.m_CommonGUI.VirtualPad.SetActive(false);
			Singleton<InGameGUIManager>.Instance.m_CommonGUI.CameraController.SetActive( true );
		}

		// タイマー用に時間処理をセット
		Singleton<InGameGUIManager>.Instance.m_CommonGUI.TimeWatchDisable();

		// Clears the pause-menu flag set in OpenBattleMissionLog and restarts the stage timer.
		Singleton<InGameGUIManager>.Instance.IsPauseMenu = false;
		Singleton<GameManager>.Instance.NpcPauseFlag = true;
		Singleton<StageFlow>.Instance.IsTimeTimer = true;

		//バイブレーションボタン隠す(タッチ開始後)
		m_VibrationButton.SetActive(false);

		//キャンセルボタンSE
		Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
		
		return;
	}

	private void LoadMainMenu()
	{
		// With ads enabled and an interstitial loaded, the title load waits until Update sees the
		// ad closed; otherwise it happens now.
		if(!Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded)
		{
			mCloseInterstitialFlag = true;
			AdMobInterstitialManager.Instance.show(false);
		}
		else
		{
			Singleton<GameManager>.Instance.LoadGameToTitle();
		}
	}

	//　Shareボタンのタッチ
	private IEnumerator TouchShareButton(){

		// Shows the mission-clear panel with its stars, hides the share and OK buttons, then
		// triggers the share action.
		mShareMissionClear.SetActive(true);
		for(int i = 0; i < mShareMissionClearStar.Length; i++)
		{
			mShareMissionClearStar[i].gameObject.SetActive(true);
		}

		//ボタンSE
		Singleton<SoundManager>.Instance.PlaySE("seButton");


		mShareButton.SetActive (false);
		m_OkButton.SetActive (false);
		Singleton<GameManager>.Instance.ShareAction ();

		// WaitForSeconds follows Time.timeScale, so these 2 seconds pass only while game time
		// runs.
		yield return new WaitForSeconds(2.0f);

		mShareButton.SetActive (false);
		m_OkButton.SetActive (false);
		mShareMissionClear.SetActive(false);
		for(int i = 0; i < mShareMissionClearStar.Length; i++)
		{
			mShareMissionClearStar[i].gameObject.SetActive(false);
		}

		// Reset to 0 because OnEnable reads this count to light stars in the landing window.
		Singleton<GameManager>.Instance.ClearStarNum = 0;
		LoadMainMenu ();
	}
}
