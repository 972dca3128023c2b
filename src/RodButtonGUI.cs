/*
 * Drives the rod controls of a fish fight. The button callbacks only set flags, and Update turns
 * those flags into rod offsets, timing grades and damage each frame. PressButtonUpdate is the hub:
 * it first resolves queued presses, then branches on whether FishManager reports a jump. During a
 * jump it shows the swipe prompts and grades one swipe or down press; otherwise it pushes the rod
 * away from the fish's screen side and grades a side by how long the fish stayed outside the hit
 * box. mEmissionTimer is the shared clock for both grades. StartAnimation starts each jump's swipe
 * wait.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;

/* ロッドボタンGUIクラス */
public class RodButtonGUI : MonoBehaviour {
#region public変数
	/// <summary>
	/// Grades from best to worst. The grading loops cast the indices 0-3 to this enum, and
	/// JumpEvaluationSetting uses the value to index JumpTapRateTbl and TapEvaluation_Decision, so
	/// reordering changes results. Num is a count, not a grade.
	/// </summary>
	public enum Evaluation {
		perfect = 0,	// perfect
		great,			// great
		good,			// good
		bad,			// bad
		miss,			// miss
		Num,
	}

	/// <summary>
	/// None means no side is being timed. PressButtonUpdate records Left or Right while the fish is
	/// on that side outside the hit box.
	/// </summary>
	public enum EmissionButton {
		None = 0,	// なし
		Right,		// 右
		Left,		// 左
		Up,
	}

	/// <summary>
	/// Swipe direction picked by StartAnimation. The same index selects the m_SwipeDisplay entry
	/// and the FightControl_SwipeDirectionRate weight, so the order must match both.
	/// </summary>
	public enum JumpDecisionNum {
		Up = 0,
		Down,
		Left,
		Right,
		Num,
	}
#endregion

#region private変数
	// ロッドのインデックス
	const int				RodIndex				= 0;
	//ロッドの移動量(指の移動量]
	const float				RodMoveWidth			= 4.0f;
	//ロッドの移動スピード
	const float				RodMoveSpeed			= 20.0f;
	//ロッドの戻りレート
	const float				RodReturnRate			= 5.0f;
	//計画中
	const float				MissTapAddGaugeValue	= 10.0f;

	[SerializeField] private tk2dSprite					m_RodLeftButton;		// ロッドボタン左
	[SerializeField] private tk2dSprite					m_RodRightButton;		// ロッドボタン右

	[SerializeField] private tk2dSprite					m_RodLeftButtonEmission;	// 光表現
	[SerializeField] private tk2dSprite					m_RodRightButtonEmission;	// 光表現

	[SerializeField] private tk2dSprite					m_RodLeftDownButton;
	[SerializeField] private tk2dSprite					m_RodLeftUpButton;
	[SerializeField] private tk2dSprite					m_RodRightUpButton;

	[SerializeField] private tk2dSprite					m_RodLeftUpButtonEmission;	// 光表現
	[SerializeField] private tk2dSprite					m_RodRightUpButtonEmission;	// 光表現
	[SerializeField] private HitBoxCollision			m_HitBoxCollision;			// ヒットボックス検知
	[SerializeField] private RodUpCollision 			m_RodUpCollision;			// RodUp検知
	[SerializeField] private GameObject					m_EvaluationSprite;			// インゲームアクション
	/// <summary>
	/// Entering jump mode hides every element, while leaving it re-shows only element 0.
	/// </summary>
	[SerializeField] private GameObject[]				m_ReelButton;				// リールボタン
	[SerializeField] private GameObject                 m_ComboUI;					//コンボUI
	[SerializeField] private Text                       m_ComboNumText;
	[SerializeField] private Text                       m_ComboText;
	
	[Header("スワイプ表示")]
	[SerializeField] private FallAlphaBouncingAnimation[] m_SwipeDisplay;

	[Header("リールボタン")]
	[SerializeField] private ReelRotation				m_ReelRotation;			// リールボタンまわしてロッドを下げるスクリプト

	/// <summary>
	/// mPreEmissionButton is written during a frame and copied into mCurrentEmissionButton at the
	/// end of PressButtonUpdate. A change clears mIsEvaluation, so each newly timed side is graded
	/// once.
	/// </summary>
	private EmissionButton			mPreEmissionButton		= EmissionButton.None;			// 前の評価中ボタン
	private EmissionButton			mCurrentEmissionButton	= EmissionButton.None;			// 現在の評価中ボタン
	/// <summary>
	/// The grade clock in seconds. StartAnimation resets it to 0, and so does any frame where the
	/// fish is in the hit box or the rod-up collision. It grows by deltaTime while a side is timed
	/// or a jump runs, and is compared against EvaluationTime or JumpEvaluationTime.
	/// </summary>
	private float					mEmissionTimer			= 0.0f;							// 評価経過時間
	private float					mRodUpCollisionDelayTimer		= 0.0f;							// ロットアップ表示ディレイ時間
	/// <summary>
	/// Counts down in Update. While it is above 0, held presses cannot become press flags, but
	/// trigger presses still can. It is set to ButtonCoolDownTime (1 second) when the fish's
	/// attraction ends.
	/// </summary>
	private float					mButtonCoolDownTimer = 0.0f;
	private const float				ButtonCoolDownTime = 1.0f;

	/// <summary>
	/// Set by JumpEvaluationSetting so that a jump is graded once. Inside this class, only the
	/// IsJumpInput setter resets it.
	/// </summary>
	private bool					mIsJumpInput			= false;						// ジャンプ入力を確認する
	private bool					mLeftEmission;											// 左タッチ開始
	private bool					mRightEmission;											// 右タッチ開始
	private bool					mIsEvaluation;											// 計算開始フラグ

