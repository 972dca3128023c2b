/*
 * Runs the options screen. OnEnable loads the saved BGM and SE volumes into the sliders and shows
 * either the vibration controls or a plain frame. Update then pushes the slider values into
 * GameManager and SoundManager every frame. While GameManager reports a back-key window open,
 * Update keeps restoring the last remembered slider values, so the sliders cannot change behind
 * that window. Other handlers open web pages chosen by platform and language, the data-takeover
 * and restore windows, or a tutorial confirmation that loads the Game scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>オプション画面用スクリプト</summary>
public class OptionGUI : MonoBehaviour {
	private GameManager.CourseType mChangeCourseType;

	/// <summary>メインメニューGUIへの参照</summary>
	[SerializeField]
	private MainMenuGUI m_MainMenuGUI;

	/// <summary>BGMスライダーへの参照</summary>
	[SerializeField]
	private Slider m_SliderBGM;

	/// <summary>SEスライダーへの参照</summary>
	[SerializeField]
	private Slider m_SliderSE;

	/// <summary>特商法 の 窓</summary>
	[SerializeField]
	private GameObject m_SCTLGUI;

	/// <summary>データ引き継ぎ 窓</summary>
	[SerializeField]
	private GameObject m_DataTakeoverGUI;

	[SerializeField]
	private GameObject m_StartTutorialConfirmationGUI;

	// ゲームの設定状態を保存する用
	private float mSaveBGMSliderValue;
	private float mSaveSESliderValue;

	/// <summary>復元ボタン</summary>
	[SerializeField]
	private GameObject		m_RestoreButton;

	/// <summary>復元ウィンドウ</summary>
	[SerializeField]
	private GameObject		m_RestoreWindow;

	[SerializeField][Header("バイブレーションGUI")]
	private GameObject m_VibrationGUI;

	[SerializeField][Header("フレーム")]
	private GameObject m_Frame;

	private void OnEnable()
	{
		// 設定状態を反映させる
		m_SliderBGM.value = GameManager.Instance.BGMVolume;
		m_SliderSE.value = GameManager.Instance.SEVolume;

		if ( DebugManager.Instance.DebugParams.IsDebugMode )
		{
		}

		// バイブレーションON OFF設定あるないでユーザーインターフェイスを切り替える
		if ( SystemInfo.supportsVibration && DebugManager.Instance.DebugParams.IsNotVibration == false )
		{
			// The vibration controls appear only when the device supports vibration and the debug
			// IsNotVibration switch is off; otherwise the frame is shown in their place.
			m_VibrationGUI.SetActive( true );
			m_Frame.SetActive( false );
		}
		else
		{
			m_VibrationGUI.SetActive( false );
			m_Frame.SetActive( true );
		}
	}

	private void Update()
	{
		// 途中でパネルを開いた場合 値を保持する
		if ( GameManager.Instance.IsOpenBackKeyWindowFlag )
		{
			// Restores the snapshot taken on the last frame without the window, which undoes any
			// slider movement made while that window is open.
			m_SliderBGM.value = mSaveBGMSliderValue;
			m_SliderSE.value = mSaveSESliderValue;
		}
		else
		{
			mSaveBGMSliderValue = m_SliderBGM.value;
			mSaveSESliderValue = m_SliderSE.value;
		}


		// 毎フレーム。スライダーの値を取得して、音量を設定に保存しを行います。
		GameManager.Instance.BGMVolume = m_SliderBGM.value;
		GameManager.Instance.SEVolume = m_SliderSE.value;

		// BGMとSEの設定を反映させる
		SoundManager.Instance.BGMVolume = GameManager.Instance.BGMVolume;
		SoundManager.Instance.SEVolume = GameManager.Instance.SEVolume;
	}

	//戻るボタンで発動
	private void closeOptionGUI()
	{
		// 各設定値を保存
		GameManager.Instance.GameStatus = GameManager.GameStatusNum.MainMenu;
		// The values are copied once more just before Save, so the saved volumes are the slider
		// values at the moment of closing.
		GameManager.Instance.BGMVolume = m_SliderBGM.value;
		GameManager.Instance.SEVolume = m_SliderSE.value;
		gameObject.SetActive( false );
		m_MainMenuGUI.gameObject.SetActive( true );

		GameManager.Instance.Save();

		SoundManager.Instance.PlaySE( "seCancel" );
	}

	/// <summary>ボタン用SE</summary>
	public void buttonUp()
	{
		SoundManager.Instance.PlaySE( "seButton" );
	}

	private void changeCourseType00()
	{
		changeCourse( GameManager.CourseType.HR_00 );
	}

	private void changeCourseType01()
	{
		changeCourse( GameManager.CourseType.HR_01 );
	}

	private void changeCourseType02()
	{
		changeCourse( GameManager.CourseType.HR_02 );
	}

	private void changeCourseType03()
	{
		changeCourse( GameManager.CourseType.HR_03 );
	}

	private void changeCourseType04()
	{
		changeCourse( GameManager.CourseType.HR_04 );
	}

	private void changeCourseType05()
	{
		changeCourse( GameManager.CourseType.HR_05 );
	}

	private void changeCourse( GameManager.CourseType courseType )
	{
	}

	// フェードが終了したら（コールバック
	private void fadeOutComp()
	{
	}

	/// <summary>特商法ボタンでURL開く</summary>
	private void openSpecifiedCommercialTransactionLawURL()
	{
		// iPhone and Android each get their own purchase-law page, and any other platform uses the
		// Amazon one. Unlike the two pages below, no language suffix is added.
		string Url = string.Empty;

		// 条遷移情報の整理
		switch ( Application.platform )
		{
			case RuntimePlatform.IPhonePlayer:
				{
					// iPhone版
					Url = Bass3Define.Accounting_Ios;
				}
				break;
			case RuntimePlatform.Android:
				{
					// Android版
					Url = Bass3Define.Accounting_Google;
				}
				break;
			default:
				{
					// それ以外
					Url = Bass3Define.Accounting_Amazon;
				}
				break;
		}
		Application.OpenURL( Url );		// 本番

		SoundManager.Instance.PlaySE( "seButton" );
	}

	private void openTermsOfServiceURL()
	{
		string Url = string.Empty;

		// 条遷移情報の整理
		switch ( Application.platform )
		{
			case RuntimePlatform.IPhonePlayer:
				{
					// iPhone版
					Url = Bass3Define.TermsOfService_Ios;
				}
				break;
			case RuntimePlatform.Android:
				{
					// Android版
					if ( GameManager.Instance.KindleCheck() )
					{
						// Android builds for which KindleCheck returns true use the Amazon page
						// instead of the Google one.
						Url = Bass3Define.TermsOfService_Amazon;
					}
					else
					{
						Url = Bass3Define.TermsOfService_Google;
					}
				}
				break;
			default:
				{
					// それ以外
					Url = Bass3Define.TermsOfService_Amazon;
				}
				break;
		}

		// 日本語仕様か確認
		switch ( LanguageManager.Instance.inLanguage )
		{
			// Japanese appends Html_Jp to the base URL, and every other language appends Html_En.
			case SystemLanguage.Japanese:
				{
					Url += Bass3Define.Html_Jp;
				}
				break;
			default:
				{
					Url += Bass3Define.Html_En;
				}
				break;
		}
		Application.OpenURL( Url );		// 本番

		SoundManager.Instance.PlaySE( "seButton" );
	}

	private void OpenPrivacyPolicyURL()
	{
		string Url = string.Empty;

		// 条遷移情報の整理
		switch ( Application.platform )
		{
			case RuntimePlatform.IPhonePlayer:
				{
					// iPhone版
					Url = Bass3Define.PrivacyPolicy_Ios;
				}
				break;
			case RuntimePlatform.Android:
				{
					// Android版
					if ( GameManager.Instance.KindleCheck() )
					{
						Url = Bass3Define.PrivacyPolicy_Amazon;
					}
					else
					{
						Url = Bass3Define.PrivacyPolicy_Google;
					}
				}
				break;
			default:
				{
					// それ以外
					Url = Bass3Define.PrivacyPolicy_Amazon;
				}
				break;
		}

		// 日本語仕様か確認
		switch ( LanguageManager.Instance.inLanguage )
		{
			case SystemLanguage.Japanese:
				{
					Url += Bass3Define.Html_Jp;
				}
				break;
			default:
				{
					Url += Bass3Define.Html_En;
				}
				break;
		}

		Application.OpenURL( Url );

		SoundManager.Instance.PlaySE( "seButton" );
	}

	private void OpenDataTakeover()
	{
		// Hides the options screen while the takeover window is shown.
		gameObject.SetActive( false );
		m_DataTakeoverGUI.SetActive( true );
	}

	private void StartTutorial()
	{
		SoundManager.Instance.PlaySE( "seButton" );
		m_StartTutorialConfirmationGUI.SetActive( true );
	}

	/// チュートリアルの初期化処理
	public void TouchYesButton()
	{
		SoundManager.Instance.PlaySE( "seButton" );
		// The tutorial flags, game status and course HR_01 are all set before LoadNextScene is
		// called.
		GameManager.Instance.IsTutorialStartFlag = true;
		GameManager.Instance.GameStatus = GameManager.GameStatusNum.Tutorial;
		GameManager.Instance.setCourseType( GameManager.CourseType.HR_01 );

		GameManager.Instance.StartPlaceTutorialFlag = false;

		GameManager.Instance.LoadNextScene( "Game" );
	}

	public void TouchNoButton()
	{
		SoundManager.Instance.PlaySE( "seCancel" );
		m_StartTutorialConfirmationGUI.SetActive( false );
	}

	/// <summary>復元ボタン押したら起動する</summary>
	public void OpenRestore()
	{
		SoundManager.Instance.PlaySE( "seButton" );
		// The window is activated before Open is called on its RestorePurchasesWindow component.
		m_RestoreWindow.SetActive( true );
		m_RestoreWindow.GetComponent<RestorePurchasesWindow>().Open();
	}
}
