/*
 * Shows the in-game fishing messages: fish on (or a boss silhouette for a boss fish), hook off or
 * line break, and continue. Each start method resets the message's scale and sprite alpha to 1
 * before starting its bounce animation, so a repeat does not begin from the faded state of the
 * last one. endHookOffMessage decides whether a rectangle ad is needed. If so, it stops the stage
 * timer, and TormeToRectangle later sends closeRectangle to this object, which restarts the timer
 * and restores the mission or tournament UI.
 */
using UnityEngine;

public class MessageGUI : MonoBehaviour
{
	// インスペクター設定用
	[SerializeField] private GameObject m_FishOnMessage;
	[SerializeField] private GameObject m_HookOffMessage;
	[SerializeField] private GameObject m_ContinueMessage;
    [SerializeField]private tk2dSprite mBackRectangle;
    [SerializeField] private ParticleSystem m_BossParticle;      // ボス出現時のパーティクル
    [SerializeField] private GameObject m_Boss;

	void Awake(){
        //　ボスシルエットのパーティクルのスケール変更
        ParticleSystem.MainModule mainMosule = m_BossParticle.main;
        ParticleSystem.MinMaxCurve minMaxCurve = mainMosule.startSize;
        minMaxCurve.constantMax *= Utility.GetResolutionScale().x;
        minMaxCurve.constant = minMaxCurve.constantMax;
        mainMosule.startSize = minMaxCurve;

        // Activated here and hidden again in Start, so the message object has been active once
        // before the first frame.
        m_FishOnMessage.SetActive(true);
	}
    void Start () {
		m_FishOnMessage.SetActive(false);
    }
	
	void Update () {
	}	

	public void startFishOnMessage(){

		// A boss fish uses the separate boss sprite instead of the normal message and runs the
		// boss particles at ten times normal speed.
		if(Singleton<FishManager>.Instance.FightFish.GetComponent<Fish>().IsBoss == true){
			m_FishOnMessage.SetActive(false);
            m_Boss.SetActive(true);
			m_Boss.transform.localScale = new Vector3(1f, 1f, 1f);
			Color m_Color = m_Boss.GetComponent<tk2dSprite>().color;
			m_Boss.GetComponent<tk2dSprite>().color = new Color(m_Color.r, m_Color.g, m_Color.b, 1.0f);
			m_Boss.GetComponent<ScaleBouncingAnimation>().StartAnimation();
            m_Boss.GetComponent<SpriteAlphaBouncingAnimation>().StartAnimation();

            ParticleSystem.MainModule mainMosule = m_BossParticle.main;
            mainMosule.simulationSpeed = 10.0f;
        }else{
			m_FishOnMessage.SetActive(true);
			m_FishOnMessage.transform.localScale = new Vector3(1f, 1f, 1f);
			Color m_Color = m_FishOnMessage.GetComponent<tk2dSprite>().color;
			m_FishOnMessage.GetComponent<tk2dSprite>().color = new Color(m_Color.r, m_Color.g, m_Color.b, 1.0f);
			m_FishOnMessage.GetComponent<ScaleBouncingAnimation>().StartAnimation();
			m_FishOnMessage.GetComponent<SpriteAlphaBouncingAnimation>().StartAnimation();
		}

		// バイブレーション.
		Singleton<GameManager>.Instance.VibrationActive(Singleton<DefineTable>.Instance.GameParame.Vibration_FishOn);

        Singleton<VirtualPad>.Instance.setInitAnalogKeyPoint();
	}