	private bool					mIsPressRightButton		= false;						// 右ボタン押された
	private bool					mIsPressLeftButton		= false;						// 左ボタン押された
	private bool					mIsDownLeftButtonPress	= false;						// 左下ボタン押された
	private bool					mIsDownRightButtonPress	= false;						// 右下ボタン押された
	private bool					mIsUpLeftButtonPress	= false;						// 左上ボタン押された
	private bool					mIsUpRightButtonPress	= false;						// 右上ボタン押された
	/// <summary>
	/// Trigger flags are one-frame latches: callbacks set them, and LeftRightPressedEvent consumes
	/// and clears them at the start of the next Update.
	/// </summary>
	private bool					mTriggerUpLeftButton	= false;
	/// <summary>
	/// Held-event flags stay true from touch or hold until release. LeftRightPressedEvent turns
	/// them into press flags when the other side is free and the cooldown has expired.
	/// </summary>
	private bool					mIsLeftPressedEvent		= false;
	private bool					mIsRightPresseEvent		= false;
	private bool					mTriggerLeftButton		= false;
	private bool					mTriggerRightButton		= false;
	/// <summary>
	/// Last seen jump state, so the enter and leave toggles in PressButtonUpdate run only on the
	/// frame the state changes.
	/// </summary>
	private bool					mRodUpButtonActiveFlag	= false;
	/// <summary>
	/// True once a held down button has graded the current jump; cleared when the jump ends.
	/// </summary>
	private bool					mIsJanpButtonFlag = false;
	private Evaluation				mEvaluation				= Evaluation.miss;				// おしたボタンの評価
	private Evaluation				mJumpEvaluation			= Evaluation.miss;				// おしたボタンの評価
	private float					mJumpTapRate			= 1.0f;							// ジャンプ数値調整
	/// <summary>
	/// Start fills slots 0, 1, 2 and 4; slot 3 stays null, and RodCollisionSetActive skips it.
	/// </summary>
	private BoxCollider[]			mButtonCollider			=new BoxCollider[5];
	private Color					mComboNumTextColor;
	private Color					mComboTextColor;

	/// <summary>
	/// Compared against FightControl_RodCenterTouchCount by the touch and hold callbacks to refuse
	/// presses. PressButtonUpdate zeroes it whenever a side starts being timed.
	/// </summary>
	private int 					m_TouchCount			= 0;							// タッチカウント 上限は３とする

	/// <summary>
	/// Pairs of min and max seconds for each grade: perfect 0-0.33, great 0.33-0.66, good 0.66-1.0,
	/// bad 1.0-2.0. Both bounds are inclusive and the first match wins, so exactly 0.33 gives
	/// perfect. Anything above 2.0 is miss.
	/// </summary>
	private readonly float[] 		EvaluationTime			= { 0.0f, 0.33f, 0.33f, 0.66f, 0.66f, 1.0f, 1.0f, 2.0f };		// ジャスト表現参照秒数テーブル
	/// <summary>
	/// Same paired layout for jumps: perfect 0-0.9, great 0.9-1.05, good 1.05-2.0, bad 2.0-2.5. Any
	/// later time is miss.
	/// </summary>
	private readonly float[] 		JumpEvaluationTime		= { 0.0f, 0.9f, 0.9f, 1.05f, 1.05f, 2.0f, 2.0f, 2.5f };			// ジャンプ参照秒数テーブル
	private readonly float[] 		TapCorrectionTable		= { 1.5f, 1.0f, 0.8f, 0.5f, 0.0f };		// ジャスト補正テーブル
	private readonly float[] 		RodTapValueTable		= { -200.0f, -100.0f, -50.0f, 0.0f, 0.0f };		// ジャスト補正テーブル
	/// <summary>
	/// Indexed by jump grade. A perfect jump stores 0.0 in mJumpTapRate, great 0.2 and good 0.5.
	/// </summary>
	private readonly float[] 		JumpTapRateTbl			= { 0.0f, 0.2f, 0.5f, 1.0f, 1.0f };				// ジャンプ評価テーブル

#endregion


#region unity関数
	/// <summary>
	/// Subscribes the flag callbacks to the left, right, down-left and up-left button components
	/// and caches their colliders for RodCollisionSetActive. It also registers this instance with
	/// FishManager and saves the combo text colours, which EvaluationDraw restores before every
	/// fade animation.
	/// </summary>
	void Start () {
		PushSlideButton buttonLeftScript = m_RodLeftButton.GetComponent<PushSlideButton>();
		PushSlideButton buttonRightScript = m_RodRightButton.GetComponent<PushSlideButton>();
		mButtonCollider[0]=m_RodLeftButton.GetComponent<BoxCollider>();
		mButtonCollider[1]=m_RodRightButton.GetComponent<BoxCollider>();

		buttonLeftScript.PushEvent += new PushSlideButton.ButtonHandlerDelegate(RodLeftTouchEvent);
		buttonLeftScript.HoldEvent += new PushSlideButton.ButtonHandlerDelegate(RodLeftDownEvent);
		buttonLeftScript.ReleaseEvent += new PushSlideButton.ButtonHandlerDelegate(RodLeftUpEvent);

		buttonRightScript.PushEvent += new PushSlideButton.ButtonHandlerDelegate(RodRightTouchEvent);
		buttonRightScript.HoldEvent += new PushSlideButton.ButtonHandlerDelegate(RodRightDownEvent);
		buttonRightScript.ReleaseEvent += new PushSlideButton.ButtonHandlerDelegate(RodRightUpEvent);

		tk2dButton downLeftButtonScript = m_RodLeftDownButton.GetComponent<tk2dButton>();
		mButtonCollider[2]=m_RodLeftDownButton.GetComponent<BoxCollider>();
		downLeftButtonScript.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(RodDownLeftDownEvent);
		downLeftButtonScript.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(RodDownLeftUpEvent);

		PushSlideButton upLeftButtonScript = m_RodLeftUpButton.GetComponent<PushSlideButton>();
		mButtonCollider[4]=m_RodLeftUpButton.GetComponent<BoxCollider>();
		upLeftButtonScript.PushEvent += new PushSlideButton.ButtonHandlerDelegate(RodUpLeftTouchEvent);
		upLeftButtonScript.HoldEvent += new PushSlideButton.ButtonHandlerDelegate(RodUpLeftDownEvent);
		upLeftButtonScript.ReleaseEvent += new PushSlideButton.ButtonHandlerDelegate(RodUpLeftUpEvent);

		Singleton<FishManager>.Instance.setRegisterRodButtonGUI( this );

		// ロッドアップコリジョン復帰
		if( m_RodUpCollision ) {
			m_RodUpCollision.IsColliderHit = false;
		}

		// コンボの色を設定
		mComboNumTextColor = m_ComboNumText.color;
		mComboTextColor = m_ComboText.color;
	}

	// 非アクティブ時処理
	void OnDisable() {
		//----初期化---
		mIsEvaluation			= false;		// 計算フラグ
		mIsPressRightButton		= false;		// 右ボタンフラグ
		mIsPressLeftButton		= false;		// 左ボタンフラグ
		mIsDownLeftButtonPress	= false;		// 左下ボタンフラグ
		mIsDownRightButtonPress	= false;		// 右下ボタンフラグ
		mIsUpLeftButtonPress	= false;		// 左上ボタンフラグ
		mTriggerUpLeftButton	= false;
		mIsUpRightButtonPress	= false;		// 右上ボタンフラグ
		mIsLeftPressedEvent		= false;
		mIsRightPresseEvent		= false;
		mTriggerLeftButton		= false;
		mTriggerRightButton		= false;
		mLeftEmission			= false;
		mRightEmission			= false;

		// Zeroing the touch count and hiding the grade sprite means a re-enabled GUI starts with
		// no pending presses and no visible grade. mEmissionTimer, mIsJumpInput and the timed side
		// are kept.
		m_TouchCount = 0;
		m_EvaluationSprite.SetActive( false );
	}

