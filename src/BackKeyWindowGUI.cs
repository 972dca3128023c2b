/*
 * Handles the Android back key during play: Update opens either the in-game window (mGameNowGUI)
 * or the general back-key window (mGUI) behind a filter, shows a rectangle ad and sets
 * GameManager.IsOpenBackKeyWindowFlag. The touch handlers then close that window, or swap it for
 * the shared confirmation window mQuitWindowGUI, whose Yes answer either quits the app or ends the
 * current play. mOpenWindowFlag records which window was opened, so the return, quit-app and No
 * handlers hide or restore the right one. mQuitButtonFlag records which question the confirmation
 * asks. Returning to a scene after an interstitial ad is put off until Update sees
 * GameManager.CloseInterstitial.
 */
using UnityEngine;

public class BackKeyWindowGUI : MonoBehaviour {
	[SerializeField] private GameObject mFilter;
	[SerializeField] private GameObject mGUI;
	[SerializeField] private GameObject mGameNowGUI;
	[SerializeField] private GameObject mQuitWindowGUI;

	/// <summary>
	/// Each confirmation handler sets this to a dialog text file, so the same window can ask about
	/// quitting the app, ending fishing or the tournament weigh-in.
	/// </summary>
	[SerializeField] private AutoTextSetter mText;
	[SerializeField] private tk2dSprite m_QuitButton;

	//終了用フラグ
	bool mSendEndFlag = false;
	bool mErrorSendEndFlag = false;
	//プロフィールID用のチェック
	bool mCheckTournamentProfileId = false;

	bool mtouchBackKeyFlag = false;						//バックキーのフラグ
	bool mOpenWindowFlag = false;						//ウィンドウを開いたときのフラグ trueの場合ゲーム中ウィンドウが開く falseの場合バックキーウィンドウが開く
	bool mQuitButtonFlag = false;						//アプリ終了ボタンが押されたか

	//インタースティシャル広告用の
	bool mCloseInterstitialFlag = false;

