/*
 * Runs the hands-free preview of a fishing course; the object survives only while GameManager's
 * status is Preview. Timers and coroutines chain the flow. PreviewStart invokes Init, which places
 * boat and fish and invokes PreviewCastin. WaitRetrieve then waits for the player's WaitRitriave
 * phase and invokes PreviewRetrieve, whose RetrieveAction presses the action button on a timer
 * until the line is reeled in to EndLine. EndPreview fades out, and FadeOutNext either shows an
 * interstitial ad with time paused or goes straight to ReturnMenu, which restores the time scale.
 */
using UnityEngine;
using System.Collections;

public class PreviewGameManager : Singleton<PreviewGameManager>
{
	//ゲーム開始のためのオブジェクト
	[HeaderAttribute( "プレビュー中最初に消すもの" )]
	[SerializeField]
	GameObject[] m_HideObject_First;

	//リーディング時に消すリスト
	[SerializeField][HeaderAttribute( "リーディング時に消すもの" )]
	GameObject[] m_HideObject_Reading;
	//アクションボタン
	[SerializeField][HeaderAttribute( "アクションボタン" )]
	ActionButtonGUI m_ActionButtonGUI;
	//共通ＧＵＩ
	[SerializeField][HeaderAttribute( "共通のGUI" )]
	GameObject m_CommonGUI;

	//ボート
	[HeaderAttribute( "ボート" )]
	[SerializeField]
	Transform m_Boat;

	//魚を集めるポイント
	[HeaderAttribute( "魚のポイント" )]
	[SerializeField]
	GameObject m_FishPoint;
	//魚の生成ポイント 
	[HeaderAttribute( "魚の生成ポイント" )]
	[SerializeField]
	SchoolController[] m_FishSchool;
	//魚の生成ポイント
	[HeaderAttribute( "魚の生成ポイント" )]
	[SerializeField]
	SchoolChild[] m_FishChild;
	//魚の生成ポイント座標
	[HeaderAttribute( "魚の生成ポイント座標" )]
	[SerializeField]
	Vector3[] m_FishPos;

	//アクションまでのタイマー
	float mActionWaitTimer;
	//アクションフラグ
	bool mActionFlag;
	//終了のフラグ
	bool mEndFlag;
	//はじまり
	void Awake()
	{
		// Under any other status the object is destroyed at once, so none of its preview steps can
		// run in a normal game.
		if( Singleton<GameManager>.Instance.GameStatus
		  != GameManager.GameStatusNum.Preview )
		{
			DestroyImmediate( gameObject );
			return;
		}
	}

	//開始
	void Start() { }

	//更新
	void Update() { }

	//プレビュー初期化
	void Init()
	{
		Transform t_transform = GameObject.Find( "BoatPosition" ).transform;
		Transform p_transform = GameObject.Find( "FishPosition" ).transform;


		m_Boat.position = t_transform.position;
		m_Boat.rotation = t_transform.rotation;
		m_FishPoint.transform.position = p_transform.position;
		// num[i] picks the spawn position in m_FishPos for school i.
		int[] num = Utility.MultipleRandom( m_FishSchool.Length, 0, m_FishSchool.Length );
		int t = 0;
		for( int i = 0; i < m_FishSchool.Length; i++ )
		{
			m_FishSchool[i].m_AddFishType[0] = (FishManager.FishType)
			  Singleton<GameManager>.Instance.GetFishFlgData[(int)Singleton<GameManager>.Instance.getCourseType(), t];
			m_FishSchool[i].SetFishScaleNum( (SchoolChild.SizeType)(int)Utility.Random( 2f, 4f ), m_FishPos[num[i]], 6f, false );
			t++;
			// t cycles from 0 to 4, so schools after the fifth reuse the course's first five fish
			// flags in order.
			if( 5 <= t )
			{
				t = 0;
			}
		}

		m_FishPoint.SetActive( true );
		Singleton<PlayerManager>.Instance.Player.setActiveFishingRod( true );

		Singleton<InGameGUIManager>.Instance.castingCoroutine();

		//ゲーム開始時の所
		for( int i = 0; i < m_HideObject_First.Length; i++ )
		{
			m_HideObject_First[i].SetActive( false );
		}

		Singleton<Fade>.Instance.FadeIn( Singleton<Fade>.Instance.DefaultFadeTime );

		Invoke( "PreviewCastin" , Singleton<DefineTable>.Instance.GameParame.CastWaitTime );
	}