	public void endFishOnMessage(){

        // チュートリアル中の魚掛かりメッセージが完了した
        if ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial ) {
            // In the tutorial, this flag records that the fish-on message has finished.
            Singleton<InGameGUIManager>.Instance.IsFishOnMessageEnd = true;
        }
		m_Boss.SetActive(false);
	}

	public void startHookOffMessage(){

		// バイブレーション
		Singleton<GameManager>.Instance.VibrationActive(Singleton<DefineTable>.Instance.GameParame.Vibration_HookOff);

		// One hook-off object shows either the line-break sprite or the hook-off sprite, chosen by
		// FishManager.LineBreakActive.
		if(Singleton<FishManager>.Instance.LineBreakActive() == true)
		{	//	ラインブレイクの時
			m_HookOffMessage.GetComponent<tk2dSprite>().SetSprite("e_line_break");
		}else{
			m_HookOffMessage.GetComponent<tk2dSprite>().SetSprite("e_hook_off");
		}
		
		m_HookOffMessage.SetActive(true);
		m_HookOffMessage.transform.localScale = new Vector3(1f, 1f, 1f);
		Color m_Color = m_HookOffMessage.GetComponent<tk2dSprite>().color;
		m_HookOffMessage.GetComponent<tk2dSprite>().color = new Color(m_Color.r, m_Color.g, m_Color.b, 1.0f);
		m_HookOffMessage.GetComponent<ScaleBouncingAnimation>().StartAnimation();

		// 釣り終了時のゲームGUI変更.
		Singleton<InGameGUIManager>.Instance.HookOffGUI(false);

		// 釣り終了時のキャメラ動作.
		Singleton<StageCameraManager>.Instance.SetRewardsUnderwaterFightCameraMode(UnderwaterFightCamera.Phase.HookOffMove);

        // 画面タッチを許可する
        Singleton<InGameGUIManager>.Instance.FightEndTouchFlag = true;
	}

	public void startContinueMessage(){

		// バイブレーション
		Singleton<GameManager>.Instance.VibrationActive(Singleton<DefineTable>.Instance.GameParame.Vibration_HookOff);

		m_ContinueMessage.GetComponent<tk2dSprite>().SetSprite("e_continue");
		m_ContinueMessage.SetActive(true);
		m_ContinueMessage.transform.localScale = new Vector3(1f, 1f, 1f);
		Color m_Color = m_ContinueMessage.GetComponent<tk2dSprite>().color;
		m_ContinueMessage.GetComponent<tk2dSprite>().color = new Color(m_Color.r, m_Color.g, m_Color.b, 1.0f);
		m_ContinueMessage.GetComponent<ScaleBouncingAnimation>().StartAnimation();

        // 画面タッチを許可する
        Singleton<InGameGUIManager>.Instance.FightEndTouchFlag = true;
	}
	public void endContinueMessageScale(){
		// Starts the fade animation that startContinueMessage leaves out; the hook-off pair below
		// works the same way.
		m_ContinueMessage.GetComponent<SpriteAlphaBouncingAnimation>().StartAnimation();
	}
	public void endContinueMessage(){
		Singleton<InGameGUIManager>.Instance.Reward_EndAnimationContinue();
	}

	public void endHookOffMessageScale(){
		m_HookOffMessage.GetComponent<SpriteAlphaBouncingAnimation>().StartAnimation();
	}
	public void endHookOffMessage(){
		Fish fish = Singleton<FishManager>.Instance.FightFishGameObject;

		// リトライ出来ない時
		bool openAd = false;

		// リワードが準備出来ていない時
		if( Singleton<InGameGUIManager>.Instance.RewardIsReady == false ){
			openAd = true;
		}

		// リトライ回数が最大数を超えていた時
		if( Singleton<InGameGUIManager>.Instance.ReStartFightNum >= Singleton<InGameGUIManager>.Instance.GetReStartFightMaxNum ){
			openAd = true;
		}

		// ラインブレイクからリトライ出来ない状態だったらバイパスする
		if( Singleton<FishManager>.Instance.IsNotReturnLineBreak() == true ){
			openAd = false;
		}

        // デバッグメニューの強制リトライの場合は広告を出さない
        if ( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.DebugParams.isDebugForcedRetryHookOff ) {
            openAd = false;
        }

        // ラインブレイク状態でリトライ禁止だったら広告に飛ばす
        if (Singleton<FishManager>.Instance.HookOffStatus == FishManager.HookOffState.LineBreakImpossible)
        {
            openAd = true;
        }

		//----------------------------リトライできない時は広告をだす-----------------------------
		if( openAd == true ){

			if( Singleton<GameManager>.Instance.IsAdNoDisplay == false ){
				Singleton<GameManager>.Instance.OpenRectangle();
				if( TormeToRectangle.Instance.IsDisplay == false ){
					mBackRectangle.gameObject.SetActive(true);
				}
				// 広告表示中は制限時間を止める
				Singleton<StageFlow>.Instance.IsTimeTimer = false;
				// インステが終わった以降のコールバックを受け取る
				TormeToRectangle.Instance.SetSendObject( this.gameObject, "closeRectangle" );
			}
			else {
				// With ads switched off, the UI is restored directly. This matches closeRectangle
				// except for the frame, the timer, the sound and CloseRectangle.
				Singleton<InGameGUIManager>.Instance.NotCoveredFishType();

				if(( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )||
                    ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) ) {
					if ( Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission ) {
						Singleton<MissionMoveGUI>.Instance.RenderEnabled( true );
                        Singleton<NpcGetFishIconGUI>.Instance.HideSprite( true );
					}
					else {
						Singleton<SoloMissionGUI>.Instance.HideSoloMissionUi( true );
					}
				}
				else if ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ) {
					Singleton<MissionMoveGUI>.Instance.RenderEnabled( true );
                    Singleton<NpcGetFishIconGUI>.Instance.HideSprite( true );
				}
			}
			return;
		}
	}
	private void closeRectangle() {

		// Undoes what endHookOffMessage set up for the ad: hides the black frame, restarts the
		// timer and closes the rectangle. It then shows the mission or tournament UI for the
		// current game status.
		mBackRectangle.gameObject.SetActive(false);
		Singleton<StageFlow>.Instance.IsTimeTimer = true;
		Singleton<GameManager>.Instance.CloseRectangle();
		Singleton<SoundManager>.Instance.PlaySE("seCancel");

		// ゲームステータスがミッションの時
		if(( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission )||
            ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) ) {
			if ( Singleton<GameManager>.Instance.GetMissionInformation.missionType == GameManager.MissionType.VS_Mission ) {
				Singleton<MissionMoveGUI>.Instance.RenderEnabled( true );
                Singleton<NpcGetFishIconGUI>.Instance.HideSprite( true );
			}
			else {
				Singleton<SoloMissionGUI>.Instance.HideSoloMissionUi( true );
			}
		}
		//------------------------ゲームステータスが大会の時--------------------------------
		else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ){
			Singleton<MissionMoveGUI>.Instance.RenderEnabled(true);
            Singleton<NpcGetFishIconGUI>.Instance.HideSprite( true );
		}
		Singleton<InGameGUIManager>.Instance.NotCoveredFishType();
	}
}