	/// <summary>
	/// Clears every press and trigger flag except the down-button ones. PressButtonUpdate calls it
	/// every jump frame, so side and up presses made during a jump never carry over.
	/// </summary>
	private void ResetRodButtonFlag(){
		mIsPressRightButton = false;
		mIsPressLeftButton = false;
		mIsUpLeftButtonPress = false;
		mTriggerUpLeftButton = false;
		mIsUpRightButtonPress = false;
		mIsLeftPressedEvent	= false;
		mIsRightPresseEvent	= false;
		mTriggerLeftButton = false;
		mTriggerRightButton = false;
	}
	
	/// <summary>
	/// Runs the button logic first, then the tutorial effect switch, the cooldown tick and the
	/// combo label. The label shows ComboNum - 1, so a ComboNum of 3 displays 2, and it is hidden
	/// below 2.
	/// </summary>
	void Update() {
		PressButtonUpdate();
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial){
			// In tutorial mode this runs every frame: flag 0 dims the buttons, flag 1 lights them,
			// and flag 2 leaves them as they are.
			switch(Singleton<InGameGUIManager>.Instance.GetRodEffectFlag){
			case 0:
				TutorialRodEffectOff();
				break;
			case 1:
				TutorialRodEffectOn();
				break;
			case 2:
				break;
			}
		}

		// Stops at the first value at or below 0, which the press checks treat as expired.
		if( mButtonCoolDownTimer > 0.0f ){
			mButtonCoolDownTimer -= Time.deltaTime;
		}

		//コンボ回数設定
		if( Singleton<PlayerManager>.Instance.ComboNum >= 2 ) {
			// アクティブでないなら
			if( !m_ComboUI.activeInHierarchy ) {
				m_ComboUI.SetActive( true );
			}

			m_ComboNumText.text = ( Singleton<PlayerManager>.Instance.ComboNum - 1 ).ToString();
		}
		// 1の場合とデフォルト
		else {
			m_ComboUI.SetActive( false );
		}
	}

	void setActiveNormalPressButton( bool isActive ) {
	}
#endregion

#region public関数
	// リール上げのフェーズになったら
	public void StartAnimation() {
		// 残っているitweenを削除
		iTween[] tweenComponents = gameObject.GetComponents<iTween>();
		// Removes any iTween components left on this object before the new prompt starts.
		for( int indexJ = 0; indexJ < tweenComponents.Length; ++indexJ ) {
			DestroyImmediate( tweenComponents[indexJ] );
		}

		// 値を決定
		int num = 0;					// 何番目が決まったか
		int randomNum = Utility.Random( 0, 100 );			// 乱数
		int tbl = Singleton<DefineTable>.Instance.GameParame.FightControl_SwipeDirectionRate[ 0 ];	// テーブル

		// Weighted pick: tbl accumulates the FightControl_SwipeDirectionRate weights, and the
		// first index whose running total exceeds the roll wins. Index 3 is taken if none does.
		// With weights 40, 30, 20 and 10, a roll of 65 fails 40, passes 70, and gives index 1
		// (Down).
		for( int indexI = 0; indexI < 4; ++indexI ) {
			if( randomNum < tbl ) {
				num = indexI;
				break;
			}
			if( indexI == 3 ) {
				num = indexI;
				break;
			}

			tbl += Singleton<DefineTable>.Instance.GameParame.FightControl_SwipeDirectionRate[ indexI + 1 ];
		}

		// 出現方向ボタン画像設定
		for( int indexI = 0; indexI < m_SwipeDisplay.Length; ++indexI ) {
			// Hides every prompt except the chosen one.
			if( indexI != num ) {
				m_SwipeDisplay[ indexI ].gameObject.SetActive( false );
            }
		}

		// 出す
		m_SwipeDisplay[ num ].GetComponent<FallAlphaBouncingAnimation>().StartAnimationAutoScaleXY();

		// 評価の開始時間をここに
		mEmissionTimer = 0.0f;

		// The chosen index is cast to JumpDecisionNum, so 0 waits for Up, 1 for Down, 2 for Left
		// and 3 for Right. The timer was zeroed just above, so the grade measures time from this
		// call.
		StartCoroutine( "JumpSwipeDecision", ( JumpDecisionNum )num );
	}

	// スワイプ判定
	IEnumerator JumpSwipeDecision( JumpDecisionNum status ) {
		// Polls the touch direction once per frame. A direction code that matches the chosen swipe
		// grades the jump and ends the loop. The loop also ends without a grade once FishManager
		// no longer reports a jump.
		while( true ) {
			switch( status ) {
			case JumpDecisionNum.Up:	if( Singleton<TouchManager>.Instance.Direction() == 8 ) {
											JumpEvaluationSetting();
											yield break;
										}
										break;
			case JumpDecisionNum.Down:	if( Singleton<TouchManager>.Instance.Direction() == 2 ) {
											JumpEvaluationSetting();
											yield break;
										}
										break;
			case JumpDecisionNum.Right:	if( Singleton<TouchManager>.Instance.Direction() == 6 ) {
											JumpEvaluationSetting();
											yield break;
										}
										break;
			case JumpDecisionNum.Left:	if( Singleton<TouchManager>.Instance.Direction() == 4 ) {
											JumpEvaluationSetting();
											yield break;
										}
										break;
			}

			// ジャンプ中でないなら
			if( !Singleton<FishManager>.Instance.IsJump ) {
				yield break;
			}

			yield return null;
		}

	}

	/// <summary>
	/// Enters or leaves swipe mode. It shows or hides all swipe prompts and sets
	/// TouchManager.IsMove to the opposite value. On entry it stops reeling and hides every reel
	/// button; on exit only reel button 0 is shown again. PressButtonUpdate calls it every frame,
	/// with true during a jump and false otherwise.
	/// </summary>
	void setActiveDownPressButton( bool isActive ) {
		// 方向ボタン画像
		for( int indexI = 0; indexI < m_SwipeDisplay.Length; ++indexI ) {
			m_SwipeDisplay[ indexI ].gameObject.SetActive( isActive );
		}

		// スワイプ中であればオブジェクトを消す
		Singleton<TouchManager>.Instance.IsMove = !isActive;
		if( isActive ) {
			Singleton<PlayerManager>.Instance.Player.ReelIn = false;

			for( int indexI = 0; indexI < m_ReelButton.Length; ++indexI ) {
				m_ReelButton[ indexI ].SetActive( false );
			} 
		} else {
			m_ReelButton[ 0 ].SetActive( true );
		} 

	}

	void setActiveUpPressButton( bool isActive ) {
	}

	// 評価表示
	public void EvaluationDraw( string evaluationType, bool isActive=false) {
		// Grades arrive as enum names in string form. bad is never shown, and any grade other than
		// miss is shown only when isActive is true, which JumpEvaluationSetting passes.
		if (evaluationType=="bad") {
			return;
		}

		// 出力しない設定
		if(evaluationType!="miss" && !isActive) {
			return;
		}
		// 入力中はダメージ型紙っ
		if( Singleton<FishManager>.Instance.FightFishGameObject.NowFightStatus()
			== Fish.MoveSelectSubPhase.MoveEscapeDeepTargetMove ) {
			// Nothing is drawn, vibrated or animated while the fish is in
			// MoveEscapeDeepTargetMove.
			return;
		} 

		//コンボ回数設定
		if( Singleton<PlayerManager>.Instance.ComboNum >= 2 && evaluationType == "perfect") {
			// アクティブでないなら
			if( !m_ComboUI.activeInHierarchy ) {
				m_ComboUI.SetActive( true );
			}

			m_ComboNumText.text = ( Singleton<PlayerManager>.Instance.ComboNum - 1 ).ToString();
		}
		// 1の場合とデフォルト
		else {
			// Any grade other than perfect hides the combo UI here. Update shows it again the next
			// frame if ComboNum is still 2 or more.
			m_ComboUI.SetActive( false );
		}

		if(evaluationType=="perfect"){
			// perfect uses its own vibration setting, great and good share another, and miss gets
			// no vibration.
			Singleton<GameManager>.Instance.VibrationActive( Singleton<DefineTable>.Instance.GameParame.Vibration_PerfectEvaluationn );
		} else if ( evaluationType != "miss" && evaluationType != "bad" ) {
			Singleton<GameManager>.Instance.VibrationActive( Singleton<DefineTable>.Instance.GameParame.Vibration_Evaluationn );
		}

		// The sprite name is built from the grade text, so great selects e_action_great. Scale is
		// reset to 0.8 and alpha to 1 before the bounce and fade start, so a repeated grade
		// replays from the same starting look.
		mIsEvaluation = true;
		m_EvaluationSprite.GetComponent<tk2dSprite>().SetSprite("e_action_"+evaluationType);
		m_EvaluationSprite.SetActive( true );
		// サイズを設定
		m_EvaluationSprite.transform.localScale = new Vector3( 0.8f, 0.8f, 1.0f );
		// アルファ値を設定
		Color color = m_EvaluationSprite.GetComponent<tk2dSprite>().color;
		m_EvaluationSprite.GetComponent<tk2dSprite>().color = new Color( color.r, color.g, color.b, 1.0f );

		// Stops any iTween running on the sprite before the new animations start.
		iTween.Stop(m_EvaluationSprite);
		m_EvaluationSprite.GetComponent<ScaleBouncingAnimation>().StartAnimationDeray();
		m_EvaluationSprite.GetComponent<SpriteAlphaBouncingAnimation>().StartAnimation();

		// コンボUI設定
		m_ComboUI.transform.localScale = new Vector3( 0.8f, 0.8f, 1.0f );

		// コンボ数とコンボテキストの色
		m_ComboNumText.color = mComboNumTextColor;
		// Restores the colours saved in Start, so every fade begins from the original text
		// colours.
		m_ComboText.color = mComboTextColor;

		m_ComboNumText.GetComponent<SpriteAlphaBouncingAnimationUnityText>().StartAnimation();
		m_ComboText.GetComponent<SpriteAlphaBouncingAnimationUnityText>().StartAnimation();
		
		m_ComboUI.GetComponent<ScaleBouncingAnimation>().StartAnimation();
	}

