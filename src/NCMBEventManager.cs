/*
 * Keeps one persistent manager that talks to the NCMB cloud data store. It reads a per-platform
 * time record to get the server clock and the current event schedule, refreshes the daily bonus
 * time through the player's profile record, and uploads event ranking scores. Most requests raise
 * syncConnectingCount or asyncConnectingCount before the asynchronous NCMB call and lower it in
 * the callback. Update turns the sync count into a connecting spinner and a timeout that gives up
 * on one pending request. Most failures set isConnectError, which IsPreparedNetwork reports until
 * a later success or that timeout clears it, and OnApplicationPause chains a time fetch, profile
 * recovery and an error check on resume.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using NCMB;

public partial class NCMBEventManager : Singleton<NCMBEventManager>
{

#region Member

	[SerializeField] 
	GameObject connectingObj;
	[SerializeField]
	NetworkErrorDialog errorWindow;

	[SerializeField]
	GameObject LoadObj;		//ロード中
	/// <summary>
	/// While above zero, Update shows connectingObj and the error timer runs; it is kept at zero or
	/// more by every setter.
	/// </summary>
	private int syncConnectingCount = 0;			//ゲーム内した時の通信方法の関係で0以上の時はロード画面表示（通信中）
	/// <summary>
	/// Counts NCMB requests that do not show the spinner; WaitErrorCheck looks at it before calling
	/// ErrorCheck.
	/// </summary>
	private int asyncConnectingCount=0;			//入力無効探知時の通信方法の関係で利用

	/// <summary>
	/// Set by failed requests and cleared by successful ones or by the Update timeout;
	/// IsPreparedNetwork reports it as ConnectError.
	/// </summary>
	private bool isConnectError = false;			//エラーが返ってきたか判定
	
	public int registerLoopCount = 0;
	
	#endregion
	
	
	// Use this for initialization
	private void Awake() {
	    // すでにインスタンスが存在していれば自身を消去する
	    if (this == Instance) {
	      // ゲームで最初のシーンを表示している間、ゲームオブジェクトを破棄しないようにする
	      DontDestroyOnLoad(gameObject);
	    } else {
	      // A second copy created by a later scene load removes itself, so only the first instance
	      // keeps running across scenes.
	      Destroy(gameObject);
	    }

			//チュートリアル中用フラグ
		for (int i = 0; i < mSendCheckFlag.Length; i++) {
				// All four send-check entries start as true on every launch.
				mSendCheckFlag[i] = true;
		}
	    
	    if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode == true){
	    	Singleton<DebugManager>.Instance.IsCreateNCMBEventManagerFlag = true;
	    }
	}

	public const int EVENT_KIND_NUM = 12;
	/// <summary>
	/// Unlike the constants below, EVENT_KIND_NUM and ROUNDOFFSET are not read by the methods here.
	/// </summary>
	private const long ROUNDOFFSET = 1000000000L;
	/// <summary>
	/// Filled on the first successful time query and then reused, so later GetNiftyTime calls skip
	/// the lookup query.
	/// </summary>
	private string eventManagerId = null;			//NIFTYのEventManagerオブジェクトID
	private bool bFirstConnect = false;

	private int version = 0; // サーバー上のアプリのバージョン
	private int forcedVersion = 0;//強制アップデート用バージョン番号
	private int saveVersion = 0; // AppStoreに送る用
	private int state = 0; // サーバー上のイベント状態
	private const int LOCAL_APP_VERSION = 1;//NCMBに登録したアプリのバージョンより高くてはいけない
	private const int LOCAL_FORCED_APP_VERSION = 1;//NCMBに登録した強制アップデート用アプリバージョンより高くてはいけない
	
	private string startDayString = null;			//サーバーにおいてあるイベント開始日
	private string lastDayString = null;			//サーバーにおいてあるイベント終了日
	/// <summary>
	/// Whole days from the event start to 20:00 on the day before lastDate, computed in
	/// GetNiftyTimeSub.
	/// </summary>
	private  int eventLastDay = 0;//イベント残り時間
	private string releaseDayString = null;		//イベントが切り替わるタイミングを指定
	private int eventCourseDay = 0;					//イベント開始からの経過日数
	/// <summary>
	/// Encoded as hours times 100 plus minutes, for example 1539 for 15 h 39 min.
	/// </summary>
	private int remainTime = 0;						//終了までの残り時間
	/// <summary>
	/// Server time (shifted by nine hours) minus midnight of releaseData.
	/// </summary>
	private TimeSpan releaseTimeSpan;

	public int EventCourseDay {
		get {
			return eventCourseDay;
		}
	}

	private bool isGetTime = false;
	
	/// <summary>
	/// Indexed through SEND_CHECK_NUM; SendEventDataSub writes the EVENT entry on each save result.
	/// </summary>
	private bool[] mSendCheckFlag = new bool[4];

	/// <summary>
	/// Last result of BonusPassTime in whole days; -1 until it first runs.
	/// </summary>
	private int passTime = -1;
	
	/**************時間処理***************/	
	
	//通信を終えたのにInvokeが発生して強制的にレジューム時の通信するのを防止するフラグ
	private bool invalidResumeFlag = false;
	//-------------------------------------------
	public enum NetworkErrorNum{
		Success,
		ReachableNetwork,
		ConnectError,
		NUM
	}

	//ランキングソートの種類
	public enum RANKING_TYPE{
			SortWeeklyScore, // 週間スコア
			SortWeeklyScorePer // 成果率
	}
	private RANKING_TYPE rankingType = RANKING_TYPE.SortWeeklyScore;

	/**************時間処理***************/
	
	private void Start()
	{
		mAnimeTextureIndex = 0;
		mFrameTime = 0.0f;
		mLoopNum = 0;
		mErrorFrameTime = 0.0f;
		mErrorFreamCountStartFlag = false;
	}

	private float mErrorFrameTime = 0.0f;
	private bool mErrorFreamCountStartFlag = false;
	
	// Update is called once per frame
	private int mAnimeTextureIndex = 0;
	private float mFrameTime = 0.0f;
	private int mLoopNum = 0;
	private const int mMaxAnimeTextureIndex = 4;
	private const float mAnimeFrame = 3.0f;
	void Update ()
	{
		if( bFirstConnect == false ) {
			bFirstConnect = true;
		}
		
		if(connectingObj != null){
			if (connectingObj.activeSelf == true) {
				// The step is 30 units per second against a threshold of 3, so the sprite advances
				// about every 0.1 s and the four frames loop every 0.4 s.
				mFrameTime += Time.deltaTime * (mAnimeFrame*10.0f);
				if (mFrameTime >= mAnimeFrame) {
					mAnimeTextureIndex++;
					if (mAnimeTextureIndex == mMaxAnimeTextureIndex) {
						mAnimeTextureIndex = 0;
					}
					mFrameTime = 0.0f;  
	
					// D3 pads the index, giving sprite names connecting_000 to connecting_003.
					connectingObj.GetComponent<tk2dSprite>().SetSprite("connecting_"+mAnimeTextureIndex.ToString("D3"));
					mLoopNum++;
				}
			}
			// Visibility follows IsSyncConnecting each frame; hiding also resets the animation so
			// the next showing starts again from index zero.
			if (IsSyncConnecting() == true && connectingObj.activeSelf == false) {
				connectingObj.SetActive(true);
			} else if (IsSyncConnecting() == false && connectingObj.activeSelf == true) {
				mAnimeTextureIndex = 0;
				mFrameTime = 0.0f;
				mLoopNum = 0;
				connectingObj.SetActive(false);
			}
		}

		if(LoadObj != null){
			// The loading overlay only animates while the connecting spinner is hidden, so the two
			// never animate together; while mLoadDrawFlag is false it is forced off every frame.
			if (!connectingObj.activeSelf && mLoadDrawFlag == true) {
				LoadObj.SetActive(true);
				mFrameTimeLoad += Time.deltaTime * (mAnimeFrameLoad*10.0f);
				if (mFrameTimeLoad >= mAnimeFrameLoad) {
					mAnimeTextureIndexLoad++;
					if (mAnimeTextureIndexLoad == mMaxAnimeTextureIndexLoad) {
						mAnimeTextureIndexLoad = 0;
					}
					mFrameTimeLoad = 0.0f;  
	
					LoadObj.GetComponent<tk2dSprite>().SetSprite("loading_"+mAnimeTextureIndexLoad.ToString("D3"));
					mLoopNumLoad++;
				}
			} else {
				mAnimeTextureIndexLoad = 0;
				mFrameTimeLoad = 0.0f;
				mLoopNumLoad = 0;
				LoadObj.SetActive(false);
			}
		}
		
		// Checked every frame, so the tournament scene loads as soon as the fade flag is set and
		// no sync request is pending.
		if (Singleton<GameManager>.Instance.LoadNpcDataFadeOutFlag ==true && syncConnectingCount == 0) {
			Singleton<GameManager>.Instance.LoadTournamentScene();
		}
		
		//送信エラー時にアニメーション終了させるカウント開始(300超えたらResume以外にこの処理随時呼び出して時間にそぐわなかったら終了)
		if(mErrorFreamCountStartFlag == true){
			// At 30 units per second the 300 limit is passed after about ten seconds.
			// AddSyncConnectingCount then drops one pending request; if others remain, it restarts
			// the timer from zero.
			mErrorFrameTime += Time.deltaTime * (30);
			if(mErrorFrameTime > 300.0f){
				mErrorFreamCountStartFlag = false;
				mErrorFrameTime = 0.0f;
				AddSyncConnectingCount(-1);
				isConnectError = false;
			}
		}
	}

	//現在 ネットワーク接続エラー中か取得
	public bool ErrorLogCheckActive(){
		// True while the error dialog is active in the hierarchy.
		return errorWindow.gameObject.activeInHierarchy;
	}
	
	// ネットワーク接続状態を取得します。
	public bool IsReachableNetwork()
	{
		// Only NotReachable counts as offline; carrier data, local network and any other value are
		// treated as connected.
		switch (Application.internetReachability)
		{
			case NetworkReachability.NotReachable:
				return false;      
		
			case NetworkReachability.ReachableViaCarrierDataNetwork:
			return true;
		
			case NetworkReachability.ReachableViaLocalAreaNetwork:
			return true;
		
			default:
			return true;
		}
	}

	private NetworkErrorNum isNetworkErrorNum = NetworkErrorNum.Success;

	public int IsNetworkErrorNum {
		get {return (int) isNetworkErrorNum;}
	}

	public bool IsPreparedNetwork()
	{

		// Reachability is tested first, so being offline is reported even when a connect error is
		// also stored.
		if (IsReachableNetwork() == false) {
			isNetworkErrorNum = NetworkErrorNum.ReachableNetwork;
			return false;
		}else if(isConnectError == true){
			isNetworkErrorNum = NetworkErrorNum.ConnectError;
			return false;
		}
		isNetworkErrorNum = NetworkErrorNum.Success;
		return true;
	}
	
	private void OnApplicationPause(bool pauseStatus)
	{
	    // Going into the background does nothing; all work happens on resume.
	    if (pauseStatus == true) {
		} else {
			//invalidResumeFlagが立っていたら無効なレジュームとして処理を抜ける
			if (invalidResumeFlag == true) {
				// The flag is consumed, so each SetInvalidResume call skips exactly one resume.
				invalidResumeFlag = false;
				return;
			} else {
				if (Singleton<GameManager>.Instance.getCurrentMenuScene() == false) {
					return;
				}
				GetNiftyTime();

				// A profile id that is null, "0" or empty is treated as missing.
				if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null 
					|| string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId, "0") == 0
					|| string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId, string.Empty) == 0)
				{
					SetProfileData(false);
				}
				GetProfileRecovery();

				Scene scene = SceneManager.GetActiveScene();

				// Outside the Game and Demo scenes, and only when the upgrade flag is not set, the
				// error check runs; otherwise the flag is cleared and saved instead.
				if(scene.name != "Game" && scene.name != "Demo" && Singleton<GameManager>.Instance.OpenUpgradeOneDayFlag == false)
				{
					StartCoroutine("WaitErrorCheck");
				}else{
					Singleton<GameManager>.Instance.OpenUpgradeOneDayFlag = false;
					Singleton<GameManager>.Instance.Save();
				}
			}
		}
	}
	//-------------------------------------------------
	
	IEnumerator  WaitErrorCheck()
	{
		// Waits a single frame at most, so ErrorCheck runs even if asynchronous requests are still
		// pending after that frame.
		if(IsAsyncConnecting() == true){
			yield return null;
	    }
		ErrorCheck();
	}

	//ロード関係
	private bool mLoadDrawFlag = false;
	private int mAnimeTextureIndexLoad = 0;
	private float mFrameTimeLoad = 0.0f;
	private int mLoopNumLoad = 0;
	private const int mMaxAnimeTextureIndexLoad = 4;
	private const float mAnimeFrameLoad = 3.0f;
	public void AddSyncConnectingCount_Load(int add){
		// Only 1 shows the loading overlay; any other value hides it and the rectangle ad.
		if(add == 1){
			LoadObj.SetActive(true);
			mLoadDrawFlag = true;
			// The rectangle ad is shown only when ads are allowed and the ad is ready.
			if(Singleton<GameManager>.Instance.IsAdNoDisplay == false && AdmobRectangleManager.Instance.IsRectangleReady()){
				AdmobRectangleManager.Instance.show();
			}
		}else{
			LoadObj.SetActive(false);
			mLoadDrawFlag = false;
			AdmobRectangleManager.Instance.hide();
		}
	}
	
	public void AddSyncConnectingCount_public(int add){
		// Sets the count to an absolute value, unlike the Add variants; none of the public setters
		// touch the error timer.
		syncConnectingCount = add;
		if (syncConnectingCount < 0) {
			syncConnectingCount = 0;
		}
	}

	public void AddSyncConnectingCount_publicAdd(int add){
		syncConnectingCount += add;
		if (syncConnectingCount < 0) {
			syncConnectingCount = 0;
		}
	}

	private void AddSyncConnectingCount(int add){
		syncConnectingCount += add;
		// Reaching zero stops and clears the error timer. A positive count only sets the flag, so
		// further increments do not restart a timer that is already running.
		if(syncConnectingCount <= 0){
			syncConnectingCount = 0;
			mErrorFrameTime = 0.0f;
			mErrorFreamCountStartFlag = false;
		}else if( syncConnectingCount > 0 ){
 			mErrorFreamCountStartFlag = true;
		}
	}

	/// <summary>
	/// Only clamps at zero; the async count has no spinner or timeout.
	/// </summary>
	private void AddAsyncConnectingCount(int add){
		asyncConnectingCount += add;
		if(asyncConnectingCount < 0){
			asyncConnectingCount = 0;
		}
	}
	
	public int GetSyncConnectingCount(){
		return syncConnectingCount;
	}
	
	/// <summary>
	/// Makes the next OnApplicationPause resume return without any network work.
	/// </summary>
	public void SetInvalidResume(){
		invalidResumeFlag = true;
	}
	
	private GET_NIFTY_STATE mIsGetNiftyTimeState = GET_NIFTY_STATE.NON;
	public GET_NIFTY_STATE IsGetNiftyTimeState{
		set {
			mIsGetNiftyTimeState = value;
		}
		get { return mIsGetNiftyTimeState; }
	}
	//サーバーの時間を取得
	public void GetNiftyTime()
	{
		// Reset to NON so callers polling IsGetNiftyTimeState see a pending state until a callback
		// sets success or failure.
		mIsGetNiftyTimeState = GET_NIFTY_STATE.NON;
		if (IsReachableNetwork () == false) {
			isConnectError = true;
			mIsGetNiftyTimeState = GET_NIFTY_STATE.FAILURE_TIME;
			// When reachability is NotReachable, the state ends as NOT_CONNECTED_NETWORK rather
			// than FAILURE_TIME.
			switch (Application.internetReachability){
			case NetworkReachability.NotReachable:
					mIsGetNiftyTimeState = GET_NIFTY_STATE.NOT_CONNECTED_NETWORK;
					return;
			}
			return;
		}
	    //EventManagerのObjectIdの取得
	    if(eventManagerId == null){
	        NCMB.NCMBQuery<NCMB.NCMBObject> query;
			// Android reads the Google time class; every other platform reads the Amazon class.
			if(Application.platform == RuntimePlatform.Android){
				query = new NCMB.NCMBQuery<NCMB.NCMBObject> (TimeManager_ClassName_Google);        	
			}else{
				query = new NCMB.NCMBQuery<NCMB.NCMBObject> (TimeManager_ClassName_Amazon);        	
			}
	        // With Limit 1 the loop runs at most once; an empty result leaves the id null and the
	        // state at NON.
	        query.Limit = 1;
	        AddAsyncConnectingCount(1);
	        query.FindAsync((List<NCMB.NCMBObject> objList ,NCMB.NCMBException e) =>
	        {
	            if(e != null){
	                // DataStoreのクエリ時にエラーが出たらEventManagerの再取得
					isConnectError = true;
					mIsGetNiftyTimeState = GET_NIFTY_STATE.FAILURE_TIME;
	            }else{
	                //クエリ取得で1件取れたら処理を開始
					isConnectError = false;
	                foreach (NCMB.NCMBObject obj in objList)
	                {
	                    Debug.Log("EventManager発見.登録");
	                    eventManagerId = obj.ObjectId;
	                    Singleton<GameManager>.Instance.NiftyCloudData.EventManagerId = eventManagerId;
                    
	                    GetNiftyTimeSub();
	                }
	            }
	            AddAsyncConnectingCount(-1);
	        });
	    }else{
	        GetNiftyTimeSub();
	    }
	}

	private void GetNiftyTimeSub()
	{    
	    if(eventManagerId == null){
	        return;
	    }
	    
	    NCMB.NCMBQuery<NCMB.NCMBObject> query;
		if(Application.platform == RuntimePlatform.Android){
			query = new NCMB.NCMBQuery<NCMB.NCMBObject> (TimeManager_ClassName_Google);        	
		}else{
			query = new NCMB.NCMBQuery<NCMB.NCMBObject> (TimeManager_ClassName_Amazon);        	
		}
	    // Fetches the cached time record by its object id.
	    query.WhereEqualTo("objectId", eventManagerId);
	    AddAsyncConnectingCount(1);

	    query.FindAsync((List<NCMB.NCMBObject> objList ,NCMB.NCMBException e0) => {
           
	        if(e0 != null){
	        	// 通信エラー中は再取得
				isConnectError = true;
				mIsGetNiftyTimeState = GET_NIFTY_STATE.FAILURE_TIME;
	        }else{
					isConnectError = false;
					foreach (NCMB.NCMBObject obj in objList)
					{
						Debug.Log("EventManager発見.データ取得して日付更新する");
						version = System.Convert.ToInt32(obj["version"]);
						saveVersion = version;
						Debug.Log("server version:" + version);
						forcedVersion = System.Convert.ToInt32(obj["forcedVersion"]);
						state = System.Convert.ToInt32(obj["eventState"]);
						startDayString = System.Convert.ToString(obj["startDate"]);
						Debug.Log("server startDate:" + startDayString);
						lastDayString = System.Convert.ToString(obj["lastDate"]);

						releaseDayString = System.Convert.ToString(obj["releaseData"]);

						Singleton<GameManager>.Instance.PurchaseEndFlag = System.Convert.ToBoolean(obj["purchaseEndFlag"]);

						int allCoinPresent = System.Convert.ToInt32(obj["coinPresent"]);

						//ここに一括 0 以外でセーブしてる値と違ったら付与する処理

						if(allCoinPresent != 0 && allCoinPresent != Singleton<GameManager>.Instance.PlayerData.AllCoinPresent){
							Singleton<GameManager>.Instance.AllCoinPresentFlag = true;
							Singleton<GameManager>.Instance.PlayerData.AllCoinPresent = allCoinPresent;
						}

						// Saving the record makes the server stamp a new update date, which is
						// then used as the current server time; DateTime.Now is used only when no
						// update date comes back.
						obj["checkName"] = "commonUpdate";
						AddAsyncConnectingCount(1);
						obj.SaveAsync((NCMB.NCMBException e1) => {
							if(e1 != null){
								isConnectError = true;
								mIsGetNiftyTimeState = GET_NIFTY_STATE.FAILURE_TIME;
							}else{
								isConnectError = false;
								DateTime updatedAt = (DateTime)(obj.UpdateDate.HasValue ? obj.UpdateDate : DateTime.Now);

								//更新日時の取得完了
	            	
								//サーバーのイベント開始日時取得
								string y = startDayString.Substring(0, 4);
								// startDate is read by fixed positions as yyyy?MM?dd?HH?mm: year
								// 0-3, month 5-6, day 8-9, hour 11-12 and minute 14-15. Separators
								// are not checked, and a string shorter than 16 characters throws
								// here.
								string m = startDayString.Substring(5, 2);
								string d = startDayString.Substring(8, 2);
								string h = startDayString.Substring(11, 2);
								string mn = startDayString.Substring(14, 2);
								DateTime startedAt = new DateTime(int.Parse(y), int.Parse(m), int.Parse(d), int.Parse(h), int.Parse(mn), 0);

								//リリース日時取得
								y = releaseDayString.Substring(0, 4);
								// Only the date part of releaseData is used, taken as midnight.
								m = releaseDayString.Substring(5, 2);
								d = releaseDayString.Substring(8, 2);
								DateTime releasedAt = new DateTime(int.Parse(y), int.Parse(m), int.Parse(d), 0, 0, 0);
	            	
								//NowDayの保存処理
								Singleton<GameManager>.Instance.NowDayTime = updatedAt;
								// NowDayTime is saved before the nine-hour shift below, so it
								// keeps the server's unshifted time.
								Singleton<GameManager>.Instance.Save();

								//イベント切替時間 用日本時間を考慮して日時を調整する
								updatedAt = updatedAt.AddHours(9);

								// From here on updatedAt carries the nine-hour shift, while
								// startDate, lastDate and releaseData are used as read.
								Debug.Log("updatedAt:" + updatedAt);
								Debug.Log("startedAt:" + startedAt);
	            	
								TimeSpan timespan = updatedAt - startedAt;
								Debug.Log("timespan day:" + (timespan.Days));
								Debug.Log("timespan milli:" + (timespan.TotalMilliseconds));
	            	
								// Milliseconds per day, 86,400,000.
								int milliSec = 24*60*60*1000;
	            	
								// Truncating division counts whole days since the start. For
								// example, 2 days 23 h gives 2, and a time 10 h before the start
								// gives 0, not -1.
								eventCourseDay = ((int)(timespan.TotalMilliseconds / milliSec));
	
								Debug.Log("courseDay:" + eventCourseDay);

								// 現在の時間		
								int remMinute =  60 - updatedAt.Minute + startedAt.Minute - 1;
								int addHour = 0;
								
								// At 14:10 with a 06:30 start, 79 minutes becomes 19 minutes plus
								// one carried hour.
								if (remMinute >= 60) {
									addHour = 1;
									remMinute -= 60; 
								}
	            	
								// For 14:20 against 06:00, (24 - 14 + 6 + 0 - 1) % 24 = 15, giving
								// 1539. For 14:10 against 06:30, the carried hour gives 16 and
								// 1619.
								remainTime = ((24 - updatedAt.Hour + startedAt.Hour + addHour - 1) % 24) * 100 + remMinute;

								Debug.Log ("remainig:" + remainTime);
	            	
								releaseTimeSpan = updatedAt - releasedAt;
	            	
								//終了日から最終日を算出する
								y = lastDayString.Substring(0, 4);
								m = lastDayString.Substring(5, 2);
								d = lastDayString.Substring(8, 2);
								DateTime endTime = new DateTime(int.Parse(y), int.Parse(m), int.Parse(d), 0, 0, 0);
								//終了時刻を考慮する。
								endTime = endTime.AddHours(-4);
								TimeSpan endTimeSpan = endTime - startedAt;
								// For a start at 06:00 on day D and a lastDate of D+7, the end is
								// D+6 20:00, which is 6 days 14 h, so the value is 6.
								eventLastDay = ((int)(endTimeSpan.TotalMilliseconds / milliSec));
	            	
								isGetTime = true;
								mIsGetNiftyTimeState = GET_NIFTY_STATE.SUCCESS_TIME;
							}
							// Closes the count opened before this save; the outer query's count is
							// closed after the loop.
							AddAsyncConnectingCount(-1);

						});//end obj SaveAsync
					}//foreach
				}//else

				AddAsyncConnectingCount(-1);

		});
	}
	
	//サーバー上のProfileIDで毎朝６時のボーナス時間を取得する処理
	public void GetNiftyBonusTime(){
		if (IsReachableNetwork () == false) {
			isConnectError = true;
			return;
		}
		
		// Whole days between the saved server time and BonusDayTime; zero or negative stops here.
		// BonusPassTime has already raised the day flags for any non-zero value.
		if (BonusPassTime(Singleton<GameManager>.Instance.NowDayTime) <= 0) {
			return;
		}
		
		if(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null){
			// With no profile yet, a ProfileData record is created with name and level, and its
			// new id is saved before the bonus time is refreshed.
			NCMBObject obj = new NCMBObject ("ProfileData");
			obj["PlayerName"] = Singleton<GameManager>.Instance.PlayerData.Name;
			obj["Level"]      = Singleton<GameManager>.Instance.PlayerData.LV;
			//通信開始
			
			obj.SaveAsync ((NCMB.NCMBException e1) => {
				if(e1 != null){
					//保存失敗
					isConnectError = true;
				}else{
					isConnectError = false;
					Singleton<GameManager>.Instance.NiftyCloudData.ProfileId = obj.ObjectId;
					Singleton<GameManager>.Instance.SaveNifty();
					// Runs only after the profile id has been stored.
					GetNiftyBonusTimeSub();
				}
				AddSyncConnectingCount(-1);
			});
		}else{
			GetNiftyBonusTimeSub();
		}
	}
	
	private void GetNiftyBonusTimeSub () {
		if(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId != null){
		
			NCMB.NCMBQuery<NCMB.NCMBObject> query = new NCMB.NCMBQuery<NCMB.NCMBObject> ("ProfileData");
			query.WhereEqualTo("objectId", Singleton<GameManager>.Instance.NiftyCloudData.ProfileId);
			// These requests use the sync count, so the connecting spinner shows while they run.
			AddSyncConnectingCount(1);
			query.FindAsync((List<NCMB.NCMBObject> objList ,NCMB.NCMBException e0) => {
				if(e0 != null){
					isConnectError = true;
						
				}else{
					isConnectError = false;
					foreach (NCMB.NCMBObject obj in objList)
					{
						// Writing the device time forces a save, whose server update date then
						// becomes NowDayTime.
						obj["TimeUpdate"] = System.DateTimeOffset.Now.ToString();
						AddSyncConnectingCount(1);
						obj.SaveAsync ((NCMB.NCMBException e1) => {
							if(e1 != null){
								isConnectError = true;
							}else{
								isConnectError = false;
								//更新日時の取得完了
								DateTime updatedAt = (DateTime)(obj.UpdateDate.HasValue? obj.UpdateDate:DateTime.Now);
		            			
								//NowDayの保存処理
								Singleton<GameManager>.Instance.NowDayTime = updatedAt;
								Singleton<GameManager>.Instance.Save();
							}
							AddSyncConnectingCount(-1);
						});
					}
				}
				// Closes the query's count; each inner save closes its own.
				AddSyncConnectingCount(-1);
			});	
		}
	
	}//GetNiftyBonusTimeSub END
	
	
	public int BonusPassTime(DateTime nowTime){
		TimeSpan time = nowTime - Singleton<GameManager>.Instance.BonusDayTime;
		// TimeSpan.Days truncates toward zero: 1 day 23 h gives 1, and -20 h gives 0.
		passTime = (time.Days);
		
		// Any non-zero difference, negative included, raises the three once-per-day flags and
		// saves.
		if(passTime != 0){
			Singleton<GameManager>.Instance.IsOnesUpgradeFlag = true;
			Singleton<GameManager>.Instance.OpenTournamentOneDayFlag = true;
			Singleton<GameManager>.Instance.OpenEventOneDayFlag = true;
			Singleton<GameManager>.Instance.Save();
		}
		
		return passTime;
	}
	
	public void CheckEventProfileIdSame () {
		if (IsReachableNetwork () == false) {
			isConnectError = true;
			return;
		}
	
    	// When a checked event no longer matches the current event type, only the current event is
    	// recorded and nothing is queried.
    	if(Singleton<GameManager>.Instance.CheckEventNow != -1 && (int) Singleton<GameManager>.Instance.CurrentEvent != Singleton<GameManager>.Instance.getEventType()){
    		Singleton<GameManager>.Instance.CheckEventNow = (int) Singleton<GameManager>.Instance.CurrentEvent;
    		return;
    	}
    	
    	string profileId = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
    	// Looks up this profile's record in the current event's class to recover its object id.
    	NCMB.NCMBQuery<NCMB.NCMBObject> query = new NCMB.NCMBQuery<NCMB.NCMBObject> (Bass3Define.NiftyEventClassName[(int) Singleton<GameManager>.Instance.CurrentEvent]);
    	query.Limit = 1;
    	query.WhereEqualTo("ProfileId", profileId);
        AddSyncConnectingCount(1);

		query.FindAsync((List<NCMB.NCMBObject> objList ,NCMB.NCMBException e) => {
			// A failed query changes nothing, not even isConnectError; only the count is lowered.
			if(e != null){
			}else{
				foreach (NCMB.NCMBObject obj in objList)
				{
					if(obj.ContainsKey("ProfileId")){
						Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int) Singleton<GameManager>.Instance.CurrentEvent] = obj.ObjectId;
						Singleton<GameManager>.Instance.SaveNifty();
					}
				}
			}
			AddSyncConnectingCount(-1);
		});

	}
	
	//イベントスコア送信分岐
	private bool mIsSendEventDataFlag = false;
	/// <summary>
	/// Set when a send starts and cleared only by a successful save or the event-mismatch abort, so
	/// it stays true after a failure.
	/// </summary>
	private bool mIsSendErrorEventDataFlag = false;
	public bool IsSendErrorEventDataFlag {
		get { return mIsSendErrorEventDataFlag; }
		set { mIsSendErrorEventDataFlag = value; }
	}
	public void SendEventData(){
		if (IsReachableNetwork () == false) {
			isConnectError = true;
			return;
        }
        
        // Allows one send at a time; the flag is cleared by the save or query callbacks, or by the
        // mismatch abort below.
        if (mIsSendEventDataFlag == false) {
	        mIsSendEventDataFlag = true;
        } else {
	        return;
        }

		mIsSendErrorEventDataFlag = true;
		
    	if(Singleton<GameManager>.Instance.CheckEventNow != -1 && (int) Singleton<GameManager>.Instance.CurrentEvent != Singleton<GameManager>.Instance.getEventType()){
			mIsSendEventDataFlag = false;
			mIsSendErrorEventDataFlag = false;
    		Singleton<GameManager>.Instance.CheckEventNow = (int) Singleton<GameManager>.Instance.CurrentEvent;
    		return;
    	}
	    
	    //登録イベント用
	    if(Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int) Singleton<GameManager>.Instance.CurrentEvent] == null || string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int) Singleton<GameManager>.Instance.CurrentEvent], string.Empty) == 0){
	        //登録していないので登録から行うので次の処理は通さない
	        SendEventDataSub(true);
	    }else{
	    	//新クエリ生成
	    	NCMB.NCMBQuery<NCMB.NCMBObject> query = new NCMB.NCMBQuery<NCMB.NCMBObject> (Bass3Define.NiftyEventClassName[(int) Singleton<GameManager>.Instance.CurrentEvent]);
	    	query.Limit = 1;
	    	query.WhereEqualTo("objectId", Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int) Singleton<GameManager>.Instance.CurrentEvent]);
	        AddAsyncConnectingCount(1);

			query.FindAsync((List<NCMB.NCMBObject> objList, NCMB.NCMBException e) => {
				if(e != null){
					isConnectError = true;
					SetSendCheck(SEND_CHECK_NUM.EVENT, false);
					mIsSendEventDataFlag = false;
					mIsSendErrorEventDataFlag = true;
				}else{
					// An empty result means the stored id matches no server record, so a new
					// record is created.
					if(objList.Count == 0){
						//押さえ込みでEventIDだけデータマネージャに保存していた場合に
						//一度登録処理でDid生成されている可能性を考え
						//Profileを検索して登録する(一番軽いデータを送信)
						SendEventDataSub(true);
					}else{
						SendEventDataSub(false);
					}
				}
				AddAsyncConnectingCount(-1);
			});
		}
	}
	
	private void SendEventDataSub(bool isNew)
	{
		NCMB.NCMBObject obj = new NCMB.NCMBObject (Bass3Define.NiftyEventClassName[(int) Singleton<GameManager>.Instance.CurrentEvent]);
		
		if(isNew == false){
			// Reusing the stored object id makes the save target the existing record instead of a
			// new one.
			obj.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int) Singleton<GameManager>.Instance.CurrentEvent];
		}

		// Number of full event cycles elapsed, from integer division of the course day by the
		// event length.
		int courseCount = EventCourseDay/(Bass3Define.EventsMaxNumDays);
		
		// Each cycle adds 10^12. For example, courseCount 2 gives a base of 2,000,000,000,000.
		double baseScore = courseCount * 10000000000L * 100;
		
		
		double sendEventData = Singleton<GameManager>.Instance.getEventData00();
		double sendRewardData = Singleton<GameManager>.Instance.getEventData01();
		switch(Singleton<GameManager>.Instance.CurrentEvent){
			case GameManager.EventType.MonsterFishParty:
			case GameManager.EventType.BigFishParty:
				// The party events scale by 10^7, the listed challenge events by 10^6, and any
				// other event type is sent unscaled.
				sendEventData *= 10000000;
				break;
			case GameManager.EventType.MissionClearChallenge:
			case GameManager.EventType.VSMissionChallenge:
			case GameManager.EventType.MissionEvaluationChallenge:
			case GameManager.EventType.CumulativeNumAnimals:
			case GameManager.EventType.BassHunter:		// バスハンター
			case GameManager.EventType.LargeMouthBassHunter:		// ラージマウスバスハンター
			case GameManager.EventType.PikeHunter:		// パイクハンター
			case GameManager.EventType.AcquisitionCoinRace:	// 取得コインの量が上がってる時
			case GameManager.EventType.BluegillHunter:			// ブルーギルハンター
			case GameManager.EventType.CrappieHunter:			// クラッピーハンター
			case GameManager.EventType.TilapiaHunter:			// ティラピアハンター
			case GameManager.EventType.HereticalDoctrineHunter:	// 異端児ハンター
			case GameManager.EventType.BingoSheet:	// アメリカンビンゴ
			case GameManager.EventType.BigFishContest:	// 大物釣りコンテスト
			case GameManager.EventType.HeavyFishContest:	// 重量釣大会
				sendEventData *= 1000000;
				break;
		}
		
		// RankingData packs base, event and reward. For example, BigFishParty with courseCount 2,
		// event data 3 and reward 45 gives 2,000,000,000,000 + 30,000,000 + 45 =
		// 2,000,030,000,045; fractional parts of the event and reward values are truncated.
		obj["PlayerName"] = Singleton<GameManager>.Instance.PlayerName;
		//求めたベースとイベントスコアの合体処理
		obj ["RankingData"] = (double)(baseScore + (long)sendEventData + (long)sendRewardData);
		obj ["avatarFace"] 		= Singleton<GameManager>.Instance.PlayerData.getEquipFace ();
		obj ["avatarBody"] 		= Singleton<GameManager>.Instance.PlayerData.getEquipClothes ();

		obj ["ProfileId"] 		= Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
		
		// The same packed value is stored locally before the save result is known.
		Singleton<GameManager>.Instance.setEventIndexData((int)Singleton<GameManager>.Instance.CurrentEvent, baseScore + (long)sendEventData + (long)sendRewardData);
		
		int reward = Singleton<GameManager>.Instance.getEventRewardFlag((int)Singleton<GameManager>.Instance.CurrentEvent);
		// When the stored flag ends in 0, it is set to courseCount * 10 + 1, for example 21 for
		// courseCount 2.
		if(reward % 10 == 0){
			int calcData = courseCount*10+1;
			Singleton<GameManager>.Instance.setEventRewardFlag((int)Singleton<GameManager>.Instance.CurrentEvent, calcData);
		}

		Singleton<GameManager>.Instance.setTempIsBingoHole();

        AddAsyncConnectingCount(1);
		obj.SaveAsync((NCMBException e1) => {
			
			if(e1 != null){
				isConnectError = true;
				SetSendCheck(SEND_CHECK_NUM.EVENT, false);
				mIsSendEventDataFlag = false;
				mIsSendErrorEventDataFlag = true;
			}else{
				isConnectError = false;
				SetSendCheck(SEND_CHECK_NUM.EVENT, true);
				mIsSendEventDataFlag = false;
				// The new record's id is stored only after a successful first save, so a failed
				// creation is retried as new next time.
				if(isNew == true){
					//イベントデータIDは毎回送る必要のないIDなので送信に成功している場合のみ送信する
					Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[(int) Singleton<GameManager>.Instance.CurrentEvent] = obj.ObjectId;
					Singleton<GameManager>.Instance.SaveNifty();
				}
				mIsSendErrorEventDataFlag = false;
			}
			AddAsyncConnectingCount(-1);
		});
	}
	
	//イベント毎フィッシュデータ送信フィッシュ種別の配列
	private const int FISHDATASOAT = 10000000;
	
	/// <summary>
	/// GetNiftyTime and GetNiftyTimeSub pick between the Google and Amazon names by platform.
	/// </summary>
	private readonly string TimeManager_ClassName_Google = "TimeManager_Google";
	private readonly string TimeManager_ClassName_iOS = "TimeManager_iOS";
	private readonly string TimeManager_ClassName_Amazon = "TimeManager_Amazon";
	
	//ソート順位用定数
	private const string ANDROID = "Android";
 	private const string IPHONE = "iPhone";
    private const int STARNUMSORT = 1000;
	
	//フィッシュ種類の登録
	private string[] fishType = {"LargeMouthBass", "SmallMouthBass", "BlueGill", "Catfish", "Crappie", "StripedBass", "RainbowTrout", "Carp", "Pike", "Tilapia", "Walleye", "Snakehead", };
	//プロフィールデータ送信済フラグ
	private bool mIsSendProfileDataFlag = false;
	//フィッシュデータ送信済フラグ(0~31まで利用可能)
	private bool[] mIsSendFishDataFlag = new bool[32];
	
	private const int ClearStarMaxNum = 120360;
	
	/// <summary>
	/// Clears the in-flight guards, but leaves mIsSendErrorEventDataFlag as it is.
	/// </summary>
	public void IsSendFlagInit() {
	    mIsSendEventDataFlag = false;
	    mIsSendProfileDataFlag = false;
		for (int i = 0; i < mIsSendFishDataFlag.Length; i++) {
			mIsSendFishDataFlag[i] = false;
		}
		mIsSendTournamentDataFlag = false;
	}
	
	// ベスト記録用
	private string[] RankingScoreSortName = {
		"BestScoreCourse0InSort",
		"BestScoreCourse0OutSort",
		"BestScoreCourse1InSort",
		"BestScoreCourse1OutSort",
		"TotalEagleSort",
		"TotalHoleInOneSort",
		"LongDriveSort",
		"MatchPlayRankingSort",
		"CarrierPoint",
	};
	
	
	private int[] BestScoreSortCorrectionValue = {
		10000000,
		20000000,
		30000000,
		40000000,
		50000000,
		60000000,
		70000000
	};
	private const int BestRankingDigitCorrection = 1000;
	
	private int[] BestScoreNum = {
		5,
		6,
		7,
		8,
		9,
		10,
		2,
		2,
		0,
	};
	
	//キャリアポイントランキング用
	private const int MatchRankingDigitCorrection = 10000;
   	private const long MatchRankingRoundOffset = 10000000;
	
	//週間ランキング用
	public const long WEEKLYSORT = 100000000000;
	public const long WEEKLYWEIGHTSORT = 100000;
    
	private bool mIsSendTournamentDataFlag = false;
}//end NCMBEVENTMANAGER