	// Use this for initialization
	void Start () {
		mGUI.SetActive (false);
		mtouchBackKeyFlag = false;
		mSendEndFlag = false;
		mErrorSendEndFlag = false;

		//終了ボタンの設定
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament) {
			// Only the tournament swaps the quit button sprite: a Japanese setting gives
			// "addon_botton_weighin_jp", and any other language gives the "_en" variant.
			string language = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "jp" : "en";
			m_QuitButton.SetSprite("addon_botton_weighin_" + language);
		}
	}

	void Update(){
		// This flag stays true while a back-key window is open, so further presses are ignored
		// until a return handler clears it; the confirmation handlers leave it set.
		if(mtouchBackKeyFlag == false){
			if(Application.platform == RuntimePlatform.Android){
				if(Input.GetKeyDown(KeyCode.Escape)){
					if(Singleton<GameManager>.Instance.IsInGameFlag == true){
						// Remembered so touchReturnButton, touchQuitAppButton and touchNoButton
						// act on the window that was actually opened.
						mOpenWindowFlag = true;
						mGameNowGUI.SetActive(true);
					}else{
						mOpenWindowFlag = false;
						mGUI.SetActive(true);
					}
					OpenFilter();
					mtouchBackKeyFlag = true;

					//レクタングル広告表示
					if(!Singleton<GameManager>.Instance.IsAdNoDisplay){
						if (AdmobRectangleManager.Instance.IsRectangleReady ()) {
							AdmobRectangleManager.Instance.show ();
						}
					}
					Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag = true;
				}
			}
		}

		//トーナメントのときのみ処理
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament){
			// Two-stage tournament exit, spread over frames. Once the flag is raised and no sync
			// connections are pending, tournament data is sent with fish logging switched off.
			// mSendEndFlag then waits for the connection count to return to zero before loading
			// the title.
			if(mCheckTournamentProfileId == true){
				//ロードをしていなかったら
				//通信中がいなかったら
				if( Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0){
					//フィッシングログは送らない
					Singleton<NCMBEventManager>.Instance.setIsFishLogFlag(false);

					Singleton<NCMBEventManager>.Instance.SetTournamentData();
					mSendEndFlag = true;
					mCheckTournamentProfileId = false;
				}
			}else if((mSendEndFlag == true)){
				//ロードをしていなかったら
				if(Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0){
					Singleton<GameManager>.Instance.LoadGameToTitle();
					mSendEndFlag = false;
				}
			}
		}

		//インタースティシャル広告を閉じた場合
		if(mCloseInterstitialFlag && Singleton<GameManager>.Instance.CloseInterstitial)
		{
			// Cleared first so the steps below run only once per closed ad. The tournament only
			// tears down the in-game GUI here. Other modes load the title or, with no
			// InGameGUIManager alive, mark the demo as ended and load the main menu.
			mCloseInterstitialFlag = false;
			//次回のインタースティシャル処理
			Singleton<GameManager>.Instance.RequestInterstitial();

			if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament){
				Singleton<InGameGUIManager>.Instance.LogGUI.GetComponent<LogGUI>().MainMenuReturn();
				Singleton<InGameGUIManager>.Instance.DeleteGUI ();
			}else{
				if(Singleton<InGameGUIManager>.IsCreateAlive){
					Singleton<GameManager>.Instance.LoadGameToTitle();
				}else{
					//デモ終了の判定をtrueにする
					Singleton<DemoManager>.Instance.DemoEnd_Single = true;
					Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
				}
			}
		}
	}

	public void closeFilter(){
		mFilter.SetActive(false);
	}

	void UpdateFade( float alpha ){
		// Color is a struct, so a copy is changed and written back; setting alpha on the returned
		// value alone would not reach the material.
		Color temp = mFilter.GetComponent<Renderer>().material.color;
		temp.a = alpha;
		mFilter.GetComponent<Renderer>().material.color = temp; 
  
	}

	public void OpenFilter(){
		mFilter.SetActive(true);
	}

	/*戻るボタンが押されたとき（ウィンドウ閉じるボタン呼ばれる）*/
	void touchReturnButton(){
		//レクタングル広告非表示
		if(!Singleton<GameManager>.Instance.IsAdNoDisplay){
			if (AdmobRectangleManager.Instance.IsRectangleReady ()) {
				AdmobRectangleManager.Instance.hide ();
			}
		}

		//バックキーのフラグをオフ
		mtouchBackKeyFlag = false;
		closeFilter();
		// Hides only the window that Update opened; the back key works again because
		// mtouchBackKeyFlag was cleared above.
		if(mOpenWindowFlag){
			mGameNowGUI.SetActive (false);
		}else{
			mGUI.SetActive (false);
		}
		Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag = false;
	}

	void touchQuitAppButton(){
		// When true, touchYesButton quits the application; touchQuitButton sets it false, so Yes
		// ends the current play instead.
		mQuitButtonFlag = true;
		//レクタングル広告非表示
		if(!Singleton<GameManager>.Instance.IsAdNoDisplay){
			if (AdmobRectangleManager.Instance.IsRectangleReady ()) {
				AdmobRectangleManager.Instance.hide ();
			}
		}
		if(mOpenWindowFlag){
			mGameNowGUI.SetActive (false);
		}else{
			mGUI.SetActive (false);
		}
		mQuitWindowGUI.SetActive (true);
		mText.setTextFileName ("common/app_end_dialog", 1);
	}

	void touchQuitButton(){
		//レクタングル広告非表示
		if(!Singleton<GameManager>.Instance.IsAdNoDisplay){
			if (AdmobRectangleManager.Instance.IsRectangleReady ()) {
				AdmobRectangleManager.Instance.hide ();
			}
		}

		mQuitButtonFlag = false;
		mGameNowGUI.SetActive (false);
		mQuitWindowGUI.SetActive (true);
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament){
			//トーナメントの場合はウェイトイン表記
			mText.setTextFileName ("tournament/tournament_weight_in", 1);
		}else{
			mText.setTextFileName ("common/fish_end_dialog", 1);
		}
	}

	void touchNoButton(){
		//レクタングル広告表示
		mQuitWindowGUI.SetActive (false);

		//ゲーム中ならゲーム中に戻す
		if(mOpenWindowFlag){
			mGameNowGUI.SetActive (true);
		}else{
			mGUI.SetActive (true);
		}
		if(!Singleton<GameManager>.Instance.IsAdNoDisplay){
			if (AdmobRectangleManager.Instance.IsRectangleReady ()) {
				AdmobRectangleManager.Instance.show ();
			}
		}else{
		}
	}

	void touchYesButton(){
		// mQuitButtonFlag decides which question was confirmed; only the non-quit branch tears
		// down the windows and leaves the play.
		if(mQuitButtonFlag){
			//アプリを終了させる
			Application.Quit();
		}else{
			//時間停止していたら戻す
			if(Time.timeScale == 0.0f){
				Time.timeScale = 1.0f;
			}

			//広告非表示
			if(!Singleton<GameManager>.Instance.IsAdNoDisplay){
					AdmobRectangleManager.Instance.hide ();
			}

			//フラグを戻す
			mQuitWindowGUI.SetActive (false);
			mGameNowGUI.SetActive (false);
			closeFilter();

			//フリー＞タイトル。トーナメント＞タイトル。デモ＞タイトル
			if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Preview){
				// Preview returns early, so it skips SendWeeklyFishData and leaves
				// IsOpenBackKeyWindowFlag set. With no PreviewGameManager alive, the demo is
				// marked as ended and the main menu loaded.
				if(Singleton<PreviewGameManager>.IsCreateAlive == false){
					//デモ終了の判定をtrueにする
					Singleton<DemoManager>.Instance.DemoEnd_Single = true;
					Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
				}else{
					Singleton<PreviewGameManager>.Instance.EndPreview();
				}
				return;				
			}else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament){
				//インタースティシャル広告が受信できているか
				if(!Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded){
					// The tournament cleanup then happens in Update after the ad closes. Without
					// an ad it runs here at once, and this method loads no scene for the
					// tournament.
					mCloseInterstitialFlag = true;
					AdMobInterstitialManager.Instance.show(false);
				}else{
					//クエストログのスクロールを大中小に戻す。サイズ修正に必要
					Singleton<InGameGUIManager>.Instance.LogGUI.GetComponent<LogGUI>().MainMenuReturn();
					Singleton<InGameGUIManager>.Instance.DeleteGUI ();
				}
			}

			// Every mode except Preview reaches this, Tournament included, before the
			// non-tournament routing below.
			Singleton<GameManager>.Instance.SendWeeklyFishData();
			if(Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tournament){

			//インタースティシャル広告が受信できているか
			if(!Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded){

				mCloseInterstitialFlag = true;
				AdMobInterstitialManager.Instance.show(false);
			}else if(Singleton<InGameGUIManager>.IsCreateAlive){
				Singleton<GameManager>.Instance.LoadGameToTitle();
			}else{
				//デモ終了の判定をtrueにする
				Singleton<DemoManager>.Instance.DemoEnd_Single = true;
				Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
			}
			}
			Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag = false;
		}
	}

	/// <summary>
	/// Closes the in-game window directly without checking mOpenWindowFlag, re-enables the back key
	/// and hides the rectangle ad.
	/// </summary>
	void touchReturnButtonGameNow(){
		//レクタングル広告非表示
		if(!Singleton<GameManager>.Instance.IsAdNoDisplay){
			if (AdmobRectangleManager.Instance.IsRectangleReady ()) {
				AdmobRectangleManager.Instance.hide ();
			}
		}

		//バックキーのフラグをオフ
		mtouchBackKeyFlag = false;
		closeFilter();
		mGameNowGUI.SetActive (false);
		Singleton<GameManager>.Instance.IsOpenBackKeyWindowFlag = false;
	}
}
