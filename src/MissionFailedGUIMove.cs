/*
 * Runs the mission-failed screen as a state machine driven by Update. Start raises the dimming
 * filter and enters Init, which stops the game timer, plays the fail jingle and moves to
 * InitStart. The fall animation is started each frame in InitStart, and the rotation states are
 * entered from outside this class. Once EndRotation runs, Wait counts mInScreenWaitTime, then the
 * matching log opens and the screen hides itself.
 */
using System.Collections;
using UnityEngine;




public class MissionFailedGUIMove : MonoBehaviour {
	
	
	public enum StateType {
		Init				, //!< 初期化.
		InitStart			, //!< 初期化開始.
		InitStartRotation	, //!< 初期開始時回転開始.
		InitEndRotation		, //!< 初期終了時回転開始.
		WaitRotation		, //!< 回転待ち.
		Wait				, //!< 表示待ち.
		MoveMissionSelect	, //!< ミッションセレクト画面へ移動.
	}
	
	
	
	
	/// <summary>
	/// Seconds the failed message stays on screen before the log opens.
	/// </summary>
	[SerializeField]
	private float			mInScreenWaitTime;			//!< 画面隅待ち時間.
	
	
	
	/// <summary>
	/// Serialized, but Start always resets it to Init.
	/// </summary>
	[SerializeField]
	private	StateType	mState;						//!< ステート.
	
	private float mTime;								//!< 汎用時間.
	
	[SerializeField]
	private	FallBouncingAnimation	mFallBouncingAnimeStart;			//!< 開始時のオブジェクト落下演出.
	
	[SerializeField]
	private	AutoScalePosition		mAutoScalePosStart;					//!< 開始時の自動スケールポジション.
	
	[SerializeField]
	private	RotationBouncingAnimation	mFallBouncingAnimeRotation;		//!< オブジェクト落下時の回転演出.
	
	[SerializeField]
	private GameObject filter;
	

	//! フィッシュログ
	[SerializeField]
	private FishLogGUI m_FishLogGUI;
	//! バトルミッションログ.
	[SerializeField]
	private BattleMissionLogGUI m_BattleMissionLogGUI;


	// Use this for initialization
	void Start ()
	{
		FadeOut();
		mState = StateType.Init;
	}

	// Update is called once per frame
	void Update ()
	{
		switch( mState )
		{
		// Steps that change mState take effect on the next frame.
		case StateType.Init				: Init();				break;
		case StateType.InitStart 		: StartMove();			break;
		case StateType.InitStartRotation: StartRotation();		break;
		case StateType.WaitRotation:															break;
		case StateType.InitEndRotation	: EndRotation();		break;
		case StateType.Wait				: Wait();				break;
		case StateType.MoveMissionSelect: MoveMissionSelect();	break;
		}
		// Logs the state number every frame.
		Singleton<DebugManager>.Instance.DebugLog( "mState " + (int)mState );
	}

	
	/// <summary>
	/// フィルターをフェードアウト.
	/// </summary>
	public void FadeOut()
	{
		// Raises the filter alpha from 0 to FilterAlphaRate immediately, since time is 0.
		Hashtable ht = new Hashtable();
		ht.Add( "from", 0.0f );
		ht.Add( "to", Bass3Define.FilterAlphaRate );
		ht.Add( "time", 0.0f );
		ht.Add( "ignoretimescale", true );
		ht.Add( "oncompletetarget", gameObject );
		ht.Add( "onupdate", "UpdateFade" );
		ht.Add( "oncomplete", "CompleteFadeOut" );
		iTween.ValueTo( gameObject, ht );
		
		filter.SetActive( true );
	}
	
	/// <summary>
	/// フィルターを更新.
	/// </summary>
	/// <param name="alpha">An 値.</param>
	private void UpdateFade( float alpha ) {
		// Writes back a modified copy because Color is a struct.
		Color c = filter.GetComponent<Renderer>().material.color;
		c.a = alpha;
		
		filter.GetComponent<Renderer>().material.color = c;
	}

	private void Init() {
		// Moves to InitStart first, so the next frame starts the fall animation.
		mState = StateType.InitStart;
		
		// ゲーム時間停止.
		Singleton<StageFlow>.Instance.IsTimeTimer = false;
		// NPC停止.
		Singleton<GameManager>.Instance.NpcPauseFlag = false;

		Singleton<SoundManager>.Instance.PlaySE( "jingFail" );
	}
	
	/// <summary>
	/// 移動開始.
	/// </summary>
	private void StartMove() {
		// Called on every frame while the state stays InitStart.
		mFallBouncingAnimeStart.StartAnimation( mAutoScalePosStart.Scale );
	}
	
	/// <summary>
	/// 回転開始.
	/// </summary>
	private void StartRotation() {
		// 1段落しきっていなかったら.
		if( mState == StateType.InitStart ) {
			// Acts only while the state is still InitStart; in any other state the call has no
			// effect.
			mTime = 0f;
			mFallBouncingAnimeRotation.StartAnimation();
			mState = StateType.WaitRotation;
		}
	}

	/// <summary>
	/// 回転終了.
	/// </summary>
	private void EndRotation() {
		// Resets the timer so Wait measures from the end of the rotation.
		mTime = 0f;
		mState = StateType.Wait;
	}
	
	/// <summary>
	/// 表示待ち.
	/// </summary>
	private void Wait() {
		mTime += Time.deltaTime;
		// The timer is not reset here; MoveMissionSelect runs once because it hides this object.
		if( mTime > mInScreenWaitTime ) {
			mState = StateType.MoveMissionSelect;
		}
	}
	
	/// <summary>
	/// ミッションセレクト画面へ移動.
	/// </summary>
	private void MoveMissionSelect() {

		// Mission types other than Solo_Mission and VS_Mission open no log and only hide this screen.
		if( Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.Solo_Mission ) {
			// フィッシュログを開く.
			m_FishLogGUI.OpenFishLog( FishLogGUI.OpenType.LandingState );
		}
		// バトルミッション.
		else if( Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission ) {
			// バトルミッションログを開く.
			m_BattleMissionLogGUI.OpenBattleMissionLog( BattleMissionLogGUI.OpenType.LandingState );
		}
		
		// このゲームオブジェクトを非表示.
		gameObject.SetActive( false );
	}
}