#endregion

#region private関数
	// ジャンプの時の評価
	private void JumpEvaluationSetting() {
		mIsJumpInput = true;		// ジャンプフラグを確認

		// ボタンの座標で判定
		int IndexI = 0;
		// IndexI and IndexJ walk the table in pairs (0/1, 2/3, 4/5, 6/7), giving the bounds for
		// grades 0 to 3. If none matches, the pass with indexI 4 sets miss. For example, a timer
		// of 1.0 fails 0-0.9, matches 0.9-1.05, and grades great.
		int IndexJ = IndexI + 1;
		// 評価を入力
		for( int indexI = 0; indexI < 5; ++indexI ) {
			// miss以外なら
			if( indexI != 4 ) {
				if( mEmissionTimer >= JumpEvaluationTime[ IndexI ] && mEmissionTimer <= JumpEvaluationTime[ IndexJ ] ) {
					mEvaluation = ( Evaluation )( indexI );
					break;
				}
				IndexI += 2;
				IndexJ += 2;
			}
			// missなら無条件にダメージ
			else {
				mEvaluation = Evaluation.miss;
			}

		}

		// ダメージ計算省略用に
		if( mEvaluation == Evaluation.bad ) {
			// bad is folded into miss, so a jump grade is always perfect, great, good or miss.
			mEvaluation = Evaluation.miss;
		}

		// ペナルティーだから
		if( mEvaluation == Evaluation.perfect ) {
			// Only perfect extends the combo; every other grade resets it. This happens before
			// EvaluationDraw reads ComboNum for the label.
			Singleton<PlayerManager>.Instance.AddCombo();
		} else {
			Singleton<PlayerManager>.Instance.ResetCombo();
		}

		// ジャンプ中のタップを保存
		mJumpEvaluation = mEvaluation;

		// エフェクト表示
		EvaluationDraw( mEvaluation.ToString(), true );

		// Damage is applied only when the fight object has a Fish component and the grade is
		// perfect, great or good.
		Fish targetFish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();
		if( targetFish ) {
			// ジャストダメージを検索
			if( mEvaluation != Evaluation.bad && mEvaluation != Evaluation.miss ) {
            
				// comboNum is ComboNum minus 1, the same value the label shows. comboAdjust takes
				// ComboAdjustTbl slot 0 for 1-4, slot 1 for 5-9 and slot 2 for 10 and up, and
				// stays 1.0 for 0.
				float comboAdjust = 1.0f;
				int comboNum = Singleton<PlayerManager>.Instance.ComboNum -1;
				// 1-4
				if( comboNum >= 1 && comboNum <= 4 ) {
					comboAdjust = ReelRotation.ComboAdjustTbl[ 0 ];
				}
				// 5-9
				else if( comboNum >= 5 && comboNum <= 9 ) {
					comboAdjust = ReelRotation.ComboAdjustTbl[ 1 ];
				}
				// 10-
				else if( comboNum >= 10 ) {
					comboAdjust = ReelRotation.ComboAdjustTbl[ 2 ];
				}

				// ジャンプ評価の値
				mJumpTapRate = JumpTapRateTbl[ ( int )mEvaluation ];

				//倍率求める
				float tapCorrection = Singleton<FishManager>.Instance.FishExcelData.FishFightParame.TapEvaluation_Decision[ ( int )mEvaluation ].DamageCorrection;

			////III[プレイヤーランク差]
				// プレイヤーリールパワー
				float rodpower = Singleton<TackleManager>.Instance.RodPower;
				// プレイヤーとのランク差をパーセンテージ
				float rankDifference
					= (float)Singleton<GameManager>.Instance.PlayerData.PlayerRank;
				// The player rank selects the row of PlayerRankDamageRate and the fish size type
				// selects the column.
				float playerRank = Bass3Define.PlayerRankDamageRate[ ( int )rankDifference,( int )targetFish.SizeType ];
				// 2 in tutorial mode, otherwise 1.
				float titorialCorrection = ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial ) ? 2 : 1;

				//リズム
				float comboRate = comboNum * Singleton<FishManager>.Instance.FishExcelData.GetComboDamageRate( comboNum);  //連続成功ダメージ補正

				float playerType = Singleton<FishManager>.Instance.FishExcelData.GetPlayerAttackGaugeCorrection( Singleton<TackleManager>.Instance.ElektelVolumeRate );

				float playerRankFish = Singleton<FishManager>.Instance.FishExcelData.GetPlayerRankSizeCorrection(targetFish.SizeType,Singleton<GameManager>.Instance.PlayerRank);

				//評価
				float evaluation = Mathf.Clamp(Singleton<PlayerManager>.Instance.AttackState * Singleton<DefineTable>.Instance.PlayerParame.AttackParameterJumpCorrection,0.0f,targetFish.FishMaxtLifeCorrection);

				//最終的
				float damage = evaluation * tapCorrection * Utility.Random(0.8f,1.2f);


				// ダメージ
				m_ReelRotation.DamageUIActive( -damage, true );
				
				// Final damage is AttackState times AttackParameterJumpCorrection, clamped to
				// between 0 and FishMaxtLifeCorrection, then multiplied by the grade's
				// DamageCorrection and a random factor between 0.8 and 1.2. For example, 50 × 1.5
				// × 1.0 gives 75, which is shown as -75 and subtracted from the fish's life.
				targetFish.FishCurrentLife -= damage;
			}
		}
	}

	// 通常の時の評価
	private void EvaluationSetting() {
		// 座標にいて
		if( !m_HitBoxCollision.isHitBox() ) {
			// 評価中ボタンがあるなら
			if( mCurrentEmissionButton != EmissionButton.None ) {

				// ボタンの座標で判定
				int IndexI = 0;
				// Same paired lookup as the jump grade, but using EvaluationTime, and bad is kept.
				// For example, a timer of 0.5 fails 0-0.33, matches 0.33-0.66, and grades great.
				int IndexJ = IndexI + 1;
				// 評価を入力
				for( int indexI = 0; indexI < 5; ++indexI ) {
					// miss以外なら
					if( indexI != 4 ) {
						if( mEmissionTimer >= EvaluationTime[ IndexI ] && mEmissionTimer <= EvaluationTime[ IndexJ ] ) {
							mEvaluation = ( Evaluation )( indexI );
							break;
						}
						IndexI += 2;
						IndexJ += 2;
					}
					// missなら無条件にダメージ
					else {
						mEvaluation = Evaluation.miss;
					}

				}

				// Runs only when the fish is outside the hit box and a side is being timed.
				// Setting mIsEvaluation stops PressButtonUpdate from grading the same side again
				// until the timed side changes or IsEvaluation is cleared.
				mIsEvaluation = true;
				Singleton<DebugManager>.Instance.DebugLog( "Evaluation:"+mEvaluation.ToString());
			}
		}
	}

	// ロッドアップ更新
	private void RodUpUpdate() {
		// コリジョンから復帰してたら
		if( m_RodUpCollision.IsColliderHit ) {
			// While the up collision reports a hit, the delay timer is held at 0 and the lit
			// sprite is shown. Otherwise the timer counts seconds since the last hit, exposed as
			// RodUpCollisionDelayTimer.
			mRodUpCollisionDelayTimer = 0.0f;
			m_RodLeftUpButton.SetSprite("button_rod_up_01");
			m_RodLeftUpButtonEmission.gameObject.SetActive( true );
		}else {
			mRodUpCollisionDelayTimer += Time.deltaTime;
			m_RodLeftUpButton.SetSprite( "button_rod_up_00" );
			m_RodLeftUpButton.gameObject.SetActive( true );
			m_RodLeftUpButtonEmission.gameObject.SetActive( false );
		}

		// ファイトが魚とリールなら
		if( Singleton<FishManager>.Instance.FightFish ) {
			// While a fight fish exists, holding up calls setMoveSelectRodUpAttractedPhase every
			// frame and shows the pressed sprite; otherwise setEndRodUp is called every frame.
			if( mIsUpLeftButtonPress ) {
				Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().setMoveSelectRodUpAttractedPhase();
				m_RodLeftUpButtonEmission.gameObject.SetActive( false );
				m_RodLeftUpButton.SetSprite( "button_rod_up_02" );
			} else {
				Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().setEndRodUp();
			}
		}
	}

	// ミスタップした時にゲージを増やす
	private void AddLeftMissTapHookGauge() {
		// Clears the left timing flag, and only while a fight fish exists.
		if( Singleton<FishManager>.Instance.FightFish != null ) {
			Fish targetFish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();

			if( mLeftEmission ) {
				mLeftEmission = false;
			}
		}
	}

	// ミスタップした時にゲージを増やす
	private void AddRightMissTapHookGauge() {
		// Clears the right timing flag, and only while a fight fish exists.
		if( Singleton<FishManager>.Instance.FightFish != null ) {
			Fish targetFish = Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>();

			if( mRightEmission ) {
				mRightEmission = false;
			}
		}
	}

	// ボタン使用可能かの切り替え
	private void ActiveButtonCheck() {
		// 左右ボタンが非アクティブであれば押した判定を消しておく
		if( !m_RodLeftButton.gameObject.activeSelf && !m_RodRightButton.gameObject.activeSelf ) {
			// Drops the press flags of buttons whose GameObject is inactive, so a hidden button
			// cannot stay pressed.
			mIsPressLeftButton = false;
			mIsPressRightButton = false;
		}

		// 下ボタン
		if( !m_RodLeftDownButton.gameObject.activeSelf ) {
			mIsDownLeftButtonPress = false;
			mIsDownRightButtonPress = false;
		}

		// 上ボタン
		if( !m_RodLeftUpButton.gameObject.activeSelf ) {
			mIsUpLeftButtonPress = false;
			mIsUpRightButtonPress = false;
		}
	}

	// ボタンの更新
	private void PressButtonUpdate() {
		// Queued touches are resolved before anything below reads the press flags this frame.
		LeftRightPressedEvent();

		// ボタンアクティブのチェック
		if( Singleton<FishManager>.Instance.IsJump && !mRodUpButtonActiveFlag ) {
			mRodUpButtonActiveFlag = true;
			setActiveUpPressButton( false );
		} else if( !Singleton<FishManager>.Instance.IsJump && mRodUpButtonActiveFlag ) {
			mRodUpButtonActiveFlag = false;
			setActiveUpPressButton( true );
			mIsJanpButtonFlag = false;
		}

		// ジャンプスワイプの時
		if( Singleton<FishManager>.Instance.IsJump ) {
			setActiveDownPressButton( true );
			setActiveNormalPressButton( false );
			setActiveUpPressButton( false );

			// ジャンプの時のロケットロッド用に判定を変化させる
			if( mIsDownLeftButtonPress || mIsDownRightButtonPress ) {
				if( !mIsJumpInput ) {
					JumpEvaluationSetting();
					mIsJanpButtonFlag = true;
				}
			}
			// スワイプ入力中は移動を継続させる
			if( IsJumpInput ) {
				if( Singleton<PlayerManager>.Instance.Player.RodOffsetY.y >= -3.0f)
				{
					Singleton<PlayerManager>.Instance.Player.RodOffsetY -= new Vector3( 0.0f, RodMoveSpeed * Time.deltaTime, 0.0f );
				}
			}

			// Press flags are cleared every jump frame, while mEmissionTimer keeps counting from
			// StartAnimation's reset for the jump grade.
			ResetRodButtonFlag();
			mEmissionTimer += Time.deltaTime;
		}
		// 通常の時
		else {
			setActiveNormalPressButton( true );
			setActiveDownPressButton( false );

			// 魚がいないなら判定処理をしない
			if( Singleton<FishManager>.Instance.FightFishGameObject == null ) {
				// Without a fight fish nothing below runs, including the commit of the timed side
				// at the end, so mCurrentEmissionButton keeps its old value.
				return;
			}
			// 魚の座標が画面の半分でゐれば判定を確認する
			Vector3 fishPos = ( Singleton<StageCameraManager>.Instance.GetUnderFightCamera.WorldToViewportPoint( Singleton<FishManager>.Instance.FightFishGameObject.transform.position ) );

			// 右側
			if( fishPos.x > 0.35f ) {
				mLeftEmission = false;
				// ロッドがひだりにも毎ても逃げる
				if( Singleton<PlayerManager>.Instance.Player.RodOffset.x >= -RodMoveWidth ) {
					// Rod x moves by RodMoveSpeed × deltaTime while it is at least -4
					// (-RodMoveWidth). On the frame it crosses below -4, setRodReaction is called;
					// after that the bound check fails until the rod eases back.
					Singleton<PlayerManager>.Instance.Player.RodOffset -= new Vector3( RodMoveSpeed * Time.deltaTime, 0, 0 );

					if( Singleton<PlayerManager>.Instance.Player.RodOffset.x < -RodMoveWidth ) {
						Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().setRodReaction();
					}
				}


				// 評価していないなら評価
				if( !mIsEvaluation && mCurrentEmissionButton == EmissionButton.Left ) {
					EvaluationSetting();
				}

				// 左押され中で魚が引きずられからなくなったら
				if( Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().IsAttractedEnd ) {
					// When the fish stops being attracted, the left press is dropped and the
					// cooldown starts. LeftRightPressedEvent waits for this cooldown before
					// pressing again.
					mIsPressLeftButton = false;
					mIsLeftPressedEvent = false;

					// Consuming IsAttractedEnd here makes it start the cooldown only once.
					Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().IsAttractedEnd = false;
					mButtonCoolDownTimer = ButtonCoolDownTime;
				}
			}
			// 座標間違っている場合
			else if( !m_HitBoxCollision.isFishRightView() ) {
				AddLeftMissTapHookGauge();
			}
			// 座標は問題ないけどボタンが外だったら
			else if( !m_HitBoxCollision.isHitBox() ) {
				// チュートリアルじゃない
				if( Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tutorial ||
					Singleton<InGameGUIManager>.Instance.IsTutorialFishing ) {
					// Outside the hit box, with the right-view check passing, left timing runs:
					// the touch count is zeroed and the timer grows. In a tutorial this happens
					// only once IsTutorialFishing is true.
					mLeftEmission = true;
					mPreEmissionButton = EmissionButton.Left;

					m_TouchCount = 0;
					mEmissionTimer += Time.deltaTime;
				}else{
					m_TouchCount = 0;
				}
			}
			// ボタンの中だったら
			else {
				AddLeftMissTapHookGauge();
				// Inside the hit box, no side is timed, and the commit at the end turns that into
				// a new timing state.
				mPreEmissionButton = EmissionButton.None;
			}

			// ロッドの座標が左
			if( fishPos.x < 0.35f ) {
				// Mirrors the left block with the bound at +4 and grading of the Right timing.
				mRightEmission = false;
				// ロッドがみきに来たら逃げる
				if( Singleton<PlayerManager>.Instance.Player.RodOffset.x <= RodMoveWidth ) {
					Singleton<PlayerManager>.Instance.Player.RodOffset += new Vector3( RodMoveSpeed * Time.deltaTime, 0, 0 );
					if( Singleton<PlayerManager>.Instance.Player.RodOffset.x > RodMoveWidth ) {
						Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().setRodReaction();
					}
				}

				// 評価してないなら評価
				if( !mIsEvaluation && mCurrentEmissionButton == EmissionButton.Right ) {
					EvaluationSetting();
				}

				// 右押され中で魚が引きずられからなくなったら
				if( Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().IsAttractedEnd ) {
					mIsPressRightButton = false;
					mIsRightPresseEvent = false;
					Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().IsAttractedEnd = false;
					mButtonCoolDownTimer = ButtonCoolDownTime;
				}

			}
			// ボタン外側
			else if( m_HitBoxCollision.isFishRightView() ) {
				// チュートリアルじゃない
				if( Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tutorial ||
					Singleton<InGameGUIManager>.Instance.IsTutorialFishing ) {
					// The right chain is ordered differently from the left one: a true right-view
					// check leads to the miss handling, and only a false one can reach the timing
					// branch below.
					AddRightMissTapHookGauge();
				}else{
					m_TouchCount = 0;
				}
			}
			// ボタンの引きずり範囲
			else if( !m_HitBoxCollision.isHitBox() ) {
				// Right timing starts the same way as left: the touch count is zeroed and the
				// clock grows.
				mRightEmission = true;
				mPreEmissionButton = EmissionButton.Right;

				m_TouchCount = 0;
				mEmissionTimer += Time.deltaTime;
			}
			// ボタンの中だったら
			else {
				AddRightMissTapHookGauge();
				mPreEmissionButton = EmissionButton.None;
			}

			// 左右ボタン離されたら
			if( !mIsPressLeftButton && !mIsPressRightButton ) {
				// With neither side pressed, the rod eases back toward zero, covering
				// RodReturnRate × deltaTime of the remaining gap each frame (about 8% at 60 fps).
				Singleton<PlayerManager>.Instance.Player.RodOffset = Vector3.Lerp( Singleton<PlayerManager>.Instance.Player.RodOffset, Vector3.zero, RodReturnRate * Time.deltaTime );
			}

			// 上ボタン
			if( !mIsUpLeftButtonPress ) {
				Singleton<PlayerManager>.Instance.Player.RodOffsetY = Vector3.Lerp( Singleton<PlayerManager>.Instance.Player.RodOffsetY, Vector3.zero, RodReturnRate * Time.deltaTime );
			} else {
				// Holding up raises the Y offset, and z by the same step, while y is at most
				// RodMoveWidth.
				if( Singleton<PlayerManager>.Instance.Player.RodOffsetY.y <= RodMoveWidth ) {
					Singleton<PlayerManager>.Instance.Player.RodOffsetY += new Vector3( 0.0f, RodMoveSpeed * Time.deltaTime, RodMoveSpeed * Time.deltaTime );
				}
			}

		}

		// コリジョン内にいるのならスコア加算フラグをリセットする
		if( m_HitBoxCollision.isHitBox() || m_RodUpCollision.IsColliderHit ) {
			// Being in either collision zeroes the grade clock, so timing measures only the
			// current stretch outside.
			mEmissionTimer = 0.0f;
		}

		// プレスした種別が変わったら評価をやり直す
		if( mCurrentEmissionButton != mPreEmissionButton ) {
			// Committing the side at the end means a change clears mIsEvaluation, so the next
			// frame can grade the new side.
			mCurrentEmissionButton = mPreEmissionButton;
			mIsEvaluation = false;
		}
	}

	///チュートリアルリングボタンエフェクトのOFF
	public void TutorialRodEffectOff(){
		// Sets the unlit sprites and hides the glow objects; in tutorial mode Update calls it
		// every frame while the flag is 0.
		m_RodLeftButton.SetSprite("button_rod_left_a00");
		m_RodLeftButtonEmission.gameObject.SetActive( false );
		m_RodRightButton.SetSprite("button_rod_right_a00");
		m_RodRightButtonEmission.gameObject.SetActive( false );
		m_RodLeftUpButton.SetSprite("button_rod_up_a00");
		m_RodLeftUpButtonEmission.gameObject.SetActive( false );
	}

	///チュートリアルリングボタンエフェクトのON
	public void TutorialRodEffectOn(){
		// Sets the lit sprites and shows the glow objects; in tutorial mode Update calls it every
		// frame while the flag is 1.
		m_RodLeftButton.SetSprite("button_rod_left_a01_e");
		m_RodLeftButtonEmission.gameObject.SetActive( true );
		m_RodRightButton.SetSprite("button_rod_right_a01_e");
		m_RodRightButtonEmission.gameObject.SetActive( true );
		m_RodLeftUpButton.SetSprite("button_rod_up_a01_e");
		m_RodLeftUpButtonEmission.gameObject.SetActive( true );
	}


	/////左右のボタンのフラグ調整
	private void LeftPressedEvent() {
		// Turns a held left press into a press when the cooldown has expired, dropping the right
		// and up presses.
		if(mIsLeftPressedEvent && !mIsPressLeftButton  && mButtonCoolDownTimer <= 0.0f ) {
			mIsPressLeftButton		= true;
			mIsPressRightButton		= false;
			mIsUpLeftButtonPress	= false;
		}
	}

	/// <summary>
	/// Mirror of LeftPressedEvent for the right button.
	/// </summary>
	private void RightPressedEvent() {
		if(mIsRightPresseEvent && !mIsPressRightButton  && mButtonCoolDownTimer <= 0.0f ){
			mIsPressRightButton		= true;
			mIsPressLeftButton		= false;
			mIsUpLeftButtonPress	= false;
		}
	}

	/// <summary>
	/// Resolves this frame's input into press flags in a fixed priority order. A left, right or up
	/// trigger, tested in that order, takes an exclusive press. Failing those, a held left or right
	/// event becomes a press only when the other side and up are not pressed and the cooldown has
	/// expired. Triggers are cleared at the end, so each one fires once; held events persist until
	/// release.
	/// </summary>
	private void LeftRightPressedEvent() {
		if(mTriggerLeftButton) {
			mIsPressLeftButton		= true;
			mIsPressRightButton		= false;
			mIsUpLeftButtonPress	= false;

		} else if(mTriggerRightButton) {
			mIsPressRightButton		= true;
			mIsPressLeftButton		= false;
			mIsUpLeftButtonPress	= false;
		} else if(mTriggerUpLeftButton) {
			mIsUpLeftButtonPress	= true;
			mIsPressLeftButton		= false;
			mIsPressRightButton		= false;
		} else if( mIsLeftPressedEvent && !mIsPressRightButton && !mIsUpLeftButtonPress && mButtonCoolDownTimer <= 0.0f ) {
			mIsPressLeftButton = true;

		} else if(mIsRightPresseEvent && !mIsPressLeftButton && !mIsUpLeftButtonPress && mButtonCoolDownTimer <= 0.0f ) {
			mIsPressRightButton = true;
			
		}
		
		mTriggerLeftButton		= false;
		mTriggerRightButton		= false;
		mTriggerUpLeftButton	= false;
	}
	#endregion

	#region colliders
	/// <summary>
	/// Hold callback. It refuses once m_TouchCount reaches FightControl_RodCenterTouchCount;
	/// otherwise it marks left as held for LeftRightPressedEvent.
	/// </summary>
	private void RodLeftDownEvent(PushSlideButton source){
		Singleton<DebugManager>.Instance.DebugLog("RodLeftDownEvent");
		if( m_TouchCount >= Singleton<DefineTable>.Instance.GameParame.FightControl_RodCenterTouchCount ) {
			return;
		}
	   mIsLeftPressedEvent = true;
	}

	/// <summary>
	/// Enables or disables every cached button collider. It does nothing while slot 0 is unset, as
	/// before Start, and skips null slots such as index 3.
	/// </summary>
	public void RodCollisionSetActive(bool Active){
		if( mButtonCollider == null ){
			return;
		}
		if( mButtonCollider[0] == null ){
			return;
		}
		for(int i=0;i<mButtonCollider.Length;i++){
			if( mButtonCollider[i] ){
			   mButtonCollider[i].enabled = Active;
			}
		}
	}

	/// <summary>
	/// Release clears both the press and the held event, so pressing again needs a new touch or
	/// hold.
	/// </summary>
	private void RodLeftUpEvent(PushSlideButton source){
		if(mIsPressLeftButton ){
			mIsPressLeftButton   = false;
		}

		mIsLeftPressedEvent = false;
	}

	/// <summary>
	/// Right hold callback with the same touch-count limit as RodLeftDownEvent.
	/// </summary>
	private void RodRightDownEvent(PushSlideButton source){
		Singleton<DebugManager>.Instance.DebugLog("RodRightDownEvent");
		if( m_TouchCount >= Singleton<DefineTable>.Instance.GameParame.FightControl_RodCenterTouchCount ) {
			return;
		}

		mIsRightPresseEvent = true;
	}

	/// <summary>
	/// Right release, the mirror of RodLeftUpEvent.
	/// </summary>
	private void RodRightUpEvent(PushSlideButton source){
		if( mIsPressRightButton  ){
			mIsPressRightButton   = false;
		}

		mIsRightPresseEvent = false;
	}

	private void RodDownLeftDownEvent(tk2dButton source){
		mIsDownLeftButtonPress = true;
	}

	private void RodDownLeftUpEvent(tk2dButton source){
		mIsDownLeftButtonPress = false;
	}

	/// <summary>
	/// A touch adds 1 when Right is not the timed side and resets the count to 0 when it is. Below
	/// the limit it adds 1 more and marks right as held. For example, with a limit of 3 and another
	/// side timed, the first touch goes 0→1→2 and is accepted, and the second goes 2→3 and is
	/// refused.
	/// </summary>
	private void RodRightTouchEvent(PushSlideButton source){
		if( mPreEmissionButton != EmissionButton.Right ) {
			m_TouchCount += 1;
		} else {
			m_TouchCount = 0;
		}

		if( m_TouchCount >= Singleton<DefineTable>.Instance.GameParame.FightControl_RodCenterTouchCount ) {
			return;
		}

		m_TouchCount += 1;
		mIsRightPresseEvent = true;
	}

	
	/// <summary>
	/// Left touch callback that counts the same way as RodRightTouchEvent, keyed to Left being the
	/// timed side.
	/// </summary>
	private void RodLeftTouchEvent(PushSlideButton source){
		if( mPreEmissionButton != EmissionButton.Left ) {
			m_TouchCount += 1;
		} else {
			m_TouchCount = 0;
		}

		if( m_TouchCount >= Singleton<DefineTable>.Instance.GameParame.FightControl_RodCenterTouchCount ) {
			return;
		}

		m_TouchCount += 1;
		mIsLeftPressedEvent = true;
	}

	private void RodDownRightDownEvent(tk2dButton source){
		mIsDownRightButtonPress = true;
	}

	private void RodDownRightUpEvent(tk2dButton source){
		mIsDownRightButtonPress = false;
	}

	/// <summary>
	/// Like the up touch, the up hold only sets the one-frame trigger, which LeftRightPressedEvent
	/// turns into mIsUpLeftButtonPress.
	/// </summary>
	private void RodUpLeftDownEvent(PushSlideButton source){
		mTriggerUpLeftButton = true;
	}

	/// <summary>
	/// Release clears the up press directly, without going through a trigger.
	/// </summary>
	private void RodUpLeftUpEvent(PushSlideButton source){
		mIsUpLeftButtonPress = false;
	}

	private void RodUpRightDownEvent(tk2dButton source){
		mIsUpRightButtonPress = true;
	}

	private void RodUpRightUpEvent(tk2dButton source){
		mIsUpRightButtonPress = false;
	}

	private void RodUpLeftTouchEvent(PushSlideButton source){
		mTriggerUpLeftButton = true;
	}

	#endregion

	#region プロパティ
	public bool IsRightButtonPreesed {
		get {
			return( mIsPressRightButton );
		}
	}

	public bool IsLeftButtonPressed {
		get {
			return( mIsPressLeftButton );
		}
	}

	public bool IsUpLeftButtonPress {
		get {
			return( mIsUpLeftButtonPress );
		}
	}

	/// <summary>
	/// Writable so other code can clear the grade-once guard; false lets the next PressButtonUpdate
	/// grade the timed side again.
	/// </summary>
	public bool IsEvaluation {
		set {
			mIsEvaluation = value;
		}

		get {
			return( mIsEvaluation );
		}
	}

	/// <summary>
	/// Exposes the grade clock. Writing it shifts the next grade; for example, setting 0 makes an
	/// immediate grade perfect on either table.
	/// </summary>
	public float EmissionTimer {
		set {
			mEmissionTimer = value;
		}

		get {
			return( mEmissionTimer );
		}
	}

	public float RodUpCollisionDelayTimer {
		get {
			return( mRodUpCollisionDelayTimer );
		}
	}

	// ジャンプ入力を行ったか
	public bool IsJumpInput {
		// Setting false lets the next matching swipe or down press grade a jump again.
		set {
			mIsJumpInput = value;
		}

		get {
			return( mIsJumpInput );
		}
	}

	// ジャンプレート
	public float JumpTapRate {
		// Holds the JumpTapRateTbl value from the last jump grade that dealt damage.
		set {
			mJumpTapRate = value;
		}

		get {
			return( mJumpTapRate );
		}
	}

	public HitBoxCollision hitBoxCollision{
		get{
			return( m_HitBoxCollision );
		}
	}
	public RodUpCollision rodUpCollision{
		get{
			return( m_RodUpCollision );
		}
	}
	
	public bool IsDownLeftButtonPress {
		get {
			return( mIsDownLeftButtonPress );
		}
	}

	public bool IsDownRightButtonPress {
		get {
			return( mIsDownRightButtonPress );
		}
	}

	public bool IsLeftPressedEvent {
		get{

			return mIsLeftPressedEvent;
		}
	}

	public	bool IsRightPressedEvent {
		get{

			return mIsRightPresseEvent;
		}

	}
	
	public bool IsJanpButtonFlag {
		get {
			return( mIsJanpButtonFlag );
		}
	}

	// 評価
	public Evaluation RodButtonEvaluation {
		// The last grade from either the normal or the jump path; a jump grade never reports bad.
		get {
			return( mEvaluation );
		}
	}

	// ジャンプ中のタップを保存
	public Evaluation JumpEvaluation {
		set {
			mJumpEvaluation = value;
		}
		get {
			return( mJumpEvaluation );
		}
	}
	#endregion

}
