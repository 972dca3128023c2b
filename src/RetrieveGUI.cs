/*
 * Runs the retrieve-phase screen and the way back to casting. Update hides the return-to-casting
 * button once FishManager's notice flag has stayed set for a second and shows it again when the
 * flag clears. TouchCastingCancel either calls closeRectangle at once or, when ads are allowed,
 * opens the rectangle ad with the stage timer stopped and registers closeRectangle with
 * TormeToRectangle by name. closeRectangle puts the player, lure, cameras and GUI back into the
 * casting state and restarts the stage timer.
 */
using UnityEngine;

/*******************************************************************************
 * @brief			リトリーブ画面を管理するスクリプト
 *
 ******************************************************************************/

public class RetrieveGUI : GUIBase {


	/***** 変数 ******************************************************/
	private float	mNoticeProbabilityWaitTime = 0f;
	/***** SerializeField ********************************************/

	[SerializeField]	private GameObject		analogKey;						// TemporaryGUIで表示させているキーのオブジェクト
	[SerializeField]	private GameObject		limitInfo;						// 釣り上げ距離のインフォメーション
	[SerializeField]	private NumberCounter	lineNumber;						// 釣り上げ距離の表示用
	[SerializeField]	private GameObject		guideWindow;					// 情報獲得用のガイドのオブジェクト
	[SerializeField]	private tk2dUIProgressBar tentionBar;					// テンションバー
	[SerializeField]	private tk2dSprite		tentionColor;					// 張り色
	[SerializeField]	private string[]		tentionColorName;				// 張り色の名前
	[SerializeField]	private PlayerCamera	playerCamera;					// プレイヤー用カメラ
	[SerializeField]	private Transform		Obj;							// test用
	[SerializeField]	private GameObject		m_FightGUI;
	[SerializeField]	private GameObject		m_CastingGUI;
	[SerializeField]	private GameObject		m_CastPoint;
	[SerializeField]	private GameObject		m_Lure;
	[SerializeField]	private GameObject		m_PauseButton;
	[SerializeField]	private tk2dSprite		mBackRectangle;					// 矩形
	[SerializeField]	private GameObject		mReturnCasting;					// 釣り戻すボタン


	/***** 基礎処理関連 ********************************************/

	/** 
	 * @brief ウィンドウオープン開始処理
	 * @detail 基礎稼働開始と共に行う処理を定義する
	 */
	public override void OpenStart()
	{
	}
	void	OnEnable()
	{
		// Reset on enable so time left from an earlier session cannot hide the button at once.
		mNoticeProbabilityWaitTime	 = 0f;
		mReturnCasting.SetActive ( true );
	}

	/** 
	 * @brief GUI更新処理
	*/
	void	Update()
	{
		if( FishManager.Instance.NoticeProbabilityFlag )
		{
			// The clamp stops growth at 1; e.g. at 0.016 s per frame the button hides on about the
			// 63rd frame with the flag set.
			mNoticeProbabilityWaitTime	= Mathf.Clamp( mNoticeProbabilityWaitTime + Time.deltaTime , 0f , 1f );
			if( mNoticeProbabilityWaitTime >= 1f )
			{
				mReturnCasting.SetActive ( false );
			}
		}else{
			mNoticeProbabilityWaitTime	= 0f;
			mReturnCasting.SetActive ( true );
		}
	}


	/**
	 * @brief バーのパーセンテージを切り替える
	 */
	private void SetBarParcent( float parcent )
	{
		tentionBar.Value	= parcent;
	}


	/**
	 * @brief　TemporaryGUIのバックのパッドのpositionを返す。
	 */
	public	Vector3	GetPadPos()
	{
		Vector3	tempPos	= analogKey.transform.localPosition;
		tempPos.z	= 0.0f;
		// Vector3.normalized gives a zero vector when the key sits at the pad centre, so callers
		// get a unit direction or zero.
		return (tempPos).normalized;
	}

	/// <summary>
	/// 釣り上げるのキャンセル
	/// </summary>
	public void castingCancel()
	{
		closeRectangle();		
	}

