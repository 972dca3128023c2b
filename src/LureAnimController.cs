using UnityEngine;

/// <summary>
/// ルアーの瞬間アピール用Animatorコントローラスクリプト
/// </summary>
public class LureAnimController : MonoBehaviour {
	/// <summary>モーション情報</summary>
	private Animator m_Animator;

	/// <summary>モーションインデックス</summary>
	private LureAction.MotionFlag currentMotionIndex;

	/// <summary>モーション開始から終了までの再生時間</summary>
	private float mDelayTime;
	/// <summary>モーション毎の再生時間</summary>
	private float mPlayMotionTime;

	/// <summary>PAU・リトリーブ状態AP加算用のカウント</summary>
	private float mPauseAndRitriaveTimeCounter;

	/// <summary>アピールインデックス</summary>
	private int mAppealIndex;

	/// <summary>ルアーアクション状態AP加算用の配列(LureID)</summary>
	public static readonly float[,] LureActionAddAppealPoint = {
		// Small_DryFly
		{
			0.0f, //ウェイト
			0.0f, //トゥイッチ
			7.5f, //ジャーキング
			0.0f, //ダンシング
			4.0f, //ドックウォーク
			4.0f, //ホッピング
			0.0f, //ポージング
			0.0f, //リール
			0.0f, //リフトフォール
			0.0f, //サーチ
			0.0f, //ウェーブ
			0.0f, //ボトムバンプ
			0.0f, //ステップ
			0.0f, //スネイク
			0.0f, //スラローム
			0.0f, //フラッシュ
			0.0f, //ジギング
			6.7f, //ダイブ
			0.0f  //トルネード
		},
		// Large_DryFly
		{
			0.0f, //ウェイト
			0.0f, //トゥイッチ
			7.5f, //ジャーキング
			0.0f, //ダンシング
			4.0f, //ドックウォーク
			6.1f, //ホッピング
			0.0f, //ポージング
			0.0f, //リール
			0.0f, //リフトフォール
			0.0f, //サーチ
			0.0f, //ウェーブ
			0.0f, //ボトムバンプ
			0.0f, //ステップ
			0.0f, //スネイク
			8.0f, //スラローム
			0.0f, //フラッシュ
			0.0f, //ジギング
			0.0f, //ダイブ
			0.0f  //トルネード
		},
		// Small_WetFly
		{
			0.0f, //ウェイト
			5.0f, //トゥイッチ
			10.0f, //ジャーキング
			8.0f, //ダンシング
			0.0f, //ドックウォーク
			0.0f, //ホッピング
			0.0f, //ポージング
			0.0f, //リール
			0.0f, //リフトフォール
			0.0f, //サーチ
			0.0f, //ウェーブ
			0.0f, //ボトムバンプ
			0.0f, //ステップ
			0.0f, //スネイク
			0.0f, //スラローム
			0.0f, //フラッシュ
			6.15f, //ジギング
			0.0f, //ダイブ
			0.0f  //トルネード
		},
		// Large_WetFly
		{
			0.0f, //ウェイト
			5.0f, //トゥイッチ
			10.0f, //ジャーキング
			8.0f, //ダンシング
			0.0f, //ドックウォーク
			0.0f, //ホッピング
			0.0f, //ポージング
			0.0f, //リール
			0.0f, //リフトフォール
			0.0f, //サーチ
			0.0f, //ウェーブ
			0.0f, //ボトムバンプ
			0.0f, //ステップ
			0.0f, //スネイク
			0.0f, //スラローム
			0.0f, //フラッシュ
			6.15f, //ジギング
			0.0f, //ダイブ
			0.0f  //トルネード
		},
		// Small_NymphsFly
		{
			0.0f, //ウェイト
			5.0f, //トゥイッチ
			10.0f, //ジャーキング
			8.0f, //ダンシング
			0.0f, //ドックウォーク
			0.0f, //ホッピング
			0.0f, //ポージング
			0.0f, //リール
			0.0f, //リフトフォール
			0.0f, //サーチ
			0.0f, //ウェーブ
			0.0f, //ボトムバンプ
			0.0f, //ステップ
			0.0f, //スネイク
			0.0f, //スラローム
			0.0f, //フラッシュ
			6.15f, //ジギング
			0.0f, //ダイブ
			0.0f  //トルネード
		},
		// Small_StreamerFly
		{
			0.0f, //ウェイト
			0.0f, //トゥイッチ
			0.0f, //ジャーキング
			0.0f, //ダンシング
			0.0f, //ドックウォーク
			0.0f, //ホッピング
			2.5f, //ポージング
			2.5f, //リール
			3.5f, //リフトフォール
			6.0f, //サーチ
			8.0f, //ウェーブ
			0.0f, //ボトムバンプ
			0.0f, //ステップ
			0.0f, //スネイク
			0.0f, //スラローム
			0.0f, //フラッシュ
			6.15f, //ジギング
			0.0f, //ダイブ
			8.05f  //トルネード
		},
		// Large_StreamerFly
		{
			0.0f, //ウェイト
			3.0f, //トゥイッチ
			10.0f, //ジャーキング
			4.0f, //ダンシング
			0.0f, //ドックウォーク
			0.0f, //ホッピング
			0.0f, //ポージング
			0.0f, //リール
			0.0f, //リフトフォール
			0.0f, //サーチ
			0.0f, //ウェーブ
			0.0f, //ボトムバンプ
			0.0f, //ステップ
			0.0f, //スネイク
			0.0f, //スラローム
			0.0f, //フラッシュ
			6.15f, //ジギング
			0.0f, //ダイブ
			0.0f  //トルネード
		},
		// Small_PencilBait
		{ 
			0.0f, //ウェイト
			0.0f, //トゥイッチ
			0.0f, //ジャーキング
			0.0f, //ダンシング
			0.0f, //ドックウォーク
			0.0f, //ホッピング
			2.5f, //ポージング
			2.5f, //リール
			3.5f, //リフトフォール
			0.0f, //サーチ
			7.5f, //ウェーブ
			0.0f, //ボトムバンプ
			0.0f, //ステップ
			0.0f, //スネイク
			0.0f, //スラローム
			10.0f, //フラッシュ
			0.0f, //ジギング
			0.0f, //ダイブ
			8.05f //トルネード
		},
		// Large_Popper
		{
			0.0f, //ウェイト
			0.0f, //トゥイッチ
			0.0f, //ジャーキング
			0.0f, //ダンシング
			0.0f, //ドックウォーク
			0.0f, //ホッピング
			1.5f, //ポージング
			1.5f, //リール
			3.5f, //リフトフォール
			0.0f, //サーチ
			0.0f, //ウェーブ
			4.5f, //ボトムバンプ
			8.0f, //ステップ
			0.0f, //スネイク
			0.0f, //スラローム
			0.0f, //フラッシュ
			0.0f, //ジギング
			0.0f, //ダイブ
			8.05f //トルネード
		},
		// ShallowCrankBait
		{
			0.0f, //ウェイト
			0.0f, //トゥイッチ
			0.0f, //ジャーキング
			0.0f, //ダンシング
			0.0f, //ドックウォーク
			0.0f, //ホッピング
			2.5f, //ポージング
			2.5f, //リール
			3.5f, //リフトフォール
			0.0f, //サーチ
			0.0f, //ウェーブ
			4.5f, //ボトムバンプ
			0.0f, //ステップ
			6.0f, //スネイク
			0.0f, //スラローム
			0.0f, //フラッシュ
			0.0f, //ジギング
			0.0f, //ダイブ
			8.05f //トルネード
		}
	};
	
