/*
 * Runs the in-game clock in minutes. SetTimeLimit, called from Awake, takes the start and end
 * times from the current mode. Update advances the elapsed minutes until the limit, then TimeUp
 * stops the clock, resolves the fought fish and shows an end display. Start lays out the course
 * map and sky, and a coroutine waits for map loading before flagging placement done. Setting
 * IsContinue after time-up adds minutes once, and the clock resumes only when IsTimeTimer is set
 * back on.
 */
using UnityEngine;

/// <summary>
/// ステージの時間の流れ。ゲーム内時間（分）を Time.deltaTime で進め、開始時刻から終了時刻までの
/// 制限時間を使い切ったらタイムアップにする。コンティニュー（IsContinue）で一度だけ時間が延びる。
/// </summary>
public class StageFlow : Singleton<StageFlow>
{
	private const float Hour = 60.0f;				// 1時間の分数
	private const int FirstHour = 5;				// 時間番号 0 の時刻（朝の開始 5 時）
	private const float ExtensionTimeFree = 60.0f;	// フリーフィッシングのコンティニューで延びる分数
	private const float ExtensionTime = 30.0f;		// それ以外のコンティニューで延びる分数

	/// <summary>
	/// At the default 1.0, one real second is one game minute, so a 60-minute limit lasts one real
	/// minute.
	/// </summary>
	[SerializeField] private float m_GameMinutePerSecond = 1.0f;		// 実時間1秒で進むゲーム内の分数

	private bool mIsTimeTimer = true;		// 時間が進んでいるか
	private bool mIsContinue = false;		// コンティニューしたか
	private bool mIsTimeUp = false;			// タイムアップしたか
	private float mGameTime = 0.0f;			// 経過時間（分）
	private float mLimitTime = 0.0f;		// 制限時間（分）。0 以下なら制限なし
	private int mStartHour = 0;
	private int mStartMinute = 0;

	void Awake()
	{
		// このステージの魚の配置はまだ (前のシーンで作られた時間の流れが立てた印は残さない)
		Singleton<GameManager>.Instance.LoadFishPlacementEnd = false;
		// Awake runs before any Start in the scene, so the limit is in place before other
		// components start reading the clock.
		SetTimeLimit();
	}

	void Start()
	{
		// コースのマップを出す（釣り場の魚は各釣り場の Awake で置かれている）
		Singleton<StageParent>.Instance.StageChange(Singleton<GameManager>.Instance.getCourseType());
		Singleton<StageParent>.Instance.SkyChange();
		StartCoroutine(WaitFishPlacement());
	}

	/// <summary>
	/// マップの読み込みが済んだら、魚の配置の終わりを知らせる（InGameGUIManager がフェードインして始める）
	/// </summary>
	private System.Collections.IEnumerator WaitFishPlacement()
	{
		while (Singleton<SceneMapLodeManager>.Instance.IsNowLoading) yield return null;
		// Looked up only after every map load has finished; when none is found, Summary is left
		// unchanged.
		StageFishGeneration points = FindObjectOfType<StageFishGeneration>();
		if (points) Singleton<FishManager>.Instance.Summary = points.gameObject;
		Singleton<GameManager>.Instance.LoadFishPlacementEnd = true;
	}

	void Update()
	{
		// デバッグのミッション失敗ボタンは即タイムアップ
		if (Singleton<DebugManager>.Instance.debugTimeUp)
		{
			// Cleared at once so that one debug request triggers only one time-up.
			Singleton<DebugManager>.Instance.debugTimeUp = false;
			// Max keeps elapsed time from going backwards when time-up is forced early; with 40
			// elapsed and a limit of 120, it jumps to 120.
			mGameTime = Mathf.Max(mGameTime, mLimitTime);
			TimeUp();
			return;
		}

		if (!mIsTimeTimer || mIsTimeUp) return;

		mGameTime += Time.deltaTime * m_GameMinutePerSecond;
		// A limit of zero or less, as in modes without time settings, never times out here.
		if (mLimitTime > 0.0f && mGameTime >= mLimitTime)
		{
			// Clamped so displays show exactly the end time rather than one frame's overshoot.
			mGameTime = mLimitTime;
			TimeUp();
		}
	}