	/// <summary>
	/// 釣り戻すボタン。キャスティングに戻る。
	/// </summary>
	public void TouchCastingCancel()
	{
		// The fish manager is reset before either path is chosen.
		FishManager.Instance.timeUpInit( false);

		if( !GameManager.Instance.IsAdNoDisplay )
		{
			GameManager.Instance.OpenRectangle();

			// The back rectangle is shown only when TormeToRectangle is not already displaying.
			if( !TormeToRectangle.Instance.IsDisplay )
				mBackRectangle.gameObject.SetActive( true );

			// タイムスケールをいじって矩形を表示する
			StageFlow.Instance.IsTimeTimer = false;			
			// closeRectangle is handed to TormeToRectangle as a name string, so it must keep that
			// name even though it is private.
			SoundManager.Instance.PlaySE( "seCancel" );
			//矩形のボタンからキャンセルボタンが押されたら、メソッドを呼び出す
			TormeToRectangle.Instance.SetSendObject( this.gameObject, "closeRectangle" );
		}else{
			closeRectangle();
		}
	}

	/// <summary>
	/// 矩形を閉じて釣り戻す
	/// </summary>
	void closeRectangle ()
	{
			// Runs either directly or as the dialog callback, so it undoes what TouchCastingCancel
			// paused; StageFlow's timer is turned back on at the end.
			PlayerManager.Instance.LureMeshRenderActive( true );
			mBackRectangle.gameObject.SetActive( false );
			GameManager.Instance.CloseRectangle();

			SoundManager.Instance.PlaySE( "seCancel" );
			

			//	静止状態にして、キャスティングに戻す
			if( PlayerManager.Instance != null )
			{
				GameObject	currentLureObj	= PlayerManager.Instance.CurrentEquipLure;
				if( currentLureObj )
				{
					// The lure returns to its parent's origin.
					currentLureObj.transform.localPosition	= new Vector3( 0.0f , 0.0f , 0.0f );
				}

				Player	player	= PlayerManager.Instance.Player;
				if( player )
				{
					player.ReceiveRetrieveCancel();
					player.startAnimation( "Wait" );
					player.CheckCastingNum();
					// -1 clears the targeted fish.
					player.TargetFishNum	= -1;
					
				}
				m_Lure.GetComponent<LureAction>().resetLureAction();
				m_CastPoint.SetActive( true );

				InGameGUIManager.Instance.ChangeCastingGUI();

				StageCameraManager.Instance.ChangeCamera( StageCameraManager.CameraType.CastingCamera );

				InGameGUIManager.Instance.StaminaGUI.SetActive( true );			// ゲージ

				InGameGUIManager.Instance.changeButton( CommonGUI.ButtonType.VirtualPad );
				InGameGUIManager.Instance.setActiveLineLengthGUI( false );
				m_PauseButton.SetActive( true );

			LureAnimController lureAnimController	= PlayerManager.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
			if( lureAnimController ) 
			{			
				// The animator is enabled only long enough to set the wait motion and reset its
				// timer, then disabled, leaving the lure in its wait pose.
				lureAnimController.AnimatorEnabled( true );
				lureAnimController.Play( LureAction.MotionFlag.wait );
				lureAnimController.TimerReset();
				lureAnimController.AnimatorEnabled( false );
			}
			

			FishManager.Instance.IsFishSearch	= true;	// 魚を探すのフラグをTrueにする。

			// Appeal is reset in both FishManager and the player.
			FishManager.Instance.resetAppealPoint();
			PlayerManager.Instance.Player.AppealPoint	= 0.0f;
			ItemManager.Instance.TemporaryEffectOff();


		
		}
		// hitboxを消す。
		FishManager.Instance.StartFightFlagDownHitBox();
		PlayerManager.Instance.getLureAction.EffectsInit();
		InGameGUIManager.Instance.ConditionsLureEquipOpen();
		// Restarts the timer stopped in TouchCastingCancel's ad path.
		StageFlow.Instance.IsTimeTimer = true;
	}

}