	/// <summary>ポーズ・リトリーブ状態AP加算用の配列</summary>
	public static readonly float[]
		RitriaveAddAppealPoint ={
			3.0f, //スモールドライ
			3.0f, //ラージドライ
			3.0f, //スモールウェット
			3.0f, //ラージウェット
			3.0f, //スモールNTフライ
			0.0f, //ラージNTフライ
			3.0f, //スモールストリーマー
			0.0f, //ラージストリーマー
			0.0f, //ペンシルベイト
			0.0f  //ポッパー
		};

	/// <summary>アニメーションフレーム</summary>
	private float[,] AppealEffectTimeOccurring =
	{{255, 255, 255, 255, 255}, //なし
		{0.3f, 0.8f, 1.6f, 2.2f, 255f}, //Twitch
		{1f, 2f, 3f, 255, 255}, //Stop
		{1.0f, 1.35f, 2.40f, 255, 255}, //Dance
		{1.0f, 1.35f, 2.40f, 255, 255}}; //perform      
	
	/// <summary>モーション時AP加算用の時間</summary>
	/// <remarks>ポージング</remarks>
	private float[]
		RitriaveAppealEffectTimerOccurring =
		{
			1f, //スモールドライ
			1f, //ラージドライ
			1f, //スモールウェット
			1f, //ラージウェット
			1f, //スモールNTフライ
			1f, //ラージNTフライ
			1f, //スモールストリーマー
			1f, //ラージストリーマー
			1f, //ペンシルベイト
			1f  //ポッパー
		};