	/// <summary>
	/// 開始時刻と制限時間をモードの設定から決める（時刻の設定が無いモードは制限なし）
	/// </summary>
	private void SetTimeLimit()
	{
		// Modes not listed keep all zeros, which gives a limit of 0 and so no time-out.
		int startHour = 0, startMinute = 0, endHour = 0, endMinute = 0;
		GameManager gm = Singleton<GameManager>.Instance;
		switch (gm.GameStatus)
		{
		case GameManager.GameStatusNum.FreeFishing:
			GameManager.FreeFishingInfo free = gm.GetFreeFishingInfo();
			startHour = free.startTimeHour; startMinute = free.startTimeMinute;
			endHour = free.endTimeHour; endMinute = free.endTimeMinute;
			break;
		case GameManager.GameStatusNum.Mission:
		case GameManager.GameStatusNum.VS:
			MissionInfoTbl.MissionInfo mission = gm.GetMissionInformation;
			startHour = mission.startTimeHour; startMinute = mission.startTimeMinute;
			endHour = mission.endTimeHour; endMinute = mission.endTimeMinute;
			break;
		case GameManager.GameStatusNum.Tournament:
			TournamentConditionInfoTbl.TournamentConditionInfo tournament = gm.GetTournamentConditionInformation;
			startHour = tournament.startTimeHour; startMinute = tournament.startTimeMinute;
			endHour = tournament.endTimeHour; endMinute = tournament.endTimeMinute;
			break;
		}
		mStartHour = startHour;
		mStartMinute = startMinute;
		// Example: 6:30 to 9:15 gives (9 - 6) * 60 + (15 - 30) = 165 minutes; the hour term
		// absorbs a negative minute difference.
		mLimitTime = (endHour - startHour) * Hour + (endMinute - startMinute);
		mGameTime = 0.0f;
		mIsTimeUp = false;
	}

	/// <summary>
	/// タイムアップ：時間を止め、ファイト中の魚の扱いを決めて、終了の表示を出す
	/// （ミッション・VS はタイムアップ表示、それ以外は釣り終了表示。どちらもゲーム GUI の下にある）
	/// </summary>
	private void TimeUp()
	{
		mIsTimeUp = true;
		mIsTimeTimer = false;
		Singleton<GameManager>.Instance.IsTimeUpFlag = true;
		if (Singleton<FishManager>.IsAlive)
		{
			Singleton<FishManager>.Instance.timeUpInit(false);
		}

		// Without a cached InGameGUIManager the clock still stops but no end display appears.
		// IsAlive checks without creating one.
		if (!Singleton<InGameGUIManager>.IsAlive) return;
		InGameGUIManager gui = Singleton<InGameGUIManager>.Instance;
		GameManager.GameStatusNum status = Singleton<GameManager>.Instance.GameStatus;
		if (status == GameManager.GameStatusNum.Mission || status == GameManager.GameStatusNum.VS)
		{
			// Passing true also finds the display while its object is inactive.
			TimeUpAlphaAnime timeUp = gui.GetComponentInChildren<TimeUpAlphaAnime>(true);
			if (timeUp) timeUp.gameObject.SetActive(true);
		}
		else
		{
			FishingEndGUI fishingEnd = gui.GetComponentInChildren<FishingEndGUI>(true);
			if (fishingEnd) fishingEnd.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 時間が進んでいるか（止めるとゲーム内時間が止まる）
	/// </summary>
	public bool IsTimeTimer
	{
		get { return mIsTimeTimer; }
		set { mIsTimeTimer = value; }
	}

	/// <summary>
	/// コンティニューしたか。タイムアップ後に立てると、その時一度だけ制限時間が延びる
	/// </summary>
	public bool IsContinue
	{
		get { return mIsContinue; }
		set
		{
			// Only the first true set after a time-up extends the limit. Setting it before
			// time-up, or a second time, records the flag without extending.
			if (value && !mIsContinue && mIsTimeUp)
			{
				bool free = Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing;
				// Free fishing adds 60 minutes and other modes add 30, so a continued 120-minute
				// mission becomes 150.
				mLimitTime += free ? ExtensionTimeFree : ExtensionTime;
				mIsTimeUp = false;
			}
			mIsContinue = value;
		}
	}

	/// <summary>
	/// 経過時間（分）
	/// </summary>
	public float getGameTime()
	{
		return mGameTime;
	}

	/// <summary>
	/// 今の時刻の分（0～60未満）
	/// </summary>
	public float getTimesCountTimer()
	{
		// Example: a 5:45 start with 30 minutes elapsed gives (45 + 30) % 60 = 15.
		return (mStartMinute + mGameTime) % Hour;
	}

	/// <summary>
	/// 今の時刻（時）
	/// </summary>
	public int AfterTime
	{
		// The same example gives 5 + (int)(75 / 60) = 6, so the clock reads 6:15.
		get { return mStartHour + (int)((mStartMinute + mGameTime) / Hour); }
	}

	/// <summary>
	/// 今の時刻の時間番号（5時が 0）
	/// </summary>
	public int getTimeIndex()
	{
		// 6 o'clock gives 1, and times before 5 give negative indices.
		return AfterTime - FirstHour;
	}

	/// <summary>
	/// ミッション開始のフェードイン完了（InGameGUIManager が止めた自分を戻して開始ポップアップを出す）
	/// </summary>
	private void CompleteFadeIne_EffectExtra()
	{
		InGameGUIManager gui = Singleton<InGameGUIManager>.Instance;
		gui.gameObject.SetActive(true);
		gui.GameStartFadeInComp();
	}
}