	//キャスティング
	void PreviewCastin()
	{
		Singleton<InGameGUIManager>.Instance.CastGUI.startCasting();

		StartCoroutine( "WaitRetrieve" );
	}
	//リトリーブ
	void PreviewRetrieve()
	{
		m_ActionButtonGUI.pressActionButton1();

		StartCoroutine( "RetrieveAction" );
	}

	//プレビュー終了
	public void EndPreview()
	{
		// mEndFlag lets EndPreview run only once, even though both the coroutine and outside
		// callers can reach it.
		if( mEndFlag ) return;
		Singleton<GameManager>.Instance.NextSceneName = "MainMenu";
		Singleton<Fade>.Instance.FadeOut( Singleton<Fade>.Instance.DefaultFadeTime , gameObject , "FadeOutNext" );
		mEndFlag = true;
	}

	//プレビュー終了フェードアウト
	void FadeOutNext()
	{
		m_ActionButtonGUI.pressActionButton1();
		Singleton<SoundManager>.Instance.PlaySE( "seCancel" );
		if( !Singleton<GameManager>.Instance.IsAdNoDisplay && AdMobInterstitialManager.Instance.IsLoaded )
		{
			// ゲーム一時停止
			Time.timeScale = 0.0f;
			// Time is frozen while the ad shows. ReturnMenu is named as the method to call
			// afterwards, and it sets timeScale back to 1.
			AdMobInterstitialManager.Instance.show_Action( gameObject , "ReturnMenu" , false );
		}
		else
		{
			ReturnMenu();
		}
	}
	//メインメニューに戻る
	void ReturnMenu()
	{
		// 再生再開
		Time.timeScale = 1.0f;
		Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_Load( 1 );//同期接続数加算
		Singleton<GameManager>.Instance.CompleteFadeOut();
	}

	//開始
	public void PreviewStart()
	{
		Invoke( "Init" , Singleton<DefineTable>.Instance.GameParame.FirstWaitTime );
	}

	//リトリーブ待ち
	IEnumerator WaitRetrieve()
	{
		while( true )
		{
			//リトリーブ状態なら
			if( Singleton<PlayerManager>.Instance.Player.CurrentPhase == Player.Phase.WaitRitriave )
			{
				// On entering the wait phase, schedules the reel once, shows the common GUI and
				// hides the reading objects; the coroutine then ends.
				Invoke( "PreviewRetrieve" , Singleton<DefineTable>.Instance.GameParame.RetrieveWaitTime );
				m_CommonGUI.SetActive( true );
				for( int i = 0; i < m_HideObject_Reading.Length; i++ )
				{
					m_HideObject_Reading[i].SetActive( false );
				}
				yield break;
			}
			yield return null;
		}
	}

	//リトリーブアクション
	IEnumerator RetrieveAction()
	{
		while( true )
		{
			mActionWaitTimer += Time.deltaTime;
			//ゲージが溜まったらアクションをさせる
			if( mActionWaitTimer >= Singleton<DefineTable>.Instance.GameParame.RetrieveTime && !mActionFlag )
			{
				// Presses once when the timer passes RetrieveTime. mActionFlag then blocks further
				// presses until the lure reports no action, which resets the timer for the next
				// cycle.
				m_ActionButtonGUI.pressActionButton2();
				mActionFlag = true;
			}
			else if( mActionWaitTimer >= Singleton<DefineTable>.Instance.GameParame.RetrieveTime )
			{
				//ルアーアクション後
				if( !Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction )
				{
					mActionFlag = false;
					mActionWaitTimer = 0.0f;
				}
			}

			//もし終わってたらここで終了処理へ飛ばす
			if( Singleton<PlayerManager>.Instance.LineInfo.len <= Singleton<DefineTable>.Instance.GameParame.EndLine )
			{
				// The preview ends once the line length is at or below EndLine.
				EndPreview();
				yield break;
			}
			yield return null;
		}
	}
}