	/// <summary>ポーズAP加算用</summary>
	/// <remarks>PAU</remarks>
	private float[]
		PauseAppealEffectTimeOccurring =
		{
			2f, //スモールドライ
			2f, //ラージドライ
			2f, //スモールウェット
			2f, //ラージウェット
			2f, //スモールNTフライ
			2f, //ラージNTフライ
			2f, //スモールストリーマー
			2f, //ラージストリーマー
			2f, //ペンシルベイト
			2f  //ポッパー
		};

	/// <summary>瞬間加算用AP</summary>
	/// <remarks>モーション毎のAPに加算するAP(原作では無し扱いになっている)</remarks>
	private float[] FallAddAppealPoint =
	{
			0f, //スモールドライ
			0f, //ラージドライ
			0f, //スモールウェット
			0f, //ラージウェット
			0f, //スモールNTフライ
			0f, //ラージNTフライ
			0f, //スモールストリーマー
			0f, //ラージストリーマー
			0f, //ペンシルベイト
			0f  //ポッパー
		};

	/// <summary>
	/// モーション名
	/// </summary>
	private string[] MotionName =
	{
		"wait",
		"twitch",
		"jerking",
		"dancing",
		"dogwalk",
		"hopping",
		"posing",
		"reeling",
		"lift_fall",
		"search",
		"wave",
		"bottom_bump",
		"step",
		"snake",
		"slalom",
		"flash",
		"jigging",
		"dive",
		"tornado"
	};
	
	/// <summary>ルアー初期化角度</summary>
	private readonly Vector3[] StartEulerAngles =
			{new Vector3(0,0,0), new Vector3(-10, 0, 0), new Vector3(0,0,0), new Vector3(0,0,0), new Vector3(0,0,0),
			 new Vector3(0,0,0), new Vector3(0,0,0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0),
			new Vector3(0,0,0), new Vector3(0, 0, 0), new Vector3(0,0,0), new Vector3(0, 0, 0), new Vector3(0, 0, 0),
			new Vector3(0, 0, 0)};

	// Use this for initialization
	void Awake () {
		// The Animator is optional here, but every other method dereferences m_Animator without a
		// null check, so this object must carry one.
		if(this.GetComponent<Animator>())
		{
			m_Animator = this.GetComponent<Animator>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Appeal runs before the motion timer advances, so it sees the previous frame's time.
		OccurrenceAppealEffect();
		mPlayMotionTime += Time.deltaTime;
	}

	/// <summary>
	/// True only when reel-in is not held, no action is running and the equipped lure is
	/// BassLure.LureType.Num.
	/// </summary>
	private bool isFallCheck()
	{
		LureAction pLureAction = Singleton<PlayerManager>.Instance.SummaryLure.GetComponent<LureAction>();
		if (!pLureAction.getIsReelInButton() && !Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction &&
		    Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.Num)
		{
			return true;
		}
		return false;
	}

	private void OccurrenceAppealEffect()
	{
			// Appeal points accrue only while the wait motion is current; every other motion
			// returns here.
			if(currentMotionIndex != LureAction.MotionFlag.wait)
				return;

		LureAction pLureAction = Singleton<PlayerManager>.Instance.SummaryLure.GetComponent<LureAction>();
        
		if(pLureAction)
		{
			if(pLureAction.getBassLureState() == LureAction.BassLureState.InputButtonWait ||
			   pLureAction.getBassLureState() == LureAction.BassLureState.InputButtonMove ||
			   pLureAction.getBassLureState() == LureAction.BassLureState.DepthDivingWait)
			{       
                // The reel-in button picks the per-lure interval table: 1 second while reeling, 2
                // seconds while paused. Both tables are indexed by the equipped lure and hold ten
                // entries, so lure indices above 9 would overflow them.
                float[] AppealPoint = pLureAction.getIsReelInButton() ? 
                    RitriaveAppealEffectTimerOccurring 
                    : PauseAppealEffectTimeOccurring;
				// The counter is compared before it is incremented, so the first award comes one
				// frame after the interval is reached. With a 2 second interval at 60 fps, that is
				// about every 121 frames.
				if(mPauseAndRitriaveTimeCounter >= AppealPoint[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure])
				{
				    float addAppealStatus = 0;
					// In the fall case the call adds 0 and only when the lake bed is not hit, so
					// nothing is ever added on this branch.
					if(isFallCheck())
					{
					    if (!pLureAction.getIsUnderGroundHit())
					    {
					        addAppealStatus = 0.0f;
					        Singleton<FishManager>.Instance.addAppealPoint(addAppealStatus);
					    }
				    }
					else
					{
						// Reeling always uses the first appeal state; otherwise the state that
						// matches the current lure action is looked up.
						if(Singleton<PlayerManager>.Instance.Player.ReelIn)
						{
							addAppealStatus = Singleton<PlayerManager>.Instance.LureInfoData.pLureAppealPoint[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure].AppealState[0].AppealPower;
						}
						else
						{
							addAppealStatus = Singleton<PlayerManager>.Instance.LureInfoData.pLureAppealPoint[(int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure].GetAppealStatusByAction(Singleton<PlayerManager>.Instance.getLureAction.getCurrentLureAction()).AppealPower;
						}
						Singleton<FishManager>.Instance.addAppealPoint(addAppealStatus);
					}
                    
					// Resets only after a payout, so time keeps accumulating until the interval is
					// reached.
					mPauseAndRitriaveTimeCounter = 0.0f;
				}
                
				mPauseAndRitriaveTimeCounter += Time.deltaTime;    
			}
		}   
	}
	
    /// <summary>
    /// 各タイマーのリセット
    /// </summary>
    public void TimerReset()
    {
		mAppealIndex = 0;
		mPlayMotionTime = 0f;
		mPauseAndRitriaveTimeCounter = 0f;        
    }

	/// <summary>
	/// アニメーションシーケンスが終了してるか
	/// </summary>
	public bool isEndAnimation()
	{
		// Ignores the first 0.15 seconds after a motion change, so the end check is not read from
		// the state that was playing before.
		mDelayTime += Time.deltaTime;
		if (mDelayTime <= 0.15f) return false;
		// Treats a normalizedTime from 1.0 to 1.5 as the end, so a state that has looped past 1.5
		// is never reported as finished.
		if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f && 
		    m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1.5f)
		{
			// Reeling states never count as ended, so reeling runs until another motion replaces
			// it.
			if (!m_Animator.GetCurrentAnimatorStateInfo(0).IsName("reeling_start") &&
				!m_Animator.GetCurrentAnimatorStateInfo(0).IsName("reeling"))
			{
				mAppealIndex = 0;
				mPlayMotionTime = 0f;
				mDelayTime = 0f;
				// 全てのアニメーション終了時
				return true;
			}
		}

		return false;
	}
	
    /// <summary>
    /// モーションの切り替え 
    /// </summary>
    public void changeMotion(LureAction.MotionFlag motionIndex, Transform lureTrans = null)
    {
	    // Re-enables the Animator because animatorEnabledFalse may have disabled it.
	    m_Animator.enabled = true;

	    mDelayTime = 0f;
	    mPauseAndRitriaveTimeCounter = 0f;
	    mPlayMotionTime = 0f;

	    currentMotionIndex = motionIndex;

	    if (lureTrans) {
		    lureTrans.localEulerAngles = Vector3.zero;
	    }

	    
	    //全てのbool変数をfalseに
	    for(int num = 0; num < m_Animator.parameterCount; num++)
	    {
		    AnimatorControllerParameter param = m_Animator.GetParameter(num);
		    m_Animator.SetBool(param.name, false);
	    }
	    
	    //目的のモーションのスイッチONでそのモーションへ移行
	    m_Animator.SetBool(MotionName[(int)motionIndex], true);

	    // The movement side learns the motion name only after 0.5 seconds. It is called after
	    // animatorEnabledFalse, which runs at 0.25 seconds.
	    Invoke("setMotionName", 0.5f);
	    Invoke("animatorEnabledFalse",0.25f);
    }

    /// <summary>
    /// Unlike changeMotion, this jumps straight to the state and tells the movement side the name
    /// at once. It neither re-enables the Animator nor resets mDelayTime.
    /// </summary>
    public void Play(LureAction.MotionFlag motionIndex)
    {
	    mPauseAndRitriaveTimeCounter = 0f;
	    mPlayMotionTime = 0f;

	    currentMotionIndex = motionIndex;

	    for(int num = 0; num < m_Animator.parameterCount; num++)
	    {
		    AnimatorControllerParameter param = m_Animator.GetParameter(num);
		    m_Animator.SetBool(param.name, false);
	    }
	    
	    m_Animator.Play(MotionName[(int)motionIndex]);
	    m_Animator.SetBool(MotionName[(int)motionIndex], true);

	    setMotionName();
	    Invoke("animatorEnabledFalse",0.25f);
    }

    /// <summary>
    /// ムーブメントのモーションを変更する
    /// </summary>
    private void setMotionName()
    {
	    GetComponent<LureMovement>().setMotionName(MotionName[(int)currentMotionIndex]);
    }

    /// <summary>
    /// アニメーターをON/OFF
    /// </summary>
    public void AnimatorEnabled(bool isEnabled)
    {
	    m_Animator.enabled = isEnabled;
    }

    /// <summary>
    /// モーションの再生速度の設定
    /// </summary>
    public void setMotionSpeed(float speed)
    {
	    m_Animator.speed = speed;
    }
    
    /// <summary>
    /// アニメーターを無効にする
    /// </summary>
    private void animatorEnabledFalse()
    {
	    if (!Singleton<FishManager>.Instance.IsFighting)
	    {
		    LureAction pLureAction = Singleton<PlayerManager>.Instance.SummaryLure.GetComponent<LureAction>();
		    pLureAction.setIsActionButtonLock(false);
		    // Index 0 is the wait motion; only returning to wait clears the action flag.
		    if ((int) currentMotionIndex == 0 && Singleton<PlayerManager>.Instance.CurrentEquipLure)
		    {
			    Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction = false;
		    }
	    }
    }

    public LureAction.MotionFlag CurrnetMotionIndex
    {
        get { return currentMotionIndex; }
    }
}
