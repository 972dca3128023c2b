/*
 * Keeps session state for the whole app in a singleton that survives scene loads and fronts the
 * SaveData store; most properties are thin wrappers over _SaveData. Awake loads the save and the
 * static tables. Scene changes run through LoadNextScene, a fade, CompleteFadeOut and an async
 * load. In VS missions and tournaments the checkClear methods sort per-character scores into
 * m_MissionRanking, which the ranking getters and getFishLogStatus then read. Season, weather,
 * water temperature and the time window come from the free-fishing, mission or tournament info
 * that GameStatus selects, so both must be set before a game scene asks for them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Awake keeps only the instance that Singleton reports and destroys any other, so the rest of the
/// game reaches this object through Singleton&lt;GameManager&gt;.Instance.
/// </summary>
public class GameManager : Singleton<GameManager> {

	/// <summary>
	/// The current play mode. FreeFishing, Mission, VS and Tournament decide which info struct the
	/// condition getters, the ranking code and the reward handlers read.
	/// </summary>
	public enum GameStatusNum {
		Title,
		MainMenu,
		FreeFishing,
		Mission,
		VS,
		Event,
		Tournament,
		Ranking,
		Shop,
		Option,
		Tutorial,
		Preview,
	};
	
	/// <summary>
	/// Also serves as the character index in the ranking arrays: 0 is the player, 1 the first NPC
	/// and 2 the second NPC. num (3) sizes m_MissionRanking and m_MissionRankingOld.
	/// </summary>
	public enum missionCharacterNum{
		plearRankNum,
		npcRankNum1,
		npcRankNum2,
		num,
	};
	
	/// <summary>
	/// Ranks are listed in ascending order of unlock. AddPlayerExp and updateRank index
	/// mPlayerRankStatus with these values and keep the highest rank whose ReleaseLv has been
	/// reached, so a new rank must go in order and before num.
	/// </summary>
	public enum PlayerRankNum{
		Beginner,
		Amateur,
		Veteran,
		Expert,
		Master,
		Champio,
		
		num,
	};
	
	/// <summary>
	/// Num sizes mShopScrollBarPosY, so every value here is also an index into that array.
	/// </summary>
	public enum ShopNum {
		Item,
		Boat,
		Lure,
		Face,
		Clothes,
		Num
	}
	
	/// <summary>
	/// Num sizes mTitleShopScrollBarPosY; the values index it.
	/// </summary>
	public enum TitleShopNum {
		Face,
		Clothes,
		Num
	}

	/// <summary>
	/// Num sizes mSettingViewScrollBarPosY, and mSettingViewNum starts at Item.
	/// </summary>
	public enum SettingView {
		Item,
		Boat,
		Lure,
		Num
	}
	
	/// <summary>
	/// None is -1, so the real seasons start at 0. Random comes after the four seasons, which lets
	/// getSeason loop i from 0 up to (int)Random - 1 when it picks one.
	/// </summary>
	public enum Season {
		None = -1,
		Spring,
		Summer,
		Autumn,
		Winter,
		Random,
		Num
	}
	
	/// <summary>
	/// As with Season, Random follows the concrete values, and getWaterTemperatureType loops up to
	/// it when it resolves a random choice.
	/// </summary>
	public enum WaterTemperatureType {
		None = -1,
		Warm,
		Common,
		Cold,
		Random,
		
		Num
	}
	
	/// <summary>
	/// getWeather resolves Random to Sunny or Cloudiness only. The debug override accepts just the
	/// three concrete values and ignores None and Random.
	/// </summary>
	public enum Weather {
		None = -1,
		Sunny,
		Cloudiness,
		Rainy,
		Random,
		
		Num
	}
	
	public enum TimeZone {
		None = -1,
		EarlyMorning,
		Morning,
		Noon,
		Evening,
		Random,
		
	}
	
	/// <summary>
	/// Start-time presets. GameSceneStartInit turns each one into a fixed start hour and end hour
	/// for free fishing.
	/// </summary>
	public enum TimeStatus {
		Morning,
		Noon,
		Evening,
		Night,
	}

	/// <summary>
	/// Free-fishing quest stages read by setQuestFish. Complete makes that method return without
	/// recording anything.
	/// </summary>
	public enum FreeQuestConditions {
		AllKinds,
		BigSize,
		MonsterSize,
		Complete,
		
	}

	//@追加
	public enum DebugLanguageType {
		Japanese,
		English
	}
	
	// ミッションの条件
	public enum ConditionType {
		/// <summary>
		/// Values count up from 0 in this order, so VS_FishNum is 7 and VS_SpeedFishingLength is
		/// 12. InfiniteTimeMissionMask and CommonVSMissionMask shift 1 by these values, so
		/// reordering or inserting members changes both masks.
		/// </summary>
		Solo_FishNum = 0,			// 釣った魚の数
		Solo_FishNumKide,			// 指定魚を釣った数
		Solo_FishTotalWeigtht,		// 釣った魚の総重量
		Solo_FishWeigthtThatsAll,	// ★3になる総重量
		Solo_FishSize,				// 指定魚の最大サイズ
		Solo_FishSizeType,			// 伸びる魚の最大サイズ
		BossMission,				// 高難度ミッション

		VS_FishNum,					// 釣った魚の数
		VS_MaxWeight,				// 指定魚の最大重量
		VS_MaxLength,				// 指定魚の最大サイズ
		VS_SpeedFishingNum,			// 指定時間での釣った魚の数
		VS_SpeedFishingWeight,		// 指定時間での指定魚の最大重量
		VS_SpeedFishingLength,		// 指定時間での指定魚の最大サイズ
	};

	public enum LureConditionType {
		Top,
		Shallow,
		Middle,
		Deep,
		Bottom,
		ALL,
	}
	
	// デフォルトステージ
	public enum CourseType {
		/// <summary>
		/// None (-1) means no stage and is the first value of mPreCourseType. HR_00 to HR_09 index
		/// the per-course tables in MapExcelData and m_MissionInfoRelease, and Num sizes the rows
		/// of mPointMissionNumMemory.
		/// </summary>
		None = -1,
		
		HR_00 = 0,
		HR_01,
		HR_02,
		HR_03,
		HR_04,
		HR_05,
		HR_06,
		HR_07,
		HR_08,
		HR_09,
		
		Num
	};
	
	/// <summary>
	/// UpdateMissionRanking and getFishLogStatus only compute VS results when info.missionType is
	/// VS_Mission.
	/// </summary>
	public enum MissionType {
		Solo_Mission,
		VS_Mission,
	};
	
	/// <summary>
	/// Each value selects one branch in checkReleaseCourseCore and in its VS twin. NoneRelease
	/// unlocks the entry with no condition.
	/// </summary>
	public enum MissionReleaseType {
		NoneRelease,
		
		LvRelease,
		StarRelease,
		CrearNumRelease,
		ReleaseNumRelease,
		MissionNumRelease,
		
		MissionCompoundingRelease,
		
		Num,
	};

	public enum EventRewardState {
		NoJoiningEvent,		//イベント掲載前or非参加
		JoiningEvent,		//イベントに参加中
		RewardReceive,		//イベント終了報酬のみ受け取ってない
		GetReward,			//イベント終了報酬受け取り済み
	};

	/// <summary>
	/// CurrentEvent computes an event as EventGroupMaxTbl[group] plus an offset within the group.
	/// The order of these members therefore decides which events share a group and must match those
	/// Bass3Define tables.
	/// </summary>
	public enum EventType {
		MissionClearChallenge,
		VSMissionChallenge,
		MissionEvaluationChallenge,
		
		MonsterFishParty,
		BigFishParty,
		
		CumulativeNumAnimals,
		BassHunter,
		LargeMouthBassHunter,
		PikeHunter,
		AcquisitionCoinRace,
		
		BluegillHunter,
		CrappieHunter,
		TilapiaHunter,
		HereticalDoctrineHunter,
		BingoSheet,
		
		BigFishContest,
		HeavyFishContest,
	};

	//魚の条件種類
	public enum FishConditionType {
		And,	// and条件項目
		Or,		// or条件項目
		Null,	// 無項目
		Num
	}

	/// <summary>
	/// UpdateMissionRanking sends FishNum to checkClearFishNum, TotalWeight to checkClearFishWeight
	/// and MaxLength to checkClearFishLength.
	/// </summary>
	public enum TournamentConditionType {
		FishNum,
		TotalWeight,
		MaxLength,
	}

	/// <summary>
	/// Passed to addTrophyNum to choose which trophy counter goes up.
	/// </summary>
	public enum TrophyType {
		Gold,
		Silver,
		Boronze,
		Num
	}

	/// <summary>
	/// Serializable placement record: an actor number, X and Z coordinates and a Y rotation. It
	/// holds no Y position.
	/// </summary>
	[Serializable]
	public struct NPCInformation
	{
		[SerializeField]
		public int npcActorNum;
		[SerializeField]
		public float postionNumX;
		[SerializeField]
		public float postionNumZ;
		[SerializeField]
		public float rotationY;
	}

	#region 定数

	/// <summary>
	/// Length of the tournament condition cycle: SetTournamentInfo picks entry (day + index) % 29.
	/// </summary>
	private const int TournamentInfoNum = 29;
	/// <summary>
	/// Modulus in SetTournamentData. It is also the number of entries scanned by the mission
	/// release check, AddPlayerExp and DebugGetTackle.
	/// </summary>
	private const int TournamentMaxNum = 10;
	public const int GetFishFlagNum = 8;
	public const int m_missionCharacterNum = 1;
	public const double AppVersion = 0d;
	/// <summary>
	/// Upper bound for both Money and CoinGetCount in AddPlayerMoney.
	/// </summary>
	public const int MaxMoney = 999999;
	/// <summary>
	/// Level cap at which AddPlayerExp stops levelling. getWaterTemperatureType also uses it as the
	/// exclusive bound of its random draw.
	/// </summary>
	public const int MaxPlayerLV = 99;
	/// <summary>
	/// Base margin in reference-resolution pixels; getScrollViewPosMargin scales it by screen
	/// height.
	/// </summary>
	private const float ScrollPosPosMargin = 15f;

	public readonly int[,] GetFishFlgData = new int[,] {
		{5, 18, 12, 8, 31},
		{5, 18, 12, 8, 31},
		{5, 18, 12, 8, 31},
		{5, 18, 12, 8, 31},
		{5, 18, 12, 8, 31},
		{5, 18, 12, 8, 31},
		{5, 18, 12, 8, 31},
		{5, 18, 12, 8, 31},
		{5, 18, 12, 8, 31},
		{5, 18, 12, 8, 31},
	};

	#endregion

	#region 起動処理

	/// <summary>
	/// Runs once per instance. A duplicate that arrives with a later scene destroys itself and
	/// returns before touching any state, so only the first instance loads data.
	/// </summary>
	private void Awake() {
		if (Singleton<GameManager>.Instance == this) {
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
			return;
		}

		// Fixes the frame rate and clears any pause left in Time.timeScale before scenes start
		// updating.
		Application.targetFrameRate = 30;
		Time.timeScale = 1f;

		for (int i = 0; i < mWeeklyFishDataUpdateFlag.Length; i++) {
			mWeeklyFishDataUpdateFlag[i] = false;
		}

		// The map table must exist before Load and before any later SetmissionInfo, GetMissionInfo
		// or getVsPoint call, because all of them index it.
		m_MapExcelData = Resources.Load("Data/MapInfo") as MapExcelData;

		// Load fills _SaveData first, because NowVersionCheck and the cloud calls that follow read
		// the loaded values.
		Load();
		NowVersionCheck();

		// Cloud setup runs in this order: copy local data into the cloud container, mark it for
		// saving, then connect.
		_SaveData.SetCloudData();
		_SaveData.CloudDataSaveSet();
		_SaveData.CloudDataConnect();

		// Saved volumes are integers from 0 to 100; dividing by 100f gives the 0 to 1 range the
		// sound manager takes, so 80 becomes 0.8.
		Singleton<SoundManager>.Instance.BGMVolume = _SaveData.systemData.BGMVolume / 100f;
		Singleton<SoundManager>.Instance.SEVolume = _SaveData.systemData.SEVolume / 100f;

		// The starting scene must hold an object named GUICamera with a Camera component.
		// OnLevelWasLoaded repeats this lookup for every later scene.
		m_GUICamera = GameObject.Find("GUICamera").GetComponent<Camera>();

		m_LocalizeInfo = Resources.Load("Data/LocalizeInfo") as LocalizeInfoData;

		// The tackle and rank tables are copied into arrays held here and the asset reference is
		// dropped. AddPlayerExp, DebugGetTackle and updateRank read the copies.
		PlayerInfoData playerInfo = Resources.Load("Data/PlayerInfo") as PlayerInfoData;
		mTackleStatus = new TackleStatus[playerInfo.TackleStatus.Length];
		playerInfo.TackleStatus.CopyTo(mTackleStatus, 0);
		mPlayerRankStatus = new PlayerRank[playerInfo.PlayerRank.Length];
		playerInfo.PlayerRank.CopyTo(mPlayerRankStatus, 0);
		playerInfo = null;

		// When Application.genuine reports a modified build, the save is marked through
		// IsInjustice.
		if (!Application.genuine) {
			_SaveData.systemData.IsInjustice = true;
		}
		if (Application.genuineCheckAvailable) {
			_SaveData.systemData.IsInjustice = true;
		}
	}

	/// <summary>
	/// The three score lists are created here, after Awake, so the checkClear methods and
	/// InitRankArray must not run before Start. The lists are reused from then on and only cleared.
	/// </summary>
	private void Start() {
		IsPause = false;
		mMissionFishNum = new List<MissionFishNum>();
		mMissionFishWeight = new List<MissionFishWeight>();
		mMissionFishLength = new List<MissionFishLength>();
	}

	// アプリのバージョンが変わっていたら保存する
	private void NowVersionCheck() {
		// Packs major.minor.patch into one integer as major*10000 + minor*100 + patch, so "1.4.2"
		// gives 10402. Minor and patch must stay below 100 for the values to stay distinct. A
		// version string with fewer than three parts, or a part that is not a number, makes this
		// throw.
		string[] versions = Application.version.Split('.');
		int version = int.Parse(versions[0]) * 10000;
		version += int.Parse(versions[1]) * 100;
		version += int.Parse(versions[2]);
		// Saves only when the stored number differs, so each version change is written once.
		if (version != _SaveData.systemData.ApplyVersion) {
			_SaveData.systemData.ApplyVersion = version;
			Save();
		}
	}

	/// <summary>
	/// Unity calls this with true when the app goes to the background and with false when it comes
	/// back; both cases save.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus) {
		Save();
	}

	/// <summary>
	/// Editor-only hook: changing an inspector value restores normal time unless the game is paused
	/// through IsPause.
	/// </summary>
	private void OnValidate() {
		if (!mIsPause) {
			Time.timeScale = 1f;
		}
	}

	#endregion

	#region シーン遷移

	private bool mIsPause;

	/// <summary>
	/// Pausing sets Time.timeScale to 0, which also stalls coroutines that wait with
	/// WaitForSeconds; unpausing restores 1.
	/// </summary>
	public bool IsPause {
		get { return mIsPause; }
		set {
			mIsPause = value;
			Time.timeScale = value ? 0f : 1f;
		}
	}

	/// <summary>
	/// Target scene read by LoadNextSceneName. LoadNextScene and LoadNextTournamentScene set it
	/// before fading.
	/// </summary>
	private string mNextSceneName;

	public string NextSceneName {
		get { return mNextSceneName; }
		set { mNextSceneName = value; }
	}

	/// <summary>
	/// The menu checks below compare the active scene name with fixed strings, so a renamed scene
	/// must be updated here and in the load calls.
	/// </summary>
	public string getCurrentScene() {
		string sceneName = SceneManager.GetActiveScene().name;
		return sceneName;
	}

	public bool getCurrentMenuScene() {
		bool isMenu = false;
		string sceneName = SceneManager.GetActiveScene().name;
		if (sceneName == "MainMenu" || sceneName == "Shop" || sceneName == "Title") {
			isMenu = true;
		}
		return isMenu;
	}

	public bool getCurrentMenuShopScene() {
		bool isShop = false;
		string sceneName = SceneManager.GetActiveScene().name;
		if (sceneName == "Shop") {
			isShop = true;
		}
		return isShop;
	}

	public bool getCurrentMenuMainTitleScene() {
		bool isMainTitle = false;
		string sceneName = SceneManager.GetActiveScene().name;
		if (sceneName == "MainMenu" || sceneName == "Title") {
			isMainTitle = true;
		}
		return isMainTitle;
	}

	/// <summary>
	/// Fade calls this by name when the fade-out started in LoadNextScene ends. Unpausing comes
	/// first because the load coroutine waits with WaitForSeconds, which would not finish at
	/// timeScale 0. All iTween animations are stopped so none outlive the old scene.
	/// </summary>
	public void CompleteFadeOut() {
		IsPause = false;
		iTween.Stop();
		// Started by its string name, so renaming LoadNextSceneName breaks this call without a
		// compile error.
		StartCoroutine("LoadNextSceneName");
		// IsInGameFlag holds one value while the scene loads and LoadNextSceneName flips it once
		// the new scene may activate. For MainMenu, StageSelect and Shop it reads true while
		// loading and false afterwards.
		if (NextSceneName == "MainMenu" || NextSceneName == "StageSelect" || NextSceneName == "Shop") {
			IsInGameFlag = true;
		} else {
			IsInGameFlag = false;
		}
		// Raises the NCMBEventManager load counter by one for this scene change.
		Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_Load(1);
		Singleton<DebugManager>.Instance.DebugLog("LoadNextScene:" + NextSceneName);
	}

	/// <summary>
	/// Loads NextSceneName in the background with activation held back. Unity stops progress at 0.9
	/// in that state, so the loop waits for 0.9, then one more second, before letting the scene
	/// switch.
	/// </summary>
	private IEnumerator LoadNextSceneName() {
		AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(NextSceneName);
		asyncOperation.allowSceneActivation = false;
		while (asyncOperation.progress < 0.9f && !asyncOperation.isDone) {
			Singleton<DebugManager>.Instance.DebugLog(asyncOperation.progress);
			yield return new WaitForEndOfFrame();
		}
		Singleton<DebugManager>.Instance.DebugLog("Scene Loaded");
		// This is a scaled-time wait, which is why CompleteFadeOut and LoadTournamentScene unpause
		// before starting the coroutine.
		yield return new WaitForSeconds(1f);
		asyncOperation.allowSceneActivation = true;
		// Final value after the switch: false for MainMenu, StageSelect and Shop, true for any
		// other destination.
		if (NextSceneName == "MainMenu" || NextSceneName == "StageSelect" || NextSceneName == "Shop") {
			IsInGameFlag = false;
		} else {
			IsInGameFlag = true;
		}
	}

	/// <summary>
	/// Mission info is read from the current course and MissionNum, so both must be set first.
	/// Weekly-fish flags are cleared and error messages muted before the fade to Demo.
	/// </summary>
	public void LoadDemoScene() {
		SetmissionInfo();
		InitWeeklyFishDataUpdateFlag();
		mDrawErrorMessageFlag = false;
		Singleton<GameManager>.Instance.LoadNextScene("Demo");
	}

	/// <summary>
	/// Prepares one fishing run. VS loads the VS info, Mission loads the mission info and free
	/// fishing sets the keeper size to 0. Every mode then resets the per-run counters and flags
	/// before the fade to Game.
	/// </summary>
	public void LoadGameScene() {
		if ((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			|| (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)) {
			if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS) SetVSInfo(); else SetmissionInfo();
		} else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing) {
			// Free fishing uses 0. SetTournamentData sets a table value for tournaments, and the
			// field starts at -1 before either runs.
			mKeeperSize = 0f;
		}

		InitFishSizeNum();
		StageFishNum();
		PositionType();
		InitOverKeeperSizeNum();
		InitOverWeightNum();
		// Per-run results are cleared so nothing from the previous run is carried into the new
		// one.
		mClearStarNum = 0;
		mIsFishingSendProfileData = false;
		mIsTimeUpFlag = false;
		Singleton<NCMBEventManager>.Instance.IsSendFlagInit();

		// An interstitial closed earlier triggers a new request here, and a reward ad is requested
		// when AdmobRewardManager asks for one.
		if (Singleton<GameManager>.Instance.CloseInterstitial) {
			Singleton<GameManager>.Instance.CloseInterstitial = false;
			AdMobInterstitialManager.Instance.requestInterstitial();
		}
		if (AdmobRewardManager.Instance.IsAdRequest) {
			AdmobRewardManager.Instance.RequestAd();
		}
		Singleton<GameManager>.Instance.LoadNextScene("Game");
	}

	/// <summary>
	/// Leaving a run: refreshes server time when flagged or in debug mode, clears the ranking state
	/// and sends the flagged weekly fish records. If a profile send was requested during the run it
	/// is sent once, and then the game fades to MainMenu.
	/// </summary>
	public void LoadGameToTitle() {
		if (Singleton<GameManager>.Instance.IsGetNiftyTimeFlag || Singleton<DebugManager>.Instance.DebugParams.IsDebugMode) {
			Singleton<NCMBEventManager>.Instance.GetNiftyTime();
		}
		Singleton<InGameGUIManager>.Instance.RetrieveGUIDrawFlag = false;
		// InitRankArray also empties the score lists, so the next VS or tournament run rebuilds
		// them from scratch in the checkClear methods.
		InitRankArray();
		SendWeeklyFishData();
		if (mIsFishingSendProfileData) {
			Singleton<NCMBEventManager>.Instance.SetProfileData(false);
			mIsFishingSendProfileData = false;
		}
		if (AdmobRewardManager.Instance.IsAdRequest) {
			AdmobRewardManager.Instance.RequestAd();
		}
		Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
	}

	/// <summary>
	/// Unlike LoadDemoScene this fades through LoadNextTournamentScene, whose callback only sets
	/// LoadNpcDataFadeOutFlag. The scene load itself starts when LoadTournamentScene is called.
	/// </summary>
	public void LoadGameTournamentScene() {
		InitWeeklyFishDataUpdateFlag();
		mDrawErrorMessageFlag = false;
		Singleton<GameManager>.Instance.LoadNextTournamentScene("Demo");
	}

	#endregion

	#region ミッション内のランキング結果

	/// <summary>
	/// Returns the live ranking array, which maps position to character index. Any slot still -1
	/// within the active count is first set to its own position: the count is the NPC count plus
	/// the player in missions, or NpcMaxNum plus one elsewhere. With no results yet the order is
	/// therefore player, NPC A, NPC B.
	/// </summary>
	public int[] getRanking() {
		
		if ((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			|| (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)) {
			
			MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
			
			// The bound is the NPC count plus one and must stay within the array length of 3.
			for(int i = 0 ; i < info.npcDataNum.Length + 1 ;i++) {
				if(m_MissionRanking[i] == -1) {
					m_MissionRanking[i] = i;
				}
			}
		} else {
			for(int i = 0 ; i < Bass3Define.NpcMaxNum + 1 ;i++) {
				if(m_MissionRanking[i] == -1) {
					m_MissionRanking[i] = i;
				}
			}
		}
		return m_MissionRanking;
	}
	
	/// <summary>
	/// Applies the same filling as getRanking, then returns the single position index, which must
	/// be within the array.
	/// </summary>
	public int getRanking(int index) {
		if ((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			|| (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)) {
			MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
			for(int i = 0 ; i < info.npcDataNum.Length + 1 ;i++) {
				if(m_MissionRanking[i] == -1) {
					m_MissionRanking[i] = i;
				}
			}
		} else {
			for(int i = 0 ; i < Bass3Define.NpcMaxNum + 1 ;i++) {
				if(m_MissionRanking[i] == -1) {
					m_MissionRanking[i] = i;
				}
			}
		}
		return m_MissionRanking[index];
	}
	
	//指定した順位にいるキャラクターのインデクスを返す
	public int getCharacterRanking(int index) {
		// Searches for the slot whose stored character index equals index and returns that slot,
		// which is the character's ranking position. For ranking {1, 0, 2}, index 0 returns 1.
		// Empty slots are filled on the way as in getRanking; if nothing matches it logs and
		// returns 0.
		if ((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			|| (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)) {
			
			MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
			
			for(int i = 0 ; i < info.npcDataNum.Length + 1 ;i++) {
				if(m_MissionRanking[i] == -1) {
					m_MissionRanking[i] = i;
				}
				if(m_MissionRanking[i] == index) {
					return i;
				}
			}
		} else {
			for(int i = 0 ; i < Bass3Define.NpcMaxNum + 1 ;i++) {
				if(m_MissionRanking[i] == -1) {
					m_MissionRanking[i] = i;
				}
				if(m_MissionRanking[i] == index) {
					return i;
				}
			}
		}
		Singleton<DebugManager>.Instance.DebugLog("getCharacterRanking");
		return 0;
	}
	
	/// <summary>
	/// Same filling as getRanking, but on m_MissionRankingOld, which UpdateMissionRanking copies
	/// from the live array before recomputing it.
	/// </summary>
	public int[] getRankingOld() {
		if ((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			|| (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)) {
			
			MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
			
			for(int i = 0 ; i < info.npcDataNum.Length + 1 ;i++) {
				if(m_MissionRankingOld[i] == -1) {
					m_MissionRankingOld[i] = i;
				}
			}
		} else {
			for(int i = 0 ; i < Bass3Define.NpcMaxNum + 1 ;i++) {
				if(m_MissionRankingOld[i] == -1) {
					m_MissionRankingOld[i] = i;
				}
			}
		}
		return m_MissionRankingOld;
	}
	
	public int getRankingOld(int index) {
		if ((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			|| (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)) {
			MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
			for(int i = 0 ; i < info.npcDataNum.Length + 1 ;i++) {
				if(m_MissionRankingOld[i] == -1) {
					m_MissionRankingOld[i] = i;
				}
			}
		} else {
			for(int i = 0 ; i < Bass3Define.NpcMaxNum + 1 ;i++) {
				if(m_MissionRankingOld[i] == -1) {
					m_MissionRankingOld[i] = i;
				}
			}
		}
		return m_MissionRankingOld[index];
	}
	
	// 順位情報を初期化
	public void InitRankArray() {
		// Clears all three slots of both ranking arrays to -1 and empties the three score lists;
		// LoadGameToTitle calls this when a run ends.
		for (int i = 0 ; i < (int)missionCharacterNum.num ; i++) {
			m_MissionRanking[i] = -1;
			m_MissionRankingOld[i] = -1;
		}
		mMissionFishNum.Clear();
		mMissionFishWeight.Clear();
		mMissionFishLength.Clear();
	}
	
	// 順位情報を初期化
	public void InitRanking() {
		// Resets only slot 0 of both arrays, plus the tournament NPC ids and the NPC replay count;
		// slots 1 and 2 keep their values.
		for (int i = 0 ; i < 1 ; i++) {
			m_MissionRanking[i] = -1;
			m_MissionRankingOld[i] = -1;
		}
		Singleton<GameManager>.Instance.NpcAId = -1;
		Singleton<GameManager>.Instance.NpcBId = -1;
		TournamentReplayDataNumNpc = 0;
	}
	
	// 順位情報を更新
	public bool UpdateMissionRanking() {
		// Recomputes the ranking and reports whether the player has cleared. VS missions and
		// tournaments pick a checkClear variant by condition. When the first target is
		// FishType.Any the unfiltered totals are used, otherwise only the listed fish types. Solo
		// missions copy slot 0 and return false, and other modes return false without touching the
		// arrays.
		if ((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			|| (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)) {
			
			MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
			
			// Only slot 0 is copied, so the old array records which character led before this
			// update.
			for(int i = 0 ; i < 1; i++) {
				m_MissionRankingOld[i] = m_MissionRanking[i];
			}
			if( info.missionType == GameManager.MissionType.VS_Mission ) {

				// The NPC count decides whether the score list gets one or two NPC rows.
				int missionNum = info.npcDataNum.Length;
				bool isClear = false;
				
				// 制限を全ての魚種にしている場合
				if(info.targetFishName[0] == FishManager.FishType.Any) {
					
					switch(info.conditionType) {
					case GameManager.ConditionType.VS_FishNum:
					case GameManager.ConditionType.VS_SpeedFishingNum:
						isClear = checkClearFishNum(missionNum);
						break;
					case GameManager.ConditionType.VS_MaxWeight:
					case GameManager.ConditionType.VS_SpeedFishingWeight:
						isClear = checkClearFishWeight(missionNum);
						break;
					case GameManager.ConditionType.VS_MaxLength:
					case GameManager.ConditionType.VS_SpeedFishingLength:
						isClear = checkClearFishLength(missionNum);
						break;
					}
					
				} else {
					
					switch(info.conditionType) {
					case GameManager.ConditionType.VS_FishNum:
					case GameManager.ConditionType.VS_SpeedFishingNum:
						isClear = checkClearFishNum(missionNum, info.targetFishName);
						break;
					case GameManager.ConditionType.VS_MaxWeight:
					case GameManager.ConditionType.VS_SpeedFishingWeight:
						isClear = checkClearFishWeight(missionNum, info.targetFishName);
						break;
					case GameManager.ConditionType.VS_MaxLength:
					case GameManager.ConditionType.VS_SpeedFishingLength:
						isClear = checkClearFishLength(missionNum, info.targetFishName);
						break;
					}
				}
				return isClear;
			}
		} else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament) {
			for (int i = 0; i < 1; i++) {
				m_MissionRankingOld[i] = m_MissionRanking[i];
			}
			// Tournaments use the fixed NpcMaxNum instead of a per-mission NPC list.
			int missionNum = Bass3Define.NpcMaxNum;
			bool isClear = false;
			
			TournamentDataTbl.TournamentData missionInfo;
			
			missionInfo = Singleton<GameManager>.Instance.GetTournamentData;
			
			// 制限を全ての魚種にしている場合
			if(missionInfo.target[0] == FishManager.FishType.Any) {
				
				switch(missionInfo.condition) {
				case GameManager.TournamentConditionType.FishNum:
					isClear = checkClearFishNum(missionNum);
					break;
				case GameManager.TournamentConditionType.TotalWeight:
					isClear = checkClearFishWeight(missionNum);
					break;
				case GameManager.TournamentConditionType.MaxLength:
					isClear = checkClearFishLength(missionNum);
					break;
				}
				
			} else {
				
				switch(missionInfo.condition) {
				case GameManager.TournamentConditionType.FishNum:
					isClear = checkClearFishNum(missionNum, missionInfo.target);
					break;
				case GameManager.TournamentConditionType.TotalWeight:
					isClear = checkClearFishWeight(missionNum, missionInfo.target);
					break;
				case GameManager.TournamentConditionType.MaxLength:
					isClear = checkClearFishLength(missionNum, missionInfo.target);
					break;
				}
			}
			
			return isClear;
		}
		
		return false;	
	}
	
	/// <summary>
	/// Ascending comparer: orders by fish count, then by weight when counts are equal. Callers
	/// reverse the sorted list to get descending order.
	/// </summary>
	private static int SortFishNum(MissionFishNum a, MissionFishNum b)
	{
		if ( a.fishNum > b.fishNum ) return 1;
		if ( a.fishNum < b.fishNum ) return -1;
		if ( a.fishNum == b.fishNum ) {
			if ( a.weight > b.weight ) return 1;
			if ( a.weight < b.weight ) return -1;
			return 0;
		}

		return 0;
	}
	
	/// <summary>
	/// Score rows for count ranking. Created in Start, cleared by InitRankArray and reused between
	/// updates so the rows keep their character indices.
	/// </summary>
	private List<MissionFishNum> mMissionFishNum;
	
	/// <summary>
	/// The first call after a clear builds one row per character: the player, NPC A and, unless
	/// npcNum is 1, NPC B. Later calls update the rows in place by index. After a descending sort
	/// the indices go into m_MissionRanking. The player clears when first with a strictly higher
	/// count, or when tied on count with at least the runner-up's weight.
	/// </summary>
	private bool checkClearFishNum(int npcNum) {
		
		if(mMissionFishNum !=null && mMissionFishNum.Count == 0){
			
			GameManager.MissionFishNum playerInfo = new GameManager.MissionFishNum();
			GameManager.MissionFishNum npcInfoA = new GameManager.MissionFishNum();
			GameManager.MissionFishNum npcInfoB = new GameManager.MissionFishNum();
			
			if(npcNum == 1 ) {
				
				playerInfo.index = (int)missionCharacterNum.plearRankNum;
				playerInfo.fishNum = Singleton<PlayerManager>.Instance.getFishNum();
				playerInfo.weight = Singleton<PlayerManager>.Instance.getTotalWeight();
				mMissionFishNum.Add(playerInfo);
				
				npcInfoA.index = (int)missionCharacterNum.npcRankNum1;
				npcInfoA.fishNum = Singleton<NPCManager>.Instance.getFishNum(0);
				npcInfoA.weight = Singleton<NPCManager>.Instance.getTotalWeight(0);
				mMissionFishNum.Add(npcInfoA);
				
			} else {
				
				playerInfo.index = (int)missionCharacterNum.plearRankNum;
				playerInfo.fishNum = Singleton<PlayerManager>.Instance.getFishNum();
				playerInfo.weight = Singleton<PlayerManager>.Instance.getTotalWeight();
				mMissionFishNum.Add(playerInfo);
				
				npcInfoA.index = (int)missionCharacterNum.npcRankNum1;
				npcInfoA.fishNum = Singleton<NPCManager>.Instance.getFishNum(0);
				npcInfoA.weight = Singleton<NPCManager>.Instance.getTotalWeight(0);
				mMissionFishNum.Add(npcInfoA);
				
				npcInfoB.index = (int)missionCharacterNum.npcRankNum2;
				npcInfoB.fishNum = Singleton<NPCManager>.Instance.getFishNum(1);
				npcInfoB.weight = Singleton<NPCManager>.Instance.getTotalWeight(1);
				mMissionFishNum.Add(npcInfoB);
			}
			
		} else {
			for( int i = 0 ; i < mMissionFishNum.Count ; i++ ) {
				if( mMissionFishNum[i].index == (int)missionCharacterNum.plearRankNum ) {
					mMissionFishNum[i].fishNum = Singleton<PlayerManager>.Instance.getFishNum();
					mMissionFishNum[i].weight = Singleton<PlayerManager>.Instance.getTotalWeight();
				} else if( mMissionFishNum[i].index == (int)missionCharacterNum.npcRankNum1 ) {
					mMissionFishNum[i].fishNum = Singleton<NPCManager>.Instance.getFishNum(0);
					mMissionFishNum[i].weight = Singleton<NPCManager>.Instance.getTotalWeight(0);
				}else if( mMissionFishNum[i].index == (int)missionCharacterNum.npcRankNum2 ) {
					mMissionFishNum[i].fishNum = Singleton<NPCManager>.Instance.getFishNum(1);
					mMissionFishNum[i].weight = Singleton<NPCManager>.Instance.getTotalWeight(1);
				}
			}
		}
		
		// Sort is ascending and Reverse flips it, putting the highest count first. Player 4 fish,
		// NPC A 6 and NPC B 2 become A, player, B, so m_MissionRanking is {1, 0, 2} and the result
		// is false.
		mMissionFishNum.Sort(SortFishNum);
		mMissionFishNum.Reverse();
		
		for( int i = 0 ; i < mMissionFishNum.Count ; i++ ) {
			m_MissionRanking[i] = mMissionFishNum[i].index;
		}
		
		bool isResultDraw = false;
		// Draw case: the player leads, but the runner-up caught the same number. Player 5 fish at
		// 3.2 kg against an NPC's 5 fish at 2.8 kg is a draw won on weight, so the result is true.
		if ( m_MissionRanking[0] == 0 && mMissionFishNum[0].fishNum == mMissionFishNum[1].fishNum ) {
			isResultDraw = true;
		}
		
		if ( m_MissionRanking[0] == 0 && !isResultDraw ) {
			return true;
		} else if( isResultDraw ) {
			if(mMissionFishNum[0].weight >= mMissionFishNum[1].weight) {
				return true;
			} else {
				return false;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Same as the unfiltered version, but counts and weights come only from the fish types in
	/// fishType.
	/// </summary>
	private bool checkClearFishNum(int npcNum,FishManager.FishType[] fishType) {
		if(mMissionFishNum !=null && mMissionFishNum.Count == 0){
			
			GameManager.MissionFishNum playerInfo = new GameManager.MissionFishNum();
			GameManager.MissionFishNum npcInfoA = new GameManager.MissionFishNum();
			GameManager.MissionFishNum npcInfoB = new GameManager.MissionFishNum();
			
			if(npcNum == 1 ) {
				
				playerInfo.index = (int)missionCharacterNum.plearRankNum;
				playerInfo.fishNum = Singleton<PlayerManager>.Instance.getFishNum(fishType);
				playerInfo.weight = Singleton<PlayerManager>.Instance.getTotalWeight(fishType);
				mMissionFishNum.Add(playerInfo);
				
				npcInfoA.index = (int)missionCharacterNum.npcRankNum1;
				npcInfoA.fishNum = Singleton<NPCManager>.Instance.getFishNum(0,fishType);
				npcInfoA.weight = Singleton<NPCManager>.Instance.getTotalWeight(0,fishType);
				mMissionFishNum.Add(npcInfoA);
				
			} else {
				
				playerInfo.index = (int)missionCharacterNum.plearRankNum;
				playerInfo.fishNum = Singleton<PlayerManager>.Instance.getFishNum(fishType);
				playerInfo.weight = Singleton<PlayerManager>.Instance.getTotalWeight(fishType);
				mMissionFishNum.Add(playerInfo);
				
				npcInfoA.index = (int)missionCharacterNum.npcRankNum1;
				npcInfoA.fishNum = Singleton<NPCManager>.Instance.getFishNum(0,fishType);
				npcInfoA.weight = Singleton<NPCManager>.Instance.getTotalWeight(0,fishType);
				mMissionFishNum.Add(npcInfoA);
				
				npcInfoB.index = (int)missionCharacterNum.npcRankNum2;
				npcInfoB.fishNum = Singleton<NPCManager>.Instance.getFishNum(1,fishType);
				npcInfoB.weight = Singleton<NPCManager>.Instance.getTotalWeight(1,fishType);
				mMissionFishNum.Add(npcInfoB);
			}
			
		} else {
			for( int i = 0 ; i < mMissionFishNum.Count ; i++ ) {
				if( mMissionFishNum[i].index == (int)missionCharacterNum.plearRankNum ) {
					mMissionFishNum[i].fishNum = Singleton<PlayerManager>.Instance.getFishNum(fishType);
					mMissionFishNum[i].weight = Singleton<PlayerManager>.Instance.getTotalWeight(fishType);
				} else if( mMissionFishNum[i].index == (int)missionCharacterNum.npcRankNum1 ) {
					mMissionFishNum[i].fishNum = Singleton<NPCManager>.Instance.getFishNum(0,fishType);
					mMissionFishNum[i].weight = Singleton<NPCManager>.Instance.getTotalWeight(0,fishType);
				}else if( mMissionFishNum[i].index == (int)missionCharacterNum.npcRankNum2 ) {
					mMissionFishNum[i].fishNum = Singleton<NPCManager>.Instance.getFishNum(1,fishType);
					mMissionFishNum[i].weight = Singleton<NPCManager>.Instance.getTotalWeight(1,fishType);
				}
			}
		}
		mMissionFishNum.Sort(SortFishNum);
		mMissionFishNum.Reverse();
		
		for( int i = 0 ; i < mMissionFishNum.Count ; i++ ) {
			m_MissionRanking[i] = mMissionFishNum[i].index;
		}
		
		bool isResultDraw = false;
		if ( m_MissionRanking[0] == 0 && mMissionFishNum[0].fishNum == mMissionFishNum[1].fishNum ) {
			isResultDraw = true;
		}
		
		if ( m_MissionRanking[0] == 0 && !isResultDraw ) {
			return true;
		} else if( isResultDraw ) {
			if(mMissionFishNum[0].weight >= mMissionFishNum[1].weight){
				return true;
			} else {
				return false;
			}
		}
		
		return false;
		
	}
	
	/// <summary>
	/// Row in the count ranking; index is a missionCharacterNum value that is copied into
	/// m_MissionRanking after sorting. The row is a class, so the in-place updates in
	/// checkClearFishNum change the list entries directly.
	/// </summary>
	[System.Serializable]
	public class MissionFishNum
	{
		public int				index;					// 対象のキャラクターインデクス
		public int			fishNum;			// 釣った数
		public float			weight;					// 重さ
	}
	
	/// <summary>
	/// Score rows for weight ranking, with the same lifecycle as mMissionFishNum.
	/// </summary>
	List<MissionFishWeight> mMissionFishWeight;
	
	[System.Serializable]
	public class MissionFishWeight
	{
		public int		index;					// 対象のキャラクターインデクス
		public float 	totalWeight;			// 合計重量
		public float	maxWeight;				// 最大重量
	}
	
	/// <summary>
	/// Ascending by total weight, then by the heaviest single fish when totals are equal.
	/// </summary>
	private static int SortFishWeight(MissionFishWeight a, MissionFishWeight b)
	{
		if ( a.totalWeight > b.totalWeight ) return 1;
		if ( a.totalWeight < b.totalWeight ) return -1;
		if ( a.totalWeight == b.totalWeight ) {
			if ( a.maxWeight > b.maxWeight ) return 1;
			if ( a.maxWeight < b.maxWeight ) return -1;
			return 0;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Builds or refreshes rows like checkClearFishNum, ranks by total weight with max weight as
	/// tie-break, and writes the order into m_MissionRanking. The player clears only when first and
	/// the runner-up's total is different. Equal totals return false even when the max-weight
	/// tie-break put the player first.
	/// </summary>
	private bool checkClearFishWeight(int npcNum) {
		
		if(mMissionFishWeight !=null && mMissionFishWeight.Count == 0){
			
			GameManager.MissionFishWeight playerInfo = new GameManager.MissionFishWeight();
			GameManager.MissionFishWeight npcInfoA = new GameManager.MissionFishWeight();
			GameManager.MissionFishWeight npcInfoB = new GameManager.MissionFishWeight();
			
			if(npcNum == 1 ) {
				
				playerInfo.index = (int)missionCharacterNum.plearRankNum;
				playerInfo.totalWeight = Singleton<PlayerManager>.Instance.getTotalWeight();
				playerInfo.maxWeight = Singleton<PlayerManager>.Instance.getMaxWeight();
				mMissionFishWeight.Add(playerInfo);
				
				npcInfoA.index = (int)missionCharacterNum.npcRankNum1;
				npcInfoA.totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(0);
				npcInfoA.maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				mMissionFishWeight.Add(npcInfoA);
				
			} else {
				
				playerInfo.index = (int)missionCharacterNum.plearRankNum;
				playerInfo.totalWeight = Singleton<PlayerManager>.Instance.getTotalWeight();
				playerInfo.maxWeight = Singleton<PlayerManager>.Instance.getMaxWeight();
				mMissionFishWeight.Add(playerInfo);
				
				npcInfoA.index = (int)missionCharacterNum.npcRankNum1;
				npcInfoA.totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(0);
				npcInfoA.maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				mMissionFishWeight.Add(npcInfoA);
				
				npcInfoB.index = (int)missionCharacterNum.npcRankNum2;
				npcInfoB.totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(1);
				npcInfoB.maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(1);
				mMissionFishWeight.Add(npcInfoB);
			}
			
		} else {
			for( int i = 0 ; i < mMissionFishWeight.Count ; i++ ) {
				if( mMissionFishWeight[i].index == (int)missionCharacterNum.plearRankNum ) {
					mMissionFishWeight[i].totalWeight = Singleton<PlayerManager>.Instance.getTotalWeight();
					mMissionFishWeight[i].maxWeight = Singleton<PlayerManager>.Instance.getMaxWeight();
				} else if( mMissionFishWeight[i].index == (int)missionCharacterNum.npcRankNum1 ) {
					mMissionFishWeight[i].totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(0);
					mMissionFishWeight[i].maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				}else if( mMissionFishWeight[i].index == (int)missionCharacterNum.npcRankNum2 ) {
					mMissionFishWeight[i].totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(1);
					mMissionFishWeight[i].maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(1);
				}
			}
		}
		mMissionFishWeight.Sort(SortFishWeight);
		mMissionFishWeight.Reverse();
		
		for( int i = 0 ; i < mMissionFishWeight.Count ; i++ ) {
			m_MissionRanking[i] = mMissionFishWeight[i].index;
		}
		
		// Totals of 4.0 kg for the player and 4.0 kg for NPC A make a draw and the result is
		// false; 4.1 kg against 4.0 kg gives true.
		bool isResultDraw = false;
		if ( m_MissionRanking[0] == 0 && mMissionFishWeight[0].totalWeight == mMissionFishWeight[1].totalWeight ) {
			isResultDraw = true;
		} 
		
		if ( m_MissionRanking[0] == 0 && !isResultDraw ) {
			return true;
		}
		
		return false;
		
	}
	
	/// <summary>
	/// Same as the unfiltered weight check, limited to the fish types in fishType.
	/// </summary>
	private bool checkClearFishWeight(int npcNum,FishManager.FishType[] fishType) {
		
		if(mMissionFishWeight !=null && mMissionFishWeight.Count == 0){
			
			GameManager.MissionFishWeight playerInfo = new GameManager.MissionFishWeight();
			GameManager.MissionFishWeight npcInfoA = new GameManager.MissionFishWeight();
			GameManager.MissionFishWeight npcInfoB = new GameManager.MissionFishWeight();
			
			if(npcNum == 1 ) {
				
				playerInfo.index = (int)missionCharacterNum.plearRankNum;
				playerInfo.totalWeight = Singleton<PlayerManager>.Instance.getTotalWeight(fishType);
				playerInfo.maxWeight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				mMissionFishWeight.Add(playerInfo);
				
				npcInfoA.index = (int)missionCharacterNum.npcRankNum1;
				npcInfoA.totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(0,fishType);
				npcInfoA.maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(0,fishType);
				mMissionFishWeight.Add(npcInfoA);
				
			} else {
				
				playerInfo.index = (int)missionCharacterNum.plearRankNum;
				playerInfo.totalWeight = Singleton<PlayerManager>.Instance.getTotalWeight(fishType);
				playerInfo.maxWeight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				mMissionFishWeight.Add(playerInfo);
				
				npcInfoA.index = (int)missionCharacterNum.npcRankNum1;
				npcInfoA.totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(0,fishType);
				npcInfoA.maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(0,fishType);
				mMissionFishWeight.Add(npcInfoA);
				
				npcInfoB.index = (int)missionCharacterNum.npcRankNum2;
				npcInfoB.totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(1,fishType);
				npcInfoB.maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(1,fishType);
				mMissionFishWeight.Add(npcInfoB);
			}
			
		} else {
			for( int i = 0 ; i < mMissionFishWeight.Count ; i++ ) {
				if( mMissionFishWeight[i].index == (int)missionCharacterNum.plearRankNum ) {
					mMissionFishWeight[i].totalWeight = Singleton<PlayerManager>.Instance.getTotalWeight(fishType);
					mMissionFishWeight[i].maxWeight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				} else if( mMissionFishWeight[i].index == (int)missionCharacterNum.npcRankNum1 ) {
					mMissionFishWeight[i].totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(0,fishType);
					mMissionFishWeight[i].maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(0,fishType);
				}else if( mMissionFishWeight[i].index == (int)missionCharacterNum.npcRankNum2 ) {
					mMissionFishWeight[i].totalWeight = Singleton<NPCManager>.Instance.getTotalWeight(1,fishType);
					mMissionFishWeight[i].maxWeight = Singleton<NPCManager>.Instance.getMaxWeight(1,fishType);
				}
			}
		}
		mMissionFishWeight.Sort(SortFishWeight);
		mMissionFishWeight.Reverse();
		
		for( int i = 0 ; i < mMissionFishWeight.Count ; i++ ) {
			m_MissionRanking[i] = mMissionFishWeight[i].index;
		}
		
		bool isResultDraw = false;
		if ( m_MissionRanking[0] == 0 && mMissionFishWeight[0].totalWeight == mMissionFishWeight[1].totalWeight ) {
			isResultDraw = true;
		} 
		
		if ( m_MissionRanking[0] == 0 && !isResultDraw ) {
			return true;
		}
		
		return false;
}
	
	/// <summary>
	/// Score rows for length ranking, with the same lifecycle as the other two lists.
	/// </summary>
	List<GameManager.MissionFishLength> mMissionFishLength;
	
	[System.Serializable]
	public class MissionFishLength
	{
		public int				index;					// 対象のキャラクターインデクス
		public float			length;					// 最大長
		public float			weight;					// 最大重量
	}
	
	/// <summary>
	/// Ascending by longest fish, then by the weight field when lengths are equal.
	/// </summary>
	private static int SortFishLength(GameManager.MissionFishLength a, GameManager.MissionFishLength b)
	{
		if ( a.length > b.length ) return 1;
		if ( a.length < b.length ) return -1;
		if ( a.length == b.length ) {
			if ( a.weight > b.weight ) return 1;
			if ( a.weight < b.weight ) return -1;
			return 0;
		}
		
		return 0;
	}
	
	
	/// <summary>
	/// Length ranking: longest fish first, with the weight field as tie-break. As in the weight
	/// check, an equal length with the runner-up returns false.
	/// </summary>
	private bool checkClearFishLength(int npcNum) {
		
		if(mMissionFishLength !=null && mMissionFishLength.Count == 0){
			
			GameManager.MissionFishLength playerInfo = new GameManager.MissionFishLength();
			GameManager.MissionFishLength npcInfoA = new GameManager.MissionFishLength();
			GameManager.MissionFishLength npcInfoB = new GameManager.MissionFishLength();
			
			if(npcNum == 1 ) {
				
				playerInfo.index = (int)missionCharacterNum.plearRankNum;
				// The weight stored for the tie-break is getMaxWeight, the heaviest fish overall,
				// not getMaxWeightOfLength.
				playerInfo.length = Singleton<PlayerManager>.Instance.getMaxLength();
				playerInfo.weight = Singleton<PlayerManager>.Instance.getMaxWeight();
				mMissionFishLength.Add(playerInfo);
				
				npcInfoA.index = (int)missionCharacterNum.npcRankNum1;
				npcInfoA.length = Singleton<NPCManager>.Instance.getMaxLength(0);
				npcInfoA.weight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				mMissionFishLength.Add(npcInfoA);
				
			} else {
				
				playerInfo.index = (int)missionCharacterNum.plearRankNum;
				playerInfo.length = Singleton<PlayerManager>.Instance.getMaxLength();
				playerInfo.weight = Singleton<PlayerManager>.Instance.getMaxWeight();
				mMissionFishLength.Add(playerInfo);
				
				npcInfoA.index = (int)missionCharacterNum.npcRankNum1;
				npcInfoA.length = Singleton<NPCManager>.Instance.getMaxLength(0);
				npcInfoA.weight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				mMissionFishLength.Add(npcInfoA);
				
				npcInfoB.index = (int)missionCharacterNum.npcRankNum2;
				npcInfoB.length = Singleton<NPCManager>.Instance.getMaxLength(1);
				npcInfoB.weight = Singleton<NPCManager>.Instance.getMaxWeight(1);
				mMissionFishLength.Add(npcInfoB);
			}
			
		} else {
			for( int i = 0 ; i < mMissionFishLength.Count ; i++ ) {
				if( mMissionFishLength[i].index == (int)missionCharacterNum.plearRankNum ) {
					mMissionFishLength[i].length = Singleton<PlayerManager>.Instance.getMaxLength();
					mMissionFishLength[i].weight = Singleton<PlayerManager>.Instance.getMaxWeight();
				} else if( mMissionFishLength[i].index == (int)missionCharacterNum.npcRankNum1 ) {
					mMissionFishLength[i].length = Singleton<NPCManager>.Instance.getMaxLength(0);
					mMissionFishLength[i].weight = Singleton<NPCManager>.Instance.getMaxWeight(0);
				}else if( mMissionFishLength[i].index == (int)missionCharacterNum.npcRankNum2 ) {
					mMissionFishLength[i].length = Singleton<NPCManager>.Instance.getMaxLength(1);
					mMissionFishLength[i].weight = Singleton<NPCManager>.Instance.getMaxWeight(1);
				}
			}
		}
		mMissionFishLength.Sort(SortFishLength);
		mMissionFishLength.Reverse();
		
		for( int i = 0 ; i < mMissionFishLength.Count ; i++ ) {
			m_MissionRanking[i] = mMissionFishLength[i].index;
		}
		
		bool isResultDraw = false;
		if ( m_MissionRanking[0] == 0 && mMissionFishLength[0].length == mMissionFishLength[1].length ) {
			isResultDraw = true;
		} 
		
		if ( m_MissionRanking[0] == 0 && !isResultDraw ) {
			return true;
		}
		
		return false;
		
	}
	
	/// <summary>
	/// Same as the unfiltered length check, limited to the fish types in fishType.
	/// </summary>
	private bool checkClearFishLength(int npcNum,FishManager.FishType[] fishType) {
		
		if(mMissionFishLength !=null && mMissionFishLength.Count == 0){
			
			GameManager.MissionFishLength playerInfo = new GameManager.MissionFishLength();
			GameManager.MissionFishLength npcInfoA = new GameManager.MissionFishLength();
			GameManager.MissionFishLength npcInfoB = new GameManager.MissionFishLength();
			
			if(npcNum == 1 ) {
				
				playerInfo.index = (int)missionCharacterNum.plearRankNum;
				playerInfo.length = Singleton<PlayerManager>.Instance.getMaxLength(fishType);
				playerInfo.weight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				mMissionFishLength.Add(playerInfo);
				
				npcInfoA.index = (int)missionCharacterNum.npcRankNum1;
				npcInfoA.length = Singleton<NPCManager>.Instance.getMaxLength(0,fishType);
				npcInfoA.weight = Singleton<NPCManager>.Instance.getMaxWeight(0,fishType);
				mMissionFishLength.Add(npcInfoA);
				
			} else {
				
				playerInfo.index = (int)missionCharacterNum.plearRankNum;
				playerInfo.length = Singleton<PlayerManager>.Instance.getMaxLength(fishType);
				playerInfo.weight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				mMissionFishLength.Add(playerInfo);
				
				npcInfoA.index = (int)missionCharacterNum.npcRankNum1;
				npcInfoA.length = Singleton<NPCManager>.Instance.getMaxLength(0,fishType);
				npcInfoA.weight = Singleton<NPCManager>.Instance.getMaxWeight(0,fishType);
				mMissionFishLength.Add(npcInfoA);
				
				npcInfoB.index = (int)missionCharacterNum.npcRankNum2;
				npcInfoB.length = Singleton<NPCManager>.Instance.getMaxLength(1,fishType);
				npcInfoB.weight = Singleton<NPCManager>.Instance.getMaxWeight(1,fishType);
				mMissionFishLength.Add(npcInfoB);
			}
			
		} else {
			for( int i = 0 ; i < mMissionFishLength.Count ; i++ ) {
				if( mMissionFishLength[i].index == (int)missionCharacterNum.plearRankNum ) {
					mMissionFishLength[i].length = Singleton<PlayerManager>.Instance.getMaxLength(fishType);
					mMissionFishLength[i].weight = Singleton<PlayerManager>.Instance.getMaxWeight(fishType);
				} else if( mMissionFishLength[i].index == (int)missionCharacterNum.npcRankNum1 ) {
					mMissionFishLength[i].length = Singleton<NPCManager>.Instance.getMaxLength(0,fishType);
					mMissionFishLength[i].weight = Singleton<NPCManager>.Instance.getMaxWeight(0,fishType);
				}else if( mMissionFishLength[i].index == (int)missionCharacterNum.npcRankNum2 ) {
					mMissionFishLength[i].length = Singleton<NPCManager>.Instance.getMaxLength(1,fishType);
					mMissionFishLength[i].weight = Singleton<NPCManager>.Instance.getMaxWeight(1,fishType);
				}
			}
		}
		mMissionFishLength.Sort(SortFishLength);
		mMissionFishLength.Reverse();
		
		for( int i = 0 ; i < mMissionFishLength.Count ; i++ ) {
			m_MissionRanking[i] = mMissionFishLength[i].index;
		}
		
		bool isResultDraw = false;
		if ( m_MissionRanking[0] == 0 && mMissionFishLength[0].length == mMissionFishLength[1].length ) {
			isResultDraw = true;
		} 
		
		if ( m_MissionRanking[0] == 0 && !isResultDraw ) {
			return true;
		}
		
		return false;
		
	}
	
	#endregion
	
	#region VS場での魚の表記ログ
	
	/// <summary>
	/// Returns persistentDataPath with a trailing slash on iOS and Android, and string.Empty on
	/// every other platform.
	/// </summary>
	public static string GetDocumentPath()
	{
		switch ( Application.platform ) {
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:			return Application.persistentDataPath + "/";
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Builds the VS log row for ranking position valRank: m_MissionRanking[valRank] gives the
	/// character, where 0 is the player and 1 or 2 an NPC. Outside VS missions the default struct
	/// comes back, with null strings and zero values.
	/// </summary>
	public VSMissionFishLogStatus getFishLogStatus(int valRank){
		
		MissionInfoTbl.MissionInfo info = Singleton<GameManager>.Instance.GetMissionInformation;
		
		VSMissionFishLogStatus fishData;
		fishData = new VSMissionFishLogStatus();
		
		if( info.missionType == GameManager.MissionType.VS_Mission ) {
			
			NPCInfoTbl npcTbl = Singleton<NPCManager>.Instance.BaseNPCData.NpcInfoTable;
			
			PlayerManager playerM = Singleton<PlayerManager>.Instance;
			NPCManager npcM = Singleton<NPCManager>.Instance;
			
			int indexNum = valRank;
			
			// 制限を全ての魚種にしている場合
			if(info.targetFishName[0] == FishManager.FishType.Any) {
				
				// Player row: fixed icon names, a display name chosen by language and stats from
				// PlayerManager. The fish count is asked for with necessaryFishWeight converted
				// through GetLbsToGlamb.
				if(m_MissionRanking[indexNum] == (int)missionCharacterNum.plearRankNum) {
					
					fishData.faceIconPass = "icon_character_pl";
					fishData.clothesIconPass = "icon_character_body_pl";
					fishData.name = LanguageManager.Instance.NotJapaneseLanguage() ? "Player" : "プレイヤー";
					fishData.maxLength = playerM.getMaxLength();
					fishData.weight = playerM.getMaxWeightOfLength();
					fishData.maxWeight = playerM.getMaxWeight();
					fishData.totalWeight = playerM.getTotalWeight();
					fishData.playerFlag = true;
					fishData.fishNum = playerM.getFishNum( m_LocalizeInfo.GetLbsToGlamb(info.necessaryFishWeight) );
					
				} else {
					
					// NPC rows subtract 1 from the character index to get the npcDataNum and
					// NPCManager slot, so character 2 reads NPC slot 1. Face and clothes numbers
					// are padded to three digits, so 7 becomes icon_character007. The name is a
					// localization key with a two-digit actor number, such as mission/npc_name_05.
					fishData.faceIconPass = "icon_character"
						+ ( npcTbl.getFishInfo(info.npcDataNum[m_MissionRanking[indexNum] - 1].npcActorNum).npcFaceNumber ).ToString("D3");
					fishData.clothesIconPass = "icon_character_body"
						+ ( npcTbl.getFishInfo(info.npcDataNum[m_MissionRanking[indexNum] - 1].npcActorNum).npcClothesNumber ).ToString("D3");
					fishData.name = "mission/npc_name_" + info.npcDataNum[m_MissionRanking[indexNum] - 1].npcActorNum.ToString("D2");
					
					fishData.maxLength = npcM.getMaxLength(m_MissionRanking[indexNum] - 1);
					fishData.weight = npcM.getMaxWeightOfLength(m_MissionRanking[indexNum] - 1);
					fishData.maxWeight = npcM.getMaxWeight(m_MissionRanking[indexNum] - 1);
					fishData.totalWeight = npcM.getTotalWeight(m_MissionRanking[indexNum] - 1);
					fishData.playerFlag = false;
					
					fishData.fishNum = npcM.getFishNum(m_MissionRanking[indexNum] - 1,
														m_LocalizeInfo.GetLbsToGlamb(info.necessaryFishWeight));
				}
				
				return fishData;

			} else {
				// Filtered variant: the same fields, each limited to info.targetFishName.
				if(m_MissionRanking[indexNum] == (int)missionCharacterNum.plearRankNum){
					
					fishData.faceIconPass = "icon_character_pl";
					fishData.clothesIconPass = "icon_character_body_pl";
					fishData.name = LanguageManager.Instance.NotJapaneseLanguage() ? "Player" : "プレイヤー";
					fishData.maxLength = playerM.getMaxLength( info.targetFishName );
					fishData.weight = playerM.getMaxWeightOfLength( info.targetFishName );
					fishData.maxWeight = playerM.getMaxWeight( info.targetFishName );
					fishData.totalWeight = playerM.getTotalWeight( info.targetFishName );
					fishData.playerFlag = true;
					fishData.fishNum = playerM.getFishNum( info.targetFishName,
														m_LocalizeInfo.GetLbsToGlamb(info.necessaryFishWeight) );
				} else {
					
					fishData.faceIconPass = "icon_character"
						+ ( npcTbl.getFishInfo(info.npcDataNum[m_MissionRanking[indexNum] - 1].npcActorNum).npcFaceNumber ).ToString("D3");
					fishData.clothesIconPass = "icon_character_body"
						+ ( npcTbl.getFishInfo(info.npcDataNum[m_MissionRanking[indexNum] - 1].npcActorNum).npcClothesNumber ).ToString("D3");
					fishData.name = "mission/npc_name_" + info.npcDataNum[m_MissionRanking[indexNum] - 1].npcActorNum.ToString("D2");
					
					fishData.maxLength = npcM.getMaxLength( (m_MissionRanking[indexNum] - 1), info.targetFishName );
					fishData.weight = npcM.getMaxWeightOfLength( (m_MissionRanking[indexNum] - 1), info.targetFishName );
					fishData.maxWeight = npcM.getMaxWeight( (m_MissionRanking[indexNum] - 1), info.targetFishName );
					fishData.totalWeight = npcM.getTotalWeight( (m_MissionRanking[indexNum] - 1), info.targetFishName );
					fishData.playerFlag = false;
					
					fishData.fishNum = npcM.getFishNum( (m_MissionRanking[indexNum] - 1), info.targetFishName,
														m_LocalizeInfo.GetLbsToGlamb(info.necessaryFishWeight) );
				}
			}
			return fishData;
		}
		
		return fishData;
		
	}
	
	/// <summary>
	/// Display row returned by getFishLogStatus; its stats come from the player or from one NPC,
	/// depending on the ranking slot.
	/// </summary>
	public struct VSMissionFishLogStatus
	{
		//ログで描画するキャラクターのアイコンパス
		public string 	faceIconPass;
		public string 	clothesIconPass;
		//ログで描画する名前
		public string 	name;
		//ログで描画する最大長
		public float 	maxLength;
		//ログで描画する最大長の魚の重量
		public float 	weight;
		//ログで描画する最大重量
		public float 	maxWeight;
		//ログで描画する合計重量
		public float 	totalWeight;
		//ログで描画する匹数
		public int 		fishNum;
		//プレイヤーかどうか
		public bool 	playerFlag;
	};
	
	#endregion
	
	#region イベント報酬
	
	/// <summary>
	/// Decides whether the previous event's reward should be shown. The last decimal digit of the
	/// old reward flag picks the case: 1 checks rank and personal goal, 0 and 3 give false, 2 gives
	/// true, and any other digit gives false. Nothing is shown during the first holding period.
	/// </summary>
	public bool CheckEventReward() {
        int nowDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
        int eventPeriod = nowDay / Bass3Define.EventHoldingPeriod;
        // While courseDay is below EventHoldingPeriod the integer division gives 0, so the method
        // returns false.
        if (eventPeriod == 0) {
            return false;
        }
        int oldReward = Singleton<GameManager>.Instance.getOldEventRewardFlag((int)Singleton<GameManager>.Instance.CurrentEventOld);
        double myScore = Singleton<GameManager>.Instance.getEventIndexData((int)Singleton<GameManager>.Instance.CurrentEventOld);

        // Only the units digit is used, so a stored 21 counts as state 1.
        int oldRewardFlag = oldReward % 10;
        bool isDrawFlag = false;
        if (oldRewardFlag == 1) {
            int myRankReward = 0;
            int myOldRank = Singleton<GameManager>.Instance.EventMyOldRank;
            // Rank tiers map to rankReward slots: 1st to [0], 2nd-5th to [1], 6th-20th to [2],
            // 21st-100th to [3], everything below, or no rank, to [4].
            if (myOldRank <= 0) {
                myRankReward = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEvent).rankReward[4];
            } else if (myOldRank == 1) {
                myRankReward = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEvent).rankReward[0];
            } else if (myOldRank <= 5) {
                myRankReward = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEvent).rankReward[1];
            } else if (myOldRank <= 20) {
                myRankReward = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEvent).rankReward[2];
            } else if (myOldRank <= 100) {
                myRankReward = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEvent).rankReward[3];
            } else {
                myRankReward = m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEvent).rankReward[4];
            }

            // A non-zero rank reward alone is enough to show the reward.
            if (myRankReward != 0) {
                isDrawFlag = true;
            }
            // The stored score is a double; only its value below 10^12 is kept before dividing. A
            // score of 3,456,000,000 stays as it is and gives 3456 after the division by 10^6.
            long myScore_Int = (long)(myScore % 1e+12);

            int personalGoal = 0;
            switch (Singleton<GameManager>.Instance.CurrentEvent) {
            case GameManager.EventType.MonsterFishParty:
            case GameManager.EventType.BigFishParty:
                // The two party events divide by 10^7 instead, so the same score gives 345.
                personalGoal = (int)(myScore_Int / 10000000);
                break;
            case GameManager.EventType.MissionClearChallenge:
            case GameManager.EventType.VSMissionChallenge:
            case GameManager.EventType.MissionEvaluationChallenge:
            case GameManager.EventType.CumulativeNumAnimals:
            case GameManager.EventType.BassHunter:
            case GameManager.EventType.LargeMouthBassHunter:
            case GameManager.EventType.PikeHunter:
            case GameManager.EventType.AcquisitionCoinRace:
            case GameManager.EventType.BluegillHunter:
            case GameManager.EventType.CrappieHunter:
            case GameManager.EventType.TilapiaHunter:
            case GameManager.EventType.HereticalDoctrineHunter:
            case GameManager.EventType.BingoSheet:
            case GameManager.EventType.BigFishContest:
            case GameManager.EventType.HeavyFishContest:
                personalGoal = (int)(myScore_Int / 1000000);
                break;
            }
            // Reaching the personalGoalNum[1] threshold also shows the reward.
            if (personalGoal >= m_EventInfoTable.getEventInfo((int)Singleton<GameManager>.Instance.CurrentEvent).personalGoalNum[1]) {
                isDrawFlag = true;
            }
        } else if ((oldRewardFlag == 0) ||
              (oldRewardFlag == 3)) {
            isDrawFlag = false;
        } else if (oldRewardFlag == 2) {
            isDrawFlag = true;
        }
        return isDrawFlag;
    }

	/// <summary>
	/// Derived from EventCourseDay on every read. The holding-period count picks a group in
	/// rotation, and the EventsMaxNumDays count, taken modulo the group size, picks the offset. If
	/// EventGroupMaxTbl[group] is 3, EventGroupMaxNum[group] is 2 and the event count is 5, the
	/// offset is 1 and the event is (EventType)4, BigFishParty. The next read overwrites whatever
	/// the setter stored.
	/// </summary>
	public EventType CurrentEvent {
		get {
			int courseDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
			int eventCount = courseDay / Bass3Define.EventsMaxNumDays;
			int periodCount = courseDay / Bass3Define.EventHoldingPeriod;
			int group = periodCount % Bass3Define.EventGroupMax;
			int eventIndex = eventCount % Bass3Define.EventGroupMaxNum[group];
			mCurrentEvent = (EventType)(Bass3Define.EventGroupMaxTbl[group] + eventIndex);
			// The first read stores the event number in mCheckEventNow; it stays until something
			// sets CheckEventNow back to -1.
			if (mCheckEventNow == -1) {
				mCheckEventNow = (int)mCurrentEvent;
			}
			return mCurrentEvent;
		}
		set { mCurrentEvent = value; }
	}

	/// <summary>
	/// Same computation for the day one holding period earlier, so from the second period on it
	/// names the previous event; during the first period it equals CurrentEvent.
	/// </summary>
	public EventType CurrentEventOld {
		get {
			int courseDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
			if (courseDay >= Bass3Define.EventHoldingPeriod) {
				courseDay -= Bass3Define.EventHoldingPeriod;
			}
			int eventCount = courseDay / Bass3Define.EventsMaxNumDays;
			int periodCount = courseDay / Bass3Define.EventHoldingPeriod;
			int group = periodCount % Bass3Define.EventGroupMax;
			int eventIndex = eventCount % Bass3Define.EventGroupMaxNum[group];
			mCurrentEventOld = (EventType)(Bass3Define.EventGroupMaxTbl[group] + eventIndex);
			return mCurrentEventOld;
		}
		set { mCurrentEventOld = value; }
	}

	public int EventMyRank {
		get { return mEventMyRank; }
		set { mEventMyRank = value; }
	}

	public int EventMyOldRank {
		get { return mEventMyOldRank; }
		set { mEventMyOldRank = value; }
	}

	public int CheckEventNow {
		get { return mCheckEventNow; }
		set { mCheckEventNow = value; }
	}

	public bool DrawEventRewardFlag {
		get { return mDrawEventRewardFlag; }
		set { mDrawEventRewardFlag = value; }
	}

	public bool OpenTournamentRewardWindowFlag {
		get { return mOpenTournamentRewardWindowFlag; }
		set { mOpenTournamentRewardWindowFlag = value; }
	}

	public bool OpenRectangleFlag {
		get { return mOpenRectangleFlag; }
		set { mOpenRectangleFlag = value; }
	}

	public bool IsInGameFlag {
		get { return mIsInGameFlag; }
		set { mIsInGameFlag = value; }
	}

	/// <summary>
	/// Reads true only while the stored flag is set and IsPossibleBuyCoin reports no reachable
	/// network.
	/// </summary>
	public bool PurchaseEndFlag {
		get { return mPurchaseEndFlag && !IsPossibleBuyCoin(); }
		set { mPurchaseEndFlag = value; }
	}
	
	#endregion
	
    #region Nifty同期

    /// <summary>
    /// Writes the cloud copy through SaveData, with debug log lines before and after.
    /// </summary>
    public void SaveNifty() {
        Singleton<DebugManager>.Instance.DebugLog("SaveNifty開始");
        _SaveData.SaveNiftyCloudData();
        Singleton<DebugManager>.Instance.DebugLog("SaveNifty終了");
    }

    //@追加
    private bool mNpcPauseFlag = false;

    /// <summary>
    /// SetmissionInfo and SetVSInfo set this to true whenever they load mission info.
    /// </summary>
    public bool NpcPauseFlag {
        get {
            return mNpcPauseFlag;
        }
        set {
            mNpcPauseFlag = value;
        }
    }

    //@追加
    private bool mIsEventDataUpdate = false;

    /// <summary>
    /// Raised by AddEventData00 outside the tutorial.
    /// </summary>
    public bool IsEventDataUpdate {
        get {
            return mIsEventDataUpdate;
        }
        set {
            mIsEventDataUpdate = value;
        }
    }

    public SaveData.NiftyCloudData NiftyCloudData
    {
        get { return _SaveData.m_NiftyCloud; }
    }
	
    /// <summary>
    /// The packed version number written by NowVersionCheck, such as 10402 for 1.4.2.
    /// </summary>
    public int VersionInfo {
        get {
            return _SaveData.systemData.ApplyVersion;
        }
    }
	
    //@追加開始
    public RankingParams[] WeeklyRanking
    {
        get { return mWeeklyRanking; }
        set { mWeeklyRanking = value; }
    }

    //@追加
    public bool IsVibration {
        get {
            return _SaveData.systemData.IsVibration;
        }
        set {
            _SaveData.systemData.IsVibration = value;
        }
    }

    //@追加
    public bool IsVibrationActive {
        // Needs device support, the saved setting turned on and no debug override; VibrationActive
        // checks it before it vibrates.
        get { return SystemInfo.supportsVibration && _SaveData.systemData.IsVibration && !Singleton<DebugManager>.Instance.DebugParams.IsNotVibration; }
    }

    //@追加
    public void VibrationActive(long msec) {
        // Unsupported devices log an error and return; supported devices with vibration turned off
        // return silently.
        if (!SystemInfo.supportsVibration) {
            Singleton<DebugManager>.Instance.DebugLogError("対象の機種は対応しておりません");
            return;
        }
        if (!IsVibrationActive) {
            return;
        }

        HandheldUtil.Instance.Vibrate(msec);
    }

    public RankingParams[] AllRanking
    {
        get { return mAllRanking; }
        set { mAllRanking = value; }
    }

    public TournamentRankingData[] TournamentRanking
    {
        get { return mTournamentRanking; }
        set { mTournamentRanking = value; }
    }

    public EventRankingData[] EventRanking {
        get { return mEventRankingData; }
        set { mEventRankingData = value; }
    }

    private TournamentTopRankerData[] m_TournamentTopRankerData = new TournamentTopRankerData[Bass3Define.TopRankerDataNum];

    /// <summary>
    /// The getter replaces null slots with new TournamentTopRankerData objects, so callers can read
    /// every one of the TopRankerDataNum entries without null checks.
    /// </summary>
    public TournamentTopRankerData[] setTournamentTopRankerData {
        get {
            for (int i = 0; i < Bass3Define.TopRankerDataNum; i++) {
                if (m_TournamentTopRankerData[i] == null) {
                    m_TournamentTopRankerData[i] = new TournamentTopRankerData();
                }
            }
            return m_TournamentTopRankerData;
        }
        set {
            for (int i = 0; i < Bass3Define.TopRankerDataNum; i++) {
                if (m_TournamentTopRankerData[i] == null) {
                    m_TournamentTopRankerData[i] = new TournamentTopRankerData();
                }
            }
            m_TournamentTopRankerData = value;
        }
    }
    
    public BoatInfoTbl.BoatInfo getBoatInfoTbl(int index) {
        return m_BoatInfoTbl.getBoatInfoTbl(index);
    }

    /// <summary>
    /// Ranking arrays of 25 entries each, serialized so they show in the inspector.
    /// </summary>
    [SerializeField]
    private RankingParams[] mWeeklyRanking = new RankingParams[25];

    [SerializeField]
    private RankingParams[] mAllRanking = new RankingParams[25];

    [SerializeField]
    private TournamentRankingData[] mTournamentRanking = new TournamentRankingData[25];

    [SerializeField]
    private EventRankingData[] mEventRankingData = new EventRankingData[25];

    int mRankingCount;
    public int RankingCount {
        get { return mRankingCount; }
        set { mRankingCount = value; }
    }

    int mWeeklyRankingCount;
    public int WeeklyRankingCount
    {
        get { return mWeeklyRankingCount; }
        set { mWeeklyRankingCount = value; }
    }

    int mAllRankingCount;
    public int AllRankingCount
    {
        get { return mAllRankingCount; }
        set { mAllRankingCount = value; }
    }

    int mTournamentRank;
    public int TournamentRank {
        get { return mTournamentRank; }
        set { mTournamentRank = value; }
    }

    int mEventRank;
    public int EventRank {
        get { return mEventRank; }
        set { mEventRank = value; }
    }

    int mTournamentPlayerRank;
    public int TournamentPlayerRank
    {
        get { return mTournamentPlayerRank; }
        set { mTournamentPlayerRank = value; }
    }

    int mWeeklyPlayerRank;
    public int WeeklyPlayerRank
    {
        get { return mWeeklyPlayerRank; }
        set { mWeeklyPlayerRank = value; }
    }

    int mAllPlayerRank;
    public int AllPlayerRank
    {
        get { return mAllPlayerRank; }
        set { mAllPlayerRank = value; }
    }

    int mFishNumber;
    public int FishNumber
    {
        get { return mFishNumber; }
        set { mFishNumber = value; }
    }
    
    int mPlayerRank;
    public int EventPlayerRank {
        get { return mPlayerRank; }
        set { mPlayerRank = value; }
    }

    #endregion

    GameObject m_NpcPlaceTable = null;
	
	public GameObject getNpcPlaceTable() { return m_NpcPlaceTable; }

	private float mHeightResolutionRate;
	private float mWidthResolutionRate;
	
	/// <summary>
	/// Ratio of the current screen height to the reference height; it is recomputed on every read
	/// and also stored in mHeightResolutionRate.
	/// </summary>
	public float HeightResolutionRate {
		get {
			float resolution = Screen.height / Bass3Define.OriginalHeight;
			return mHeightResolutionRate = resolution;
		}
	}
	
	public float WidthResolutionRate {
		get {
			float resolution = Screen.width / Bass3Define.OriginalWidth;
			return mWidthResolutionRate = resolution;
		}
	}

	/// <summary>
	/// The 15-pixel margin scaled by the same height ratio: a screen exactly OriginalHeight tall
	/// gives 15 and one twice as tall gives 30.
	/// </summary>
	public float getScrollViewPosMargin() {
		return ScrollPosPosMargin * (Screen.height / Bass3Define.OriginalHeight);
	}
	
	/// <summary>
	/// The condition getters, the ranking code and the reward handlers branch on this value, so it
	/// has to be set before LoadGameScene.
	/// </summary>
	public GameStatusNum GameStatus {
		get {
			return m_GameStatus;
		}
		
		set {
			m_GameStatus = value;
		}
	}
	
	public Camera GUICamera {
		get { return m_GUICamera; }
	}
	
	[SerializeField]
	private PlayerExpTbl	m_PlayerExpInfoTbl;
	
	[SerializeField]
	private Camera m_GUICamera;

	[SerializeField]
	private MissionInfoReleaseTbl[] m_MissionInfoRelease;
	[SerializeField]
	private BoatInfoTbl m_BoatInfoTbl;

	[SerializeField]
	private TournamentConditionInfoTbl[] m_TournamentConditionInfo;
    [SerializeField]
    private TournamentDataTbl[] m_TournamentDataTbl;
    
    [SerializeField]
    private TournamentNpcDataTbl[] mTournamentNpcDataTbl;

	[SerializeField]
	private EventInfoTable	m_EventInfoTable;

	/// <summary>
	/// Store behind most properties. DataTakeoverInitData replaces it with a new instance, so
	/// references taken earlier through PlayerData or NiftyCloudData then point at the discarded
	/// data.
	/// </summary>
	[SerializeField]
	private SaveData _SaveData = new SaveData();

	#region 天候
	/// <summary>
	/// Weather that GameSceneStartInit copies into the free-fishing info.
	/// </summary>
	[Header("天候")]
	[SerializeField]
	private Weather	m_StartWeather;
	#endregion

	#region 時間
	/// <summary>
	/// Preset that GameSceneStartInit turns into start and end hours.
	/// </summary>
	[Header("時間")]
	[SerializeField]
	private TimeStatus m_StartTime = TimeStatus.Morning;
	#endregion
    
    /// <summary>
    /// Filled by SetmissionInfo or SetVSInfo. getSeason, getWeather and getWaterTemperatureType
    /// write their resolved Random choices back into it.
    /// </summary>
    MissionInfoTbl.MissionInfo m_MissionInformation;
	/// <summary>
	/// Filled by SetTournamentInfo; tournament season, weather, water temperature and hours are
	/// read from here.
	/// </summary>
	TournamentConditionInfoTbl.TournamentConditionInfo m_TournamentConditionInformation;
	/// <summary>
	/// Filled by SetTournamentData; UpdateMissionRanking reads its condition and target types.
	/// </summary>
	private TournamentDataTbl.TournamentData m_TournamentData;
	
	int m_TournamentNum = 0;
	int m_StartTournamentDayNum;
	int m_MissionNum;
    
	[SerializeField]
	GameStatusNum m_GameStatus = GameStatusNum.Title;
	
	//@イベント
	[SerializeField]
	private EventType mCurrentEvent;
	private EventType mCurrentEventOld;

	public int mEventMyRank;
	public int mEventMyOldRank;
	public bool mDrawEventRewardFlag = false;

	public bool mOpenTournamentRewardWindowFlag = false;

	/// <summary>
	/// -1 means nothing recorded yet; the CurrentEvent getter fills it on its first read.
	/// </summary>
	public int mCheckEventNow = -1;
	
	// 広告表示可能フラグ
	public bool mOpenRectangleFlag = false;
	
	// 現在の場所がゲーム内かゲーム外かフラグ
	public bool mIsInGameFlag = false;
	
	public bool mPurchaseEndFlag = false;
	
	[SerializeField]
	private bool allCoinPresentFlag = false;
	[SerializeField]
	private bool personCoinPresentFlag = false;
	private bool coinPresentFlag = false;
	
	//引き継ぎのサーバーへの送信状態
	public int receiveDataTakeoverSendState = 0;

	// クラウドデータ読み込み時の状態
	public bool isGameCloudInit;
	/// <summary>
	/// CloudLodeSucces loads cloud data into the game when isGameCloudInit or isRestore is set, and
	/// clears both afterwards.
	/// </summary>
	public bool isRestore;
	public bool isRestoreUpgrade;

	[NonSerialized]
	public bool IsAboutAquarium;
	[NonSerialized]
	public bool IsChangeAquarium;

	public float levitationLength;
	
	public float LevitationLength {
		get { return levitationLength; }
	}
	
	[SerializeField] public  float biteDownWaitMax;

	public float BiteDownWaitMax {
		get { return biteDownWaitMax; }
	}
    
    /// <summary>
    /// A struct value: GameSceneStartInit edits this field in place, while GetFreeFishingInfo hands
    /// out a copy.
    /// </summary>
    FreeFishingInfo m_FreeFishingInfo;
    
	
	[SerializeField] public TutorialInitTbl mTutorialInitTbl;

	public TutorialInitTbl TutorialInit {
		get { return mTutorialInitTbl; }
	}

	bool mStartTutorialFlag = false;
	public bool StartTutorialFlag {
		get {
			return mStartTutorialFlag;
		}
		set {
			mStartTutorialFlag = value;
		}
	}
	
	bool mStartPlaceTutorialFlag = false;
	public bool StartPlaceTutorialFlag {
		get {
			return mStartPlaceTutorialFlag;
		}
		set {
			mStartPlaceTutorialFlag = value;
		}
	}
	
	[SerializeField] public LureDivingFlameTbl m_LureDivingFlame;
	
	int mTutorialFishPointNum = 0;
	
	public int TutorialFishPointNum {
		get {
			return mTutorialFishPointNum;
		}
		set {
			mTutorialFishPointNum = value;
		}
	}
	
	// @追加：フィッシュしてデータの更新状況用 今現在使っている数32
	bool[]	mWeeklyFishDataUpdateFlag = new bool[32];
	
	/// <summary>
	/// Fish numbers index the 32-entry flag array directly, with no range check.
	/// </summary>
	public bool GetWeeklyFishDataUpdateFlag(int fishNum) {
		return mWeeklyFishDataUpdateFlag[fishNum];
	}
	
	public void SetWeeklyFishDataUpdateFlag(int fishNum , bool flag) {
		mWeeklyFishDataUpdateFlag[fishNum] = flag;
	}
	
	/// <summary>
	/// Called from Awake, LoadDemoScene and LoadGameTournamentScene, so each of those starts with
	/// no pending weekly sends.
	/// </summary>
	public void InitWeeklyFishDataUpdateFlag() {
		for(int i = 0; i < mWeeklyFishDataUpdateFlag.Length; i++ ) {
			mWeeklyFishDataUpdateFlag[i] = false;
		}
	}
	
	//@追加：各魚の更新情報を見て更新してあったら送信する
	public void SendWeeklyFishData() {
		// Sends each flagged fish record through NCMBEventManager. Without a profile id the first
		// pass requests profile data and stops, so no fish data is sent and the flags stay set.
		for( int i = 0; i < mWeeklyFishDataUpdateFlag.Length; i++ ) {
			
			// The profile id is checked inside the loop, but because of the break the else branch
			// runs at most once.
			if(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId != null && Singleton<GameManager>.Instance.NiftyCloudData.ProfileId != string.Empty) {
				
				if(mWeeklyFishDataUpdateFlag[i]) {
					Singleton<NCMBEventManager>.Instance.SendFishData(i);
				}
			} else {
				Singleton<NCMBEventManager>.Instance.SetProfileData(false);
				break;
			}
		}
	}
	
	// @DirectionGUI表示 デフォルトで全てfalse  各myFishとmyBoatを見て切り替わる
	bool[]	mDirectionGUIDispFlag = new bool[4];
	
	// @指定ボタンの表示状況を設定する
 	public void setDirectionGUIDisp(DirectionGUI.DirectionType type , bool flag) {
 		// No range check here, unlike getAllDirectionGUIDisp; the array holds four entries.
 		mDirectionGUIDispFlag[(int)type] = flag;
 	}
 	
 	public void setAllDirectionGUIDisp(bool flag) {
 		for(int i = 0 ; i < mDirectionGUIDispFlag.Length ; i++) {
 			mDirectionGUIDispFlag[i] = flag;
 		}
 	}
	
	// @指定したボタンの表示状況を返す
	public bool getAllDirectionGUIDisp(DirectionGUI.DirectionType type) {
		
		// A type outside the array returns false instead of throwing.
		bool returnValue = false;
		
		if((int)type < mDirectionGUIDispFlag.Length) {
			returnValue = mDirectionGUIDispFlag[(int)type];
		}
		
		return returnValue;
	}

	[SerializeField]
	[Tooltip("魚がワイヤーフレームに入っていないときのワイヤーフレームの色")]
	private UnityEngine.Color mFishOutWireFrameColor = UnityEngine.Color.white;
	[SerializeField]
	[Tooltip("魚がワイヤーフレームに入っているときのワイヤーフレームの色")]
	private UnityEngine.Color mFishInWireFrameColor = UnityEngine.Color.yellow;

	public UnityEngine.Color FishOutWireFrameColor {
		get { return mFishOutWireFrameColor; }
	}

	public UnityEngine.Color FishInWireFrameColor {
		get { return mFishInWireFrameColor; }
	}

	#region エラーメッセージの表示許可フラグ
	/// <summary>
	/// Starts true; LoadDemoScene and LoadGameTournamentScene set it to false before their fades.
	/// </summary>
	private bool mDrawErrorMessageFlag = true;

	/// <summary>
	/// エラーメッセージの表示許可フラグ
	/// </summary>
	public bool DrawErrorMessageFlag
	{
		get { return mDrawErrorMessageFlag; }
		set { mDrawErrorMessageFlag = value; }
	}
	#endregion
	
	[SerializeField]
	private FishLifeGaugeTbl	mFishLifeGaugeTbl;
	
	[SerializeField]
	private float	mUseItemIconAlphaAnimaTime;
	
	[Tooltip("0-1")]
	[SerializeField]
	private float	mUseItemIconAlphaMin;
	
	[Tooltip("0-1")]
	[SerializeField]
	private float	mUseItemIconAlphaMax;
	
	[SerializeField]
	private CameraSettingParamTbl	mCameraSettingParamTbl;
	
	[SerializeField]
	private FishLightTbl	mFishLightTbl;
	
	[SerializeField]
	private LureDistanceRangeTbl	mLureDistanceRangeTbl;
	
	private int mCountFishingPointNum = 0;
	
	[Tooltip("全内蔵フォントを少し上にずらす用変数")]
	[SerializeField] private float		debugStringPosY;

	public FishLifeGaugeTbl FishLifeGaugeTbl {
		get { return mFishLifeGaugeTbl; }
	}

	public float UseItemIconAlphaAnimaTime {
		get { return mUseItemIconAlphaAnimaTime; }
	}

	public float UseItemIconAlphaMin {
		get { return mUseItemIconAlphaMin; }
	}

	public float UseItemIconAlphaMax {
		get { return mUseItemIconAlphaMax; }
	}

	public CameraSettingParamTbl getCameraSettingParamTbl {
		get { return mCameraSettingParamTbl; }
	}

	public FishLightTbl getFishLightTbl {
		get { return mFishLightTbl; }
	}

	public LureDistanceRangeTbl.LureActionInitTbl getLureDistanceRangeTbl(BassLure.LureType id) {
		return mLureDistanceRangeTbl.getLureActionInitTbl(id);
	}

	public int CountFishingPointNum {
		get { return mCountFishingPointNum; }
		set { mCountFishingPointNum = value; }
	}

	public float getDebugStringPosY {
		get { return debugStringPosY; }
		set { debugStringPosY = value; }
	}

	/// <summary>
	/// One saved scroll position per tab, indexed by the Num-terminated enums at the top of the
	/// class.
	/// </summary>
	private float[] mShopScrollBarPosY = new float[(int)ShopNum.Num];
	private float[] mSettingViewScrollBarPosY = new float[(int)SettingView.Num];
	private float[] mTitleShopScrollBarPosY = new float[(int)TitleShopNum.Num];

	private int mSettingViewNum = (int)SettingView.Item;
	[SerializeField] private float				mTutorialAutoMoveCastingPointReturn;

	public float TutorialAutoMoveCastingPointReturn {
		get { return mTutorialAutoMoveCastingPointReturn; }
	}

	// @模造紙用パラメータ
	private float mKeeperSize = -1;	

	/// <summary>
	/// -1 until a run sets it: free fishing uses 0, and tournaments use the table value in inches
	/// or centimetres.
	/// </summary>
	public float KeeperSize {
		get { return mKeeperSize; }
	}
	
	/// <summary>
	/// LoadGameScene resets this to 0 at the start of each run; ClearStarNum reads and writes it.
	/// </summary>
	int mClearStarNum = 0;
	
	/// <summary>
	/// Per-run counters indexed by size, by stage fish kind and by position type. The parameterless
	/// StageFishNum and PositionType overloads and InitFishSizeNum reset them.
	/// </summary>
	int[]	mFishSizeNum = new int[4];
	int[]	mStageFishNum = new int[8];
	int 	mDeepFishGroupAddMax = 0;
	int		mDeepFishGroupAddNum = 0;
	int		mDeepFishAddNum = 0;
	
	int[]	mPositionType = new int[4];
	
	/// <summary>
	/// Order of the NPC fishing time slots; InitNpcFishingTimeIndex sets it to 0..max-1 and
	/// ShuffleNpcFishingTimeIndex permutes it.
	/// </summary>
	int[]	mNpcFishingTimeIndex = new int[Bass3Define.NpcFishingTimeIndexMax];
	
	public bool mIsTutorialStartFlag = false;

	public bool IsTutorialStartFlag {
		get { return mIsTutorialStartFlag; }
		set { mIsTutorialStartFlag = value; }
	}
	
	// @自動ランキング計算用
	[SerializeField] private int[]	m_MissionRanking = new int[(int)missionCharacterNum.num] { -1 , -1, -1 };
	/// <summary>
	/// Both arrays map ranking position to character index (0 player, 1 NPC A, 2 NPC B), with -1
	/// for a slot not yet filled. The Old array keeps the previous leader for comparison.
	/// </summary>
	[SerializeField] private int[]	m_MissionRankingOld = new int[(int)missionCharacterNum.num] { -1 , -1, -1 };
	
	
	//	リールボタンに触れているかフラグ
	private bool	mTouchingReelButtonFlag = false;

	public bool TouchingReelButtonFlag {
		get { return mTouchingReelButtonFlag; }
		set { mTouchingReelButtonFlag = value; }
	}
	
	// 開幕ロックの並列処理になる場所用のロックフラグ
	private bool	mFastLockMissionFlag = false;
	public bool FastLockMissionFlag {
		get {
			return mFastLockMissionFlag;
		}
		set {
			mFastLockMissionFlag = value;
		}
	}
	
	private bool mRotationGUIOpen = false;
	public bool RotationGUIOpen {
		get {
			return mRotationGUIOpen;
		}
		set {
			mRotationGUIOpen = value;
		}
	}

	// @ステージが開放されたかフラグ
	private bool	mUnLockCheckFlag = false;
	public bool UnLockCheckFlag {
		get {
			return mUnLockCheckFlag;
		}
		set {
			mUnLockCheckFlag = value;
		}
	}
	/// <summary>
	/// RewardSucces calls this after a stage-release reward ad; it only sets UnLockCheckFlag.
	/// </summary>
	public void UnLockMission() {
		mUnLockCheckFlag = true;
	}
	
	[SerializeField]
	private UnityAdsExample	mUnityAdsExample;
	public UnityAdsExample GetUnityAdsExample {
		get {
			return mUnityAdsExample;
		}
	}
	
	// バックキーを押されたときのフラグ
	private bool	mIsOpenBackKeyWindowFlag;
	
	public bool IsOpenBackKeyWindowFlag {
		get {
			return mIsOpenBackKeyWindowFlag;
		}
		set {
			mIsOpenBackKeyWindowFlag = value;
		}
	}
	
	//オフライン時の、会話のアップデートを行ったかチェック
	bool	mIsCheckNPCUpdataFlag;
	
	public bool IsCheckNPCUpdataFlag {
		get {
			return mIsCheckNPCUpdataFlag;
		}
		set {
			mIsCheckNPCUpdataFlag = value;
		}
	}
	
	
	bool	mIsFishingSendProfileData;
	
	//釣りシーンに入るときにサーバーにプロファイルデータを確認
	public bool IsFishingSendProfileData {
		get {
			return mIsFishingSendProfileData;
		}
		set {
			mIsFishingSendProfileData = value;
		}
	}
	
	//@NPCの釣っている時間帯のINDEXを返す
	public int NpcFishingTimeIndex(int index){
		// No bounds check; index must be below NpcFishingTimeIndexMax.
		return mNpcFishingTimeIndex[index];
	}
	
	//@NPCの釣っている時間帯のINDEXを初期化
	public void InitNpcFishingTimeIndex(){
		for(int i = 0; i < Bass3Define.NpcFishingTimeIndexMax; i++ ) {
			mNpcFishingTimeIndex[i] = i;
		}
	}
	
	//@NPCの釣っている時間帯のINDEXをシャッフル
	public void ShuffleNpcFishingTimeIndex(){
		// Swaps each position with a random one; the upper bound of Random.Range is exclusive, so
		// every pick is a valid index. The array stays a permutation of its previous contents, so
		// call InitNpcFishingTimeIndex first to shuffle 0..max-1.
		for(int i = 0; i < mNpcFishingTimeIndex.Length; ++i) {
			int temp = mNpcFishingTimeIndex[i];
			int randomIndex = UnityEngine.Random.Range(0, mNpcFishingTimeIndex.Length);
			mNpcFishingTimeIndex[i] = mNpcFishingTimeIndex[randomIndex];
			mNpcFishingTimeIndex[randomIndex] = temp;
		}
	}
	
	bool mCloseInterstitial = false;
	
	public bool CloseInterstitial {
		get {
			return mCloseInterstitial;
		} 
		set {
			mCloseInterstitial = value;
		}
	}

	//@ランダムでインターステシャルの表示初期化
	public void RequestInterstitial(){
		// Clearing CloseInterstitial means LoadGameScene does not request again until the flag is
		// set once more.
		Singleton<GameManager>.Instance.CloseInterstitial = false;
		AdMobInterstitialManager.Instance.requestInterstitial();
	}

	bool mTutorialForcedFishFlag = false;

	public bool TutorialForcedFishFlag {
		get { return mTutorialForcedFishFlag; }
		set { mTutorialForcedFishFlag = value; }
	}
	
	//@見終わったフラグを立てる
	bool mDrawLogInBonusFlag = false;
	
	public bool DrawLogInBonusFlag{
		set { mDrawLogInBonusFlag = value; } 
		get { return mDrawLogInBonusFlag; }
	}

	bool mDrawReleaseMemorialFlag = false;
	
	public bool DrawReleaseMemorialFlag {
		get {
			return mDrawReleaseMemorialFlag;
		}
		set {
			mDrawReleaseMemorialFlag = value;
		}
	}

	float mFightFishWeight;

	public float FightFishWeight {
		get { return mFightFishWeight; }
		set { mFightFishWeight = value; }
	}

	float mFightFishLength;

	public float FightFishLength {
		get { return mFightFishLength; }
		set { mFightFishLength = value; }
	}

	/// <summary>
	/// Mission index within the current course. SetmissionInfo and SetVSInfo read it, and so
	/// LoadGameScene and LoadDemoScene depend on it too.
	/// </summary>
	public int MissionNum {
		get { return m_MissionNum; }
		set { m_MissionNum = value; }
	}
	
	/// <summary>
	/// Looks up table 0 of MissionInfo for the current course and MissionNum, so both must be set
	/// first. The result replaces any Random choices resolved for the previous mission.
	/// </summary>
	public void SetmissionInfo() {
		int id= (int)getCourseType();
		int num = MissionNum;
		
		m_MissionInformation = m_MapExcelData.MissionInfo[0].MissionInfoTbl[id].MissionInfo[num];
		NpcPauseFlag = true;
	}
	
	/// <summary>
	/// Same lookup as SetmissionInfo, in the VS table.
	/// </summary>
	public void SetVSInfo() {
		int id= (int)getCourseType();
		int num = MissionNum;
		
		m_MissionInformation = m_MapExcelData.VSInfo[0].MissionInfoTbl[id].MissionInfo[num];
		NpcPauseFlag = true;
	}
	
	/// <summary>
	/// Reads the first-clear coin count from the current course's mission table; index is a mission
	/// index within that course.
	/// </summary>
	public int getMissionFastClearCoinNum(int index) {
		int id= (int)getCourseType();
		int coinNum = m_MapExcelData.MissionInfo[0].MissionInfoTbl[id].getFishInfo(index).CoinNum;
		return coinNum;
	}
	
	/// <summary>
	/// Picks the last CommonMapStatus row whose Level the player has reached, then reads the reward
	/// for Star, which counts from 1: Star 3 reads Point[2]. With rows at levels 1, 10 and 20 and
	/// player level 15, the second row is used.
	/// </summary>
	public int getVsPoint(int Star) {
		int playerLv = _SaveData.playerData.LV;
		int num = m_MapExcelData.CommonMapStatus.Length;
		for(int i = 0 ; i < m_MapExcelData.CommonMapStatus.Length ; i++) {
			if(playerLv >= m_MapExcelData.CommonMapStatus[i].Level ) {
				num = i;
			}
		}
		int getReward = m_MapExcelData.CommonMapStatus[num].Point[Star - 1];
		return getReward;
	}
	
	/// <summary>
	/// Returns the stored mission info, including any Random condition already resolved by the
	/// getters below.
	/// </summary>
	public MissionInfoTbl.MissionInfo GetMissionInformation {
		get { return m_MissionInformation; }
	}
	
	//各トーナメント用に設定する
	public void SetTournamentInfo(int index,int day) {
		
		//固定のデータ順で呼び出す為データをずらす
        int courseID = (day + index) % TournamentInfoNum;

		// Day 30 and index 1 give 31 % 29 = 2, so consecutive days walk through the 29 condition
		// entries and wrap around.
		m_TournamentConditionInformation = m_TournamentConditionInfo[0].getFishInfo(courseID);
	}
	
	public TournamentConditionInfoTbl.TournamentConditionInfo GetTournamentConditionInformation {
		get { return m_TournamentConditionInformation; }
	}
	
	/// <summary>
	/// Every tournament lookup reads table 0 of m_TournamentDataTbl; this one returns only the
	/// first target type.
	/// </summary>
	public FishManager.FishType GetTournamentTargetFishNum(int tournamentNum) {
		return m_TournamentDataTbl[0].getTournamentData(tournamentNum).target[0];
	}
	
	public GameManager.TournamentConditionType GetTournamentCondition(int tournamentNum) {
		return m_TournamentDataTbl[0].getTournamentData(tournamentNum).condition;
	}
	
	//指定したトーナメントのトーナメント情報を返す
	public TournamentDataTbl.TournamentData GetTournamentDataTbl(int tournamentNum) {
		return m_TournamentDataTbl[0].getTournamentData(tournamentNum);
	}
	
	//現在のトーナメント情報を設定する
	public void SetTournamentData(int index,int day) {
        // day % 10 picks one of the ten tournaments, so day 23 selects tournament 3. Keeper size
        // and course come from that entry, so getCourseType changes after this call.
        int courseID = day % TournamentMaxNum;
		m_TournamentData = m_TournamentDataTbl[0].getTournamentData(courseID);
		
		//地域で数値を変える
		if(LanguageManager.Instance.CheckUSAEnglish()) {
			mKeeperSize = m_TournamentData.KeeperSize_in;
		} else {
			mKeeperSize = m_TournamentData.KeeperSize_cm;
		}

		setCourseType(m_TournamentData.course);
		
	}
	
	public TournamentDataTbl.TournamentData GetTournamentData {
		get { return m_TournamentData; }
	}
	
	public int GetTournamentNum {
		get { return m_TournamentNum; }
		set { m_TournamentNum = value; }
	}
	
	public int GetStartTournamentDayNum {
		get { return m_StartTournamentDayNum; }
		set { m_StartTournamentDayNum = value; }
	}

	#region メインメニューマップRank

	/// <summary>
	/// Default stage is HR_01. The mission, VS and free-map lookups, setQuestFish and
	/// PointMissionNumMemory_Specific all index by this value, and SetTournamentData overwrites it.
	/// </summary>
	[SerializeField]
	[Header("ステージ")]
	private CourseType mCourseType = CourseType.HR_01;

	private CourseType mPreCourseType = CourseType.None;
	
	#endregion
	#region メインメニューマップRank

	public CourseType getCourseType() { return mCourseType; }

	public void setCourseType(CourseType courseType) { mCourseType = courseType; }

	public CourseType getPreCourseType() { return mPreCourseType; }
	
	public void setPreCourseType(CourseType courseType) { mPreCourseType = courseType; }

	#endregion

	#region　イベント内のトーナメント用変数
    private int mTournamentIndex = 0;
    int m_TournamentTopRankerDataNum = 0;
	
	public int TournamentIndex {
		get { return mTournamentIndex; }
		set { mTournamentIndex = value; }
	}
	
	/// <summary>
	/// 現在のトーナメントループナンバー
	/// 何回ループしているか取得
	/// </summary>
	public int TournamentLoopIndex {
		get { 
			
			// Integer division: while day plus index stays below TournamentNum the loop index is
			// 0, and it rises by one every TournamentNum days.
			return (Singleton<NCMBEventManager>.Instance.EventCourseDay + mTournamentIndex) / Bass3Define.TournamentNum;
		}
	}

	public int TournamentTopRankerDataNum {
		get { return m_TournamentTopRankerDataNum; }
		set { m_TournamentTopRankerDataNum = value; }
	}
	#endregion

	#region トーナメントのプロフィールとリプレイ

	private cTournamentParams[] selectProfile = new cTournamentParams[25];
	private cTournamentParams[] selectProfileWeekly = new cTournamentParams[25];
	private cTournamentParams weeklySelectProfile = new cTournamentParams();
	private TournamentReplayData[] m_TournamentReplayDataNpc = new TournamentReplayData[Bass3Define.SelectReplayData];
	private TournamentReplayData m_TournamentReplayDataPlayer = new TournamentReplayData();
	private int mTournamentReplayDataNumNpc;
	/// <summary>
	/// -1 means no NPC is selected; InitRanking resets both ids to -1.
	/// </summary>
	private int mNpcAId = -1;
	private int mNpcBId = -1;
	private int mLevelA;
	private int mLevelB;

	/// <summary>
	/// Like the top-ranker data, the getter fills null slots among the 25 entries before returning.
	/// </summary>
	public cTournamentParams[] SelectProfile {
		get {
			for (int i = 0; i < 25; i++) {
				if (selectProfile[i] == null) {
					selectProfile[i] = new cTournamentParams();
				}
			}
			return selectProfile;
		}
		set {
			for (int i = 0; i < 25; i++) {
				if (selectProfile[i] == null) {
					selectProfile[i] = new cTournamentParams();
				}
			}
			selectProfile = value;
		}
	}

	public cTournamentParams[] SelectProfileWeekly {
		get {
			for (int i = 0; i < 25; i++) {
				if (selectProfileWeekly[i] == null) {
					selectProfileWeekly[i] = new cTournamentParams();
				}
			}
			return selectProfileWeekly;
		}
		set {
			for (int i = 0; i < 25; i++) {
				if (selectProfileWeekly[i] == null) {
					selectProfileWeekly[i] = new cTournamentParams();
				}
			}
			selectProfileWeekly = value;
		}
	}

	public cTournamentParams WeeklySelectProfile {
		get { return weeklySelectProfile; }
		set { weeklySelectProfile = value; }
	}

	/// <summary>
	/// Null slots up to SelectReplayData are filled before returning, so callers can read every
	/// entry.
	/// </summary>
	public TournamentReplayData[] TournamentReplayDataNpc {
		get {
			for (int i = 0; i < Bass3Define.SelectReplayData; i++) {
				if (m_TournamentReplayDataNpc[i] == null) {
					m_TournamentReplayDataNpc[i] = new TournamentReplayData();
				}
			}
			return m_TournamentReplayDataNpc;
		}
		set {
			for (int i = 0; i < Bass3Define.SelectReplayData; i++) {
				if (m_TournamentReplayDataNpc[i] == null) {
					m_TournamentReplayDataNpc[i] = new TournamentReplayData();
				}
			}
			m_TournamentReplayDataNpc = value;
		}
	}

	public TournamentReplayData TournamentReplayDataPlayer {
		get { return m_TournamentReplayDataPlayer; }
		set { m_TournamentReplayDataPlayer = value; }
	}

	public int TournamentReplayDataNumNpc {
		get { return mTournamentReplayDataNumNpc; }
		set { mTournamentReplayDataNumNpc = value; }
	}

	public int NpcAId {
		get { return mNpcAId; }
		set { mNpcAId = value; }
	}

	public int NpcBId {
		get { return mNpcBId; }
		set { mNpcBId = value; }
	}

	public int LevelA {
		get { return mLevelA; }
		set { mLevelA = value; }
	}

	public int LevelB {
		get { return mLevelB; }
		set { mLevelB = value; }
	}

	#endregion
	
	/// <summary>
	/// Free-fishing conditions are read when GameStatus is FreeFishing, and as the fallback for
	/// modes the getters do not handle.
	/// </summary>
	public void SetFreeFishingInfo(FreeFishingInfo info) {
		m_FreeFishingInfo = info;
	}
	
	public FreeFishingInfo GetFreeFishingInfo() {
		return m_FreeFishingInfo ;
	}

	/// <summary>
	/// Returns the season for the active mode. Mission and VS resolve Random once from a draw of 0
	/// to 99: 0-25 Spring, 26-50 Summer, 51-75 Autumn, 76-99 Winter, so 37 gives Summer. The choice
	/// is written back so later calls agree. Unhandled modes fall back to the free-fishing info.
	/// </summary>
	public Season getSeason() {
		if(m_GameStatus == GameStatusNum.FreeFishing) {
			return m_FreeFishingInfo.season;
		} else if((m_GameStatus == GameStatusNum.Mission)
			|| (m_GameStatus == GameStatusNum.VS)) {
			
			if( m_MissionInformation.season == Season.Random ) {
				int value = UnityEngine.Random.Range(0, 100);
				for(int i = 0 ; i < (int)Season.Random ; i++) {
					if(value <= (25 * (i + 1)) ) {
						m_MissionInformation.season = (Season)i ;
						break;
					}
				}
				return m_MissionInformation.season;
			} else {
				return m_MissionInformation.season;
			}
		} else if(m_GameStatus == GameStatusNum.Tournament) {
			return m_TournamentConditionInformation.season;
		}
		return m_FreeFishingInfo.season;
	}
	
	/// <summary>
	/// Random is resolved once per mission, as in getSeason. The draw runs from 0 to MaxPlayerLV -
	/// 1 (98): 0-33 gives Warm, 34-66 Common and 67-98 Cold, so 50 gives Common.
	/// </summary>
	public WaterTemperatureType getWaterTemperatureType() {
		if(m_GameStatus == GameStatusNum.FreeFishing) {
			return m_FreeFishingInfo.waterTemperature;
		} else if((m_GameStatus == GameStatusNum.Mission)
			|| (m_GameStatus == GameStatusNum.VS)) {
			if( m_MissionInformation.waterTemperature == WaterTemperatureType.Random ) {
				int value = UnityEngine.Random.Range(0, MaxPlayerLV);
				for(int i = 0 ; i < (int)WaterTemperatureType.Random ; i++) {
					if(value <= (33 * (i + 1)) ) {
						m_MissionInformation.waterTemperature = (WaterTemperatureType)i ;
						break;
					}
				}
			}
			return m_MissionInformation.waterTemperature;
		} else if(m_GameStatus == GameStatusNum.Tournament) {
			return m_TournamentConditionInformation.waterTemperature;
		}
		return m_FreeFishingInfo.waterTemperature;
	}
	
	public Weather getWeather() {
		
		// In debug mode a concrete weather from DebugParams overrides every mode; Random or None
		// there falls through to the normal lookup.
		if(Singleton<DebugManager>.Instance.DebugParams.IsDebugMode){ 
			switch(Singleton<DebugManager>.Instance.DebugParams.IsWeatherChange) {
				//Random以外の場合
				case Weather.Sunny: case Weather.Cloudiness: case Weather.Rainy :
					return Singleton<DebugManager>.Instance.DebugParams.IsWeatherChange;
				default:
					break;
			}
		}
		
		if(m_GameStatus == GameStatusNum.FreeFishing) {
			return m_FreeFishingInfo.weather;
		} else if((m_GameStatus == GameStatusNum.Mission)
			|| (m_GameStatus == GameStatusNum.VS)) {
			// Random is resolved once with an even split, 0-49 Sunny and 50-99 Cloudiness, and the
			// result is written back.
			if( m_MissionInformation.weather == Weather.Random ) {
				int value = UnityEngine.Random.Range(0, 100);
				if(value < 50 ) {
					m_MissionInformation.weather = Weather.Sunny ;
				} else {
					m_MissionInformation.weather = Weather.Cloudiness ;
				}
				return m_MissionInformation.weather;
			} else {
				return m_MissionInformation.weather;
			}
		} else if(m_GameStatus == GameStatusNum.Tournament) {
			return m_TournamentConditionInformation.weather;
		}
		return m_FreeFishingInfo.weather;
	}
	
	/// <summary>
	/// Start hour from the info that matches GameStatus; any other mode returns 0.
	/// </summary>
	public int GetStartTime() {
		
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing) {
			return Singleton<GameManager>.Instance.GetFreeFishingInfo().startTimeHour;
		} else if((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			|| (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)) {
			return Singleton<GameManager>.Instance.GetMissionInformation.startTimeHour;
		} else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament) {
			return Singleton<GameManager>.Instance.GetTournamentConditionInformation.startTimeHour;
		}
		
		return 0;
	}
	
	public int GetEndTime() {
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing) {
			return Singleton<GameManager>.Instance.GetFreeFishingInfo().endTimeHour;
		} else if((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			|| (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)) {
			return Singleton<GameManager>.Instance.GetMissionInformation.endTimeHour;
		} else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament) {
			return Singleton<GameManager>.Instance.GetTournamentConditionInformation.endTimeHour;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Buckets the end hour: up to 9 gives 0, 10-13 gives 1, 14-18 gives 2, 19-21 gives 3 and later
	/// hours give -1. The GameSceneStartInit presets land one per bucket: end hours 8, 13, 18 and
	/// 21 give 0, 1, 2 and 3.
	/// </summary>
	public int GetEndTimeParameter() {
		
		int time = 0;
		
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing) {
			time = Singleton<GameManager>.Instance.GetFreeFishingInfo().endTimeHour;
		} else if((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			|| (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS)) {
			time =  Singleton<GameManager>.Instance.GetMissionInformation.endTimeHour;
		} 
		
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament) {
			time = Singleton<GameManager>.Instance.GetTournamentConditionInformation.endTimeHour;
		}
		
		return time <= 9 ? 0 : 
				time <= 13 ? 1 :
				time <= 18 ? 2 : 
				time <= 21 ? 3 : -1;
	}

	#region

	private bool mIsReReceiveFlag = false;
	public bool IsReReceiveFlag {
		get { return mIsReReceiveFlag; }
		set { mIsReReceiveFlag = value; }
	}

	private bool mIsReReceiveEventDataFlag = false;
	public bool IsReReceiveEventDataFlag {
		get { return mIsReReceiveEventDataFlag; }
		set { mIsReReceiveEventDataFlag = value; }
	}

	/// <summary>
	/// LoadGameToTitle checks this to decide whether to refresh server time.
	/// </summary>
	private bool mIsGetNiftyTimeFlag = false;
	public bool IsGetNiftyTimeFlag {
		get { return mIsGetNiftyTimeFlag; }
		set { mIsGetNiftyTimeFlag = value; }
	}
	#endregion

	#region モデルのサイズによる職人の釣果の採点料金変わる
	
	//再挑戦フラグ
	private int mClearMissionNum = -1;
	public int ClearMissionNum {
		get { return mClearMissionNum; }
		set { mClearMissionNum = value; }
	}
	
	// クリアした時にミッション報酬を表示しているかフラグ
	bool mOpenMissionWindowFlag = false;
	public bool OpenMissionWindowFlag {
		get { return mOpenMissionWindowFlag; }
		set { mOpenMissionWindowFlag = value; }
	}
	
	// アップグレードした時に広告を消して良いかフラグ
	bool mIsUpgradeWindowFlag = false;
	public bool IsUpgradeWindowFlag {
		get { return mIsUpgradeWindowFlag; }
		set { mIsUpgradeWindowFlag = value; }
	}
	
	bool mIsTimeUpFlag = false;
	//@タイムアップ用のフラグ
	public bool IsTimeUpFlag {
		get { return mIsTimeUpFlag; }
		set { mIsTimeUpFlag = value; }
	}
	
	int[] mOverKeeperSizeNum = new int[8];
	//@キープ以上の長さの魚を釣った数
	public void SetOverKeeperSizeNum(int index) {
		// No bounds check; index must be below 8.
		mOverKeeperSizeNum[index]++;
	}
	
	//@キープ以上の長さの魚を釣った数を返す
	public int GetOverKeeperSizeNum(int index) {
		return mOverKeeperSizeNum[index];
	}
	
	int[] mOverWeightNum = new int[8];
	
	//@キープ以上の重さの魚を釣った数
	public void SetOverWeightNum(int index) {
		mOverWeightNum[index]++;
	}
	
	//@キープ以上の重さの魚を釣った数を返す
	public int GetOverWeightNum(int index) {
		return mOverWeightNum[index];
	}
	
	//@Free用、キープ以上のサイズの匹数データを初期化
	public void InitOverKeeperSizeNum() {
		// Also resets the spawn-probability sums and the point count used by
		// SetFishCreateAverageProbability, so it must run before a run's points are registered;
		// LoadGameScene calls it.
		for(int i = 0; i < 8; i++) {
			mOverKeeperSizeNum[i] = 0;
			mFishCreateAverage[i] = 0;
		}
		mFishPointCount = 0;
	}
	
	//@Free用、キープ以上の重さの匹数データを初期化
	public void InitOverWeightNum() {
		// Clears entries 0 to 4 only; entries 5 to 7 keep their earlier counts.
		for(int i = 0; i < 5; i++) {
			mOverWeightNum[i] = 0;
		}
	}
	
	//各魚の発注確率の割合用(平均値でキープ以下1,1.1,1.15,1.2,1.3)
	int[] mFishCreateAverage = new int[8];
	
	//各平均値用に発注した場所
	int mFishPointCount = 0;

	/// <summary>
	/// Adds one point's probability for fish index; SetFishPointCount counts how many points were
	/// added.
	/// </summary>
	public void SetFishCreateAverage(int index,int probability) {
		mFishCreateAverage[index] += probability ;
	}
	
	public void SetFishPointCount() {
		mFishPointCount++;
	}
	
	/// <summary>
	/// Turns the sums into integer averages in place, so a sum of 23 over 4 points becomes 5. A
	/// second call divides again. With no points registered the sums are left as they are.
	/// </summary>
	public void SetFishCreateAverageProbability() {
		if(mFishPointCount == 0 ) {
			return;
		}
		
		for(int i = 0; i < mFishCreateAverage.Length; ++i) {
			mFishCreateAverage[i] /= mFishPointCount; 
		}
	}
	
	public int GetFishCreateAverage(int index) {
		return mFishCreateAverage[index];
	}

	#endregion

	#region FadeInGUI用変数
	
	int mTimeNum = 0;
	
	/// <summary>
	/// Cycles 0, 2, 3, 0: a step from 0 lands on 1 and is bumped to 2, and a step past 3 wraps to
	/// 0, so 1 is never kept.
	/// </summary>
	public void ChangeTime() {
		mTimeNum++;
		if( mTimeNum == 1 ) {
			mTimeNum++;
		}
		if( mTimeNum > 3 ) {
			mTimeNum = 0;
		}
	}
	
	public int GetChangeTime() {
		return mTimeNum;
	}
	
	/// <summary>
	/// Maps the device's local hour: 0-5 gives 0, 6-10 gives 1, 11-15 gives 2 and 16-23 gives 3.
	/// </summary>
	public int GetTime() {
		int time = DateTime.Now.Hour;
		return time <= 5 ? 0 : 
				time <= 10 ? 1 :
				time <= 15 ? 2 :
				time <= 18 ? 3 : 3;
	}
	
	#endregion
	
	#region MainMenu用
	
	//@デフォルトステージ用ルートのインデックス
	private int mPointCourseNumMemory = 0;
	
	public int PointCourseNumMemory {
		get {
			return mPointCourseNumMemory;
		}
		set {
			mPointCourseNumMemory = value;
		}
	}
	
	//@ミッションのランク用ルートのインデックス
	private int[,] mPointMissionNumMemory = new int[(int)CourseType.Num, 8] ;
	
	public int[,] PointMissionNumMemory {
		get {
			return mPointMissionNumMemory;
		}
		set {
			mPointMissionNumMemory = value;
		}
	}
	
	/// <summary>
	/// Reads or writes column 0 of the row for the current course.
	/// </summary>
	public int PointMissionNumMemory_Specific {
		get {
			return mPointMissionNumMemory[(int)getCourseType(),0];
		}
		set {
			mPointMissionNumMemory[(int)getCourseType(),0] = value;
		}
	}

	#endregion
	
	#region GameStart時に行う初期化
	
	/// <summary>
	/// Writes the inspector weather and a three-hour window chosen by m_StartTime into the
	/// free-fishing info; Noon gives 10 to 13. Only the hours change; minutes, season and water
	/// temperature keep their previous values.
	/// </summary>
	public void GameSceneStartInit() {
		
		m_FreeFishingInfo.weather = m_StartWeather;

		int startHour = 0;
		int endHour = 0;
		switch(m_StartTime) {
		case TimeStatus.Morning:
			startHour = 5;
			endHour = 8;
			break;
		case TimeStatus.Noon:
			startHour = 10;
			endHour = 13;
			break;
		case TimeStatus.Evening:
			startHour = 15;
			endHour = 18;
			break;
		case TimeStatus.Night:
			startHour = 18;
			endHour = 21;
			break;
		}
		
		m_FreeFishingInfo.startTimeHour = startHour;
		m_FreeFishingInfo.endTimeHour = endHour;
	}

	#endregion
	
	/// <summary>
	/// Free-fishing conditions, set through SetFreeFishingInfo and read by the condition getters,
	/// GetStartTime and GetEndTime.
	/// </summary>
	[Serializable]
	public struct FreeFishingInfo
	{
		public int startTimeHour;
		public int startTimeMinute;
		public int endTimeHour;
		public int endTimeMinute;

		public Season season;
		public Weather weather;
		public WaterTemperatureType waterTemperature;

		public UnityEngine.Vector3 initPosition;
		public UnityEngine.Vector3 initRotation;
	}


	#region mScrollBarPosY

	/// <summary>
	/// shopNum indexes the ShopNum-sized array with no range check.
	/// </summary>
	public void SetShopScrollBarPosY(int shopNum , float posY) {
		mShopScrollBarPosY[shopNum] = posY;
	}

	public float GetShopScrollBarPosY(int shopNum) {
		return mShopScrollBarPosY[shopNum];
	}

	public void SetSettingScrollBarPosY(int settingNum, float posY) {
		mSettingViewScrollBarPosY[settingNum] = posY;
	}

	public float GetSettingScrollBarPosY(int settingNum) {
		return mSettingViewScrollBarPosY[settingNum];
	}

	public int SettingViewNum {
		get {
			return mSettingViewNum;
		}

		set {
			mSettingViewNum = value;
		}
	}

	public void SetTitleShopScrollBarPosY(int shopNum, float posY) {
		mTitleShopScrollBarPosY[shopNum] = posY;
	}

	public float GetTitleShopScrollBarPosY(int shopNum) {
		return mTitleShopScrollBarPosY[shopNum];
	}

	#endregion

	public void SetMissionTotalPoint(int totalPoint) {
		_SaveData.playerData.MissionTotalPoint = totalPoint;
	}
	
	public int GetMissionTotalPoint() {
		return _SaveData.playerData.MissionTotalPoint ;
	}
	
	public void SetMissionTotalClear(int clearNum) {
		_SaveData.playerData.MissionTotalClear = clearNum;
	}
	
	public int GetMissionTotalClear() {
		return _SaveData.playerData.MissionTotalClear;
	}
	
	public void SetVSTotalPoint(int totalPoint) {
		_SaveData.playerData.VSTotalPoint = totalPoint;
	}
	
	public int GetVSTotalPoint() {
		return _SaveData.vsData.TotalPoint ;
	}
	
	public void SetVSTotalClear(int clearNum) {
		_SaveData.playerData.VSTotalClear = clearNum;
	}
	
	public int GetVSTotalClear() {
		return _SaveData.vsData.TotalClear;
	}

    #region Coin
    public bool AllCoinPresentFlag {
        get {
            return allCoinPresentFlag;
        }
        set {
            allCoinPresentFlag = value;
        }
    }

    public bool PersonCoinPresentFlag {
        get {
            return personCoinPresentFlag;
        }
        set {
            personCoinPresentFlag = value;
        }
    }

    public bool CoinPresentFlag {
        get {
            return coinPresentFlag;
        }
        set {
            coinPresentFlag = value;
        }
    }
    #endregion

    public int ReceiveDataTakeoverSendState {
        get { return receiveDataTakeoverSendState; }
        set { receiveDataTakeoverSendState = value; }
    }

    public bool IsBuyCoin {
        get {
            return _SaveData.systemData.IsUpgrade;
        }
        set {
            _SaveData.systemData.IsUpgrade = value;
        }
    }

    public bool IsAdNoDisplay {
        get {
            //アップグレードしたかフラグもしくはゲーム購入フラグ
            return (_SaveData.systemData.IsUpgrade|| _SaveData.playerData.BuyUpgrade);
        }
    }

	#region  プレイヤー情報変数
	/// <summary>
	/// Adds money, caps the balance at MaxMoney and saves at once. Only positive amounts add to
	/// CoinGetCount, which is also capped: a balance of 999,000 plus 5,000 ends at 999,999.
	/// </summary>
	public void AddPlayerMoney(int money) {
		_SaveData.playerData.Money += money;

		if( _SaveData.playerData.Money > MaxMoney ) {
			_SaveData.playerData.Money = MaxMoney;
		}
		
        //増えた場合の場合総コイン獲得数に計上count
        if(money > 0) {
            _SaveData.playerData.CoinGetCount += money;
            if (_SaveData.playerData.CoinGetCount > MaxMoney) {
                _SaveData.playerData.CoinGetCount = MaxMoney;
            }
        }
        Save();
	}

    /// <summary>
    /// 釣れたらExpを獲得
    /// </summary>
    /// <returns>true:レベルアップした false:なにもない</returns>
    /// <param name="isTackleGet">タックルを獲得したか</param>
    /// <param name="isStageRelease">ステージが解放されたか</param>
    public bool AddPlayerExp(int exp, out bool isTackleGet , out bool isStageRelease) {

		isTackleGet = false;
		isStageRelease = false;
		
		// The amount goes into both the lifetime total and the weekly total for the current
		// EventCourseDay; the ExpMax cap is applied afterwards to the lifetime total only.
		_SaveData.playerData.EXP += exp;
		_SaveData.playerData.addWeeklyExp(Singleton<NCMBEventManager>.Instance.EventCourseDay, exp);

		if (_SaveData.playerData.EXP > Bass3Define.ExpMax) {
			_SaveData.playerData.EXP = Bass3Define.ExpMax;
		}

		if (_SaveData.playerData.LV == MaxPlayerLV) {
			_SaveData.playerData.LV = MaxPlayerLV;
		} 
		bool ret = false;
		// 現在のレベルでExpが満たされているかどうか
		if (_SaveData.playerData.LV != MaxPlayerLV) {
			//次のレベルのexp
			int nextExp = 0;

			// nextExp is the total needed to leave the current level, summed over levels 1 to LV.
			// If the correction for level i+1 is not 1, that level adds round(i * BaseExpNum *
			// correction). Otherwise it adds (EXPCorrectionLevel - 1) * BaseExpNum *
			// EXPCorrectionVolume plus (i - (EXPCorrectionLevel - 1)) * BaseExpNum.
			for(int i = 1; i < Singleton<GameManager>.Instance.PlayerData.LV + 1 ; i++ ) {
				if(Singleton<DefineTable>.Instance.PlayerParame.GetEXPCorrection(i + 1) != 1f) {
					
					nextExp += Mathf.RoundToInt(i * Bass3Define.BaseExpNum * 
							Singleton<DefineTable>.Instance.PlayerParame.GetEXPCorrection(i +1));
				} else {
					nextExp += Mathf.RoundToInt((Singleton<DefineTable>.Instance.PlayerParame.EXPCorrectionLevel- 1) * Bass3Define.BaseExpNum *
							Singleton<DefineTable>.Instance.PlayerParame.EXPCorrectionVolume);
					
					nextExp += Mathf.RoundToInt(((i - (Singleton<DefineTable>.Instance.PlayerParame.EXPCorrectionLevel - 1)) * Bass3Define.BaseExpNum));
				}
			}

			// At most one level is gained per call, even if EXP already covers several thresholds;
			// the next call checks the next level.
			if ( _SaveData.playerData.EXP >= nextExp) {

				// レベルアップ
				_SaveData.playerData.LV++;

				// Ranks are checked in ascending order, and the last one reached wins.
				for(int i = 0 ; i < (int)PlayerRankNum.num ; ++i) {
					if(_SaveData.playerData.LV >= mPlayerRankStatus[i].ReleaseLv) {
						_SaveData.playerData.PlayerRank = (PlayerRankNum)i;
					}
				}
				
				//タックル獲得
				for (int i = 0; i < mTackleStatus.Length; ++i) {
					// Grants the first unlocked tackle not yet owned and stops, so one level-up
					// grants at most one tackle; isTackleGet reports it.
					if(_SaveData.playerData.LV >= mTackleStatus[i].ReleaseLevel) {
						if(_SaveData.playerData.getTacklePurchased((TackleManager.TackleType)i) == false) {
							_SaveData.playerData.setTacklePurchased((TackleManager.TackleType)i);
							isTackleGet = true;
							break;
						}
					}
				}
				
				//ポイントマップ解放
				for(int i = 0 ; i < TournamentMaxNum; i++) {
					// Same single-grant rule for stage sections: the first of the ten map points
					// whose ReleaseLv is reached and whose display segment is still locked gets
					// released.
					if(_SaveData.playerData.LV >= GetMissionMapInfoPoint(i).ReleaseLv ) {
						if(_SaveData.courseRelease.CourseReleaseFlag[Singleton_Data<CourseSegmentManager>.Instance.DisplaySegmentNumber[i]] == false) {
							_SaveData.courseRelease.AddCourseReleaseFlag(Singleton_Data<CourseSegmentManager>.Instance.DisplaySegmentNumber[i]);
							isStageRelease = true;
							break;
						}
					}	
				}
				ret = true;
			} else {
				isTackleGet = false;
				return ret;
			}
		}
        return ret;
	}
	
	/// <summary>
	/// Applies the same single tackle grant and single section release as a level-up, without
	/// changing the level or saving.
	/// </summary>
	public void DebugGetTackle() {
		for (int i = 0; i < mTackleStatus.Length; ++i) {
			if(_SaveData.playerData.LV >= mTackleStatus[i].ReleaseLevel) {
				if(_SaveData.playerData.getTacklePurchased((TackleManager.TackleType)i) == false) {
					_SaveData.playerData.setTacklePurchased((TackleManager.TackleType)i);
					break;
				}
			}
		}
		for(int i = 0 ; i < TournamentMaxNum; i++) {
			if(_SaveData.playerData.LV >= GetMissionMapInfoPoint(i).ReleaseLv ) {
				if(_SaveData.courseRelease.CourseReleaseFlag[Singleton_Data<CourseSegmentManager>.Instance.DisplaySegmentNumber[i]] == false) {
					_SaveData.courseRelease.AddCourseReleaseFlag(Singleton_Data<CourseSegmentManager>.Instance.DisplaySegmentNumber[i]);
					break;
				}
			}	
		}
	}

	/// <summary>
	/// Read-only: money changes go through AddPlayerMoney, which applies the cap and saves.
	/// </summary>
	public int PlayerMoney { get { return _SaveData.playerData.Money; } }

	public int PlayerLV {
		get { return _SaveData.playerData.LV; }
		set { _SaveData.playerData.LV = value; }
	}

	public int PlayerEXP {
		get { return _SaveData.playerData.EXP; }
		set { _SaveData.playerData.EXP = value; }
	}

	public string PlayerName {
		get { return _SaveData.playerData.Name; }
		set { _SaveData.playerData.Name = value; }
	}

	/// <summary>
	/// Read-only: the rank changes only through AddPlayerExp and updateRank.
	/// </summary>
	public PlayerRankNum PlayerRank { get { return _SaveData.playerData.PlayerRank; } }


	#endregion


	#region Option情報变数

	/// <summary>
	/// Exposes 0 to 1 but stores 0 to 100 as an int. The cast truncates, so 0.555 is stored as 55.
	/// </summary>
	public float BGMVolume {
		get { return _SaveData.systemData.BGMVolume / 100.0f; }
		set { float valBGM = 100.0f * value;
		_SaveData.systemData.BGMVolume = (int)valBGM;}
	}

	public float SEVolume {
		get { return _SaveData.systemData.SEVolume / 100.0f; }
		set { float valBGM = 100.0f * value;
		_SaveData.systemData.SEVolume = (int)valBGM; }
	}

	// @現在のイベントNO
	public int EventNum {
		get { return _SaveData.systemData.EventNum; }
		set { _SaveData.systemData.EventNum = value; }
	}

	// @現在の中ボスに設定されているイベントNo
	public int EventBonusNum {
		get { return _SaveData.systemData.EventBonusNum; }
		set { _SaveData.systemData.EventBonusNum = value; }
	}

	// @今日の日にち用
	public DateTime NowDayTime {
		get { return _SaveData.systemData.NowDayTime; }
		set { _SaveData.systemData.NowDayTime = value; }
	}

	// @イベントの日にち用
	public DateTime BonusDayTime {
		get { return _SaveData.systemData.BonusDayTime; }
		set { _SaveData.systemData.BonusDayTime = value; }
	}

	public int NextDisplayOwnCompanyAdIndex {
		get{ return _SaveData.systemData.NextDisplayOwnCompanyAdIndex; }
		set{ _SaveData.systemData.NextDisplayOwnCompanyAdIndex = value; }
	}

	public bool OpenUpgradeOneDayFlag {
		get{ return _SaveData.systemData.OpenUpgradeOneDayFlag; }
		set{ _SaveData.systemData.OpenUpgradeOneDayFlag = value; }
	}

	public bool OpenTournamentOneDayFlag {
		get{ return _SaveData.systemData.OpenTournamentOneDayFlag; }
		set{ _SaveData.systemData.OpenTournamentOneDayFlag = value; }
	}
	public bool OpenEventOneDayFlag {
		get{ return _SaveData.systemData.OpenEventOneDayFlag; }
		set{ _SaveData.systemData.OpenEventOneDayFlag = value; }
	}
	#endregion
	

	#region Save時に変則でするデータ
	
	/// <summary>
	/// Direct reference to the save's player data; DataTakeoverInitData replaces it along with
	/// _SaveData.
	/// </summary>
	public SaveData.PlayerData PlayerData { get { return _SaveData.playerData; } }
	
	public void updateRank() {
		// As in AddPlayerExp, the highest rank whose ReleaseLv has been reached.
		for(int i = (int)PlayerRankNum.num - 1 ; i >= 0 ; --i) {
			if(_SaveData.playerData.LV >= mPlayerRankStatus[i].ReleaseLv) {
				_SaveData.playerData.PlayerRank = (PlayerRankNum)i;
				break;
			}
		}
	}
	
	#endregion
	
	#region 魚関連

	#region お魚データの保存
	
	/// <summary>
	/// Thin wrappers that forward to SaveData.fishData by fish index.
	/// </summary>
	public void setMaxWeight(int index , float size) { _SaveData.fishData.setMaxWeight(index, size); }
	public float getMaxWeight(int index) { return _SaveData.fishData.getMaxWeight(index); }
	
	public void setMaxLength(int index , float size) { _SaveData.fishData.setMaxLength(index, size); }
	public float getMaxLength(int index) { return _SaveData.fishData.getMaxLength(index); }
	
	public void addMonsterSizeFishing(int index) { _SaveData.fishData.addMonsterSizeFishing(index); }
	public int monsterSizeFishing(int index) { return _SaveData.fishData.getMonsterSizeFishing(index); }
	public void setMonsterSizeFishing(int index , int num) { _SaveData.fishData.setMonsterSizeFishing(index, num); }

	public void setFishFlag(int stageNum ,int fishNum, bool flag) { _SaveData.fishData.setFishFlag(stageNum, fishNum, flag); }
	public bool getFishFlag(int stageNum , int fishNum) { return _SaveData.fishData.getFishFlag(stageNum, fishNum); }
	#endregion

	
	#region 週間ランキングのお魚データ保存
	//@週間お魚ランキングここから
	
	public bool setWeeklyFishData(int fishNum, float weight ,float length) { 
		// Passes the bool from SaveData through unchanged.
		return _SaveData.fishData.setWeeklyFishData(fishNum, weight ,length); 
	}

	public long getWeeklyFishData(int fishNum , int day) { return _SaveData.fishData.getWeeklyFishData(fishNum, day); }
	
	public void InitWeeklyFishData(int fishNum) {
		_SaveData.fishData.InitWeeklyFishData(fishNum);
	}

	public void setWeeklyFishDataIndex(int index , int fishNum,long data) {
		_SaveData.fishData.setWeeklyFishDataIndex(index,fishNum,data);
	}

	//@週間お魚ランキングここまで
	#endregion
	
	#region ミッション用のスター数と魚群データの保存
	
	public void setStarNum(CourseType courseType, int missionIndex, int starNum) { _SaveData.missionData.setStarNum(courseType, missionIndex, starNum); }
	
	/// <summary>
	/// Mission and VS progress live in separate save sections: the plain methods use missionData,
	/// and the VS and _VS methods use vsData.
	/// </summary>
	public void setVSStarNum(CourseType courseType, int missionIndex, int starNum) { _SaveData.vsData.setStarNum(courseType, missionIndex, starNum); }
	
	public int getStarNum(CourseType courseType, int missionIndex) { return _SaveData.missionData.getStarNum(courseType, missionIndex) ; }
	
	public int getVSStarNum(CourseType courseType, int missionIndex) { return _SaveData.vsData.getStarNum(courseType, missionIndex) ; }

	/// <summary>
	/// Reads the same vsData value as getVSStarNum; the VS release checks call it under this name.
	/// </summary>
	public int getStarNum_VS(CourseType courseType, int missionIndex) { return _SaveData.vsData.getStarNum(courseType, missionIndex) ; }
	
	public bool isCourseRelease_VS(CourseType courseType, int missionIndex) { return _SaveData.vsData.getCourseRelease(courseType, missionIndex); }
	
	public void setCourseRelease_VS(CourseType courseType, int missionIndex) { _SaveData.vsData.setCourseRelease(courseType, missionIndex); }

	public bool isCourseRelease(CourseType courseType, int missionIndex) { return _SaveData.missionData.getCourseRelease(courseType, missionIndex); }

	public void setCourseRelease(CourseType courseType, int missionIndex) { _SaveData.missionData.setCourseRelease(courseType, missionIndex); }

	/// <summary>
	/// Counts released missions in missionData; the VS release rules use this same count.
	/// </summary>
	public int getCourseReleaseNum(CourseType courseType) { return _SaveData.missionData.getCourseReleaseNum(courseType); }

	public void setOncePlay(CourseType courseType, int missionIndex) { _SaveData.missionData.setOncePlay(courseType, missionIndex); }

	/// <summary>
	/// Runs the release rules for each course that has a release table, passing the array index as
	/// the CourseType. Any status other than Mission uses the VS rules.
	/// </summary>
	public void checkReleaseCourse(GameStatusNum Status = GameStatusNum.Mission) {
		int max = m_MissionInfoRelease.Length;
		for (int i = 0; i < max; ++i) {
			
			CourseType course = (CourseType)i;
			
			if(Status == GameStatusNum.Mission) {
				checkReleaseCourseCore(course);
			} else {
				checkReleaseCourseCore_VS(course);
			}
		}
	}



	void checkReleaseCourseCore(CourseType courseType) {
		MissionInfoReleaseTbl tbl = m_MissionInfoRelease[(int)courseType];
		// A UnityEngine.Object tests true only when the table reference is assigned and not
		// destroyed, so courses without a table are skipped.
		if (tbl == true) {
			// Mission release tables are scanned for 10 entries (TournamentMaxNum); VS tables are
			// scanned for 6.
			for (int tblCnt = 0; tblCnt < TournamentMaxNum; ++tblCnt) {
				
				switch(tbl.getMissionInfoRelease(tblCnt).missionType) {
				// Opens entry tblCnt when mission MissionCrearNo has at least one star and the
				// course clear count reaches CrearNum.
				case MissionReleaseType.CrearNumRelease:
					if (getStarNum(courseType, tbl.getMissionInfoRelease(tblCnt).MissionCrearNo) > 0) {
						if (getMissionClearNum(courseType) >= tbl.getMissionInfoRelease(tblCnt).CrearNum) {
							setCourseRelease(courseType, tblCnt);
						}
					}
					break;
					
				// Same clear-count test, but the prerequisite is that mission MissionCrearNo is
				// released rather than starred.
				case MissionReleaseType.ReleaseNumRelease:
					if (isCourseRelease(courseType, tbl.getMissionInfoRelease(tblCnt).MissionCrearNo)) {
						if (getMissionClearNum(courseType) >= tbl.getMissionInfoRelease(tblCnt).CrearNum) {
							setCourseRelease(courseType, tblCnt);
						}
					}
					break;
					
				// Opens the entry once PlayerLV reaches its playerLv.
				case MissionReleaseType.LvRelease:
					if (PlayerLV >= tbl.getMissionInfoRelease(tblCnt).playerLv) {
						setCourseRelease(courseType, tblCnt);
						
					}
					break;
					
				// Compares the number of released missions on the course with MissionReleaseNum.
				case MissionReleaseType.MissionNumRelease:
					if (getCourseReleaseNum(courseType) >= tbl.getMissionInfoRelease(tblCnt).MissionReleaseNum) {
						setCourseRelease(courseType, tblCnt);
					}
					break;
					
				// Opens the entry once mission MissionStarNo has at least StarNum stars.
				case MissionReleaseType.StarRelease:
					if (getStarNum(courseType, tbl.getMissionInfoRelease(tblCnt).MissionStarNo) >= tbl.getMissionInfoRelease(tblCnt).StarNum) {
						setCourseRelease(courseType, tblCnt);
					}
					break;
					
				case MissionReleaseType.MissionCompoundingRelease:
					checkReleaseMissionCompoundingReleaseCore(tbl, courseType, tblCnt);
					break;
					
				case MissionReleaseType.NoneRelease:
					setCourseRelease(courseType, tblCnt);
					break;
				}
			}
		}
	}

	//@vs
	void checkReleaseCourseCore_VS(CourseType courseType) {
		// Mirror of checkReleaseCourseCore that uses VS stars, VS clears and VS releases.
		MissionInfoReleaseTbl tbl = m_MissionInfoRelease[(int)courseType];
		if (tbl == true) {
			for (int tblCnt = 0; tblCnt < 6 ; ++tblCnt) {
				
				switch(tbl.getMissionInfoRelease(tblCnt).missionType) {
				case MissionReleaseType.CrearNumRelease:
					if (getStarNum_VS(courseType, tbl.getMissionInfoRelease(tblCnt).MissionCrearNo) > 0) {
						if (getMissionClearNum_VS(courseType) >= tbl.getMissionInfoRelease(tblCnt).CrearNum) {
							setCourseRelease_VS(courseType, tblCnt);
						}
					}
					break;
					
				case MissionReleaseType.ReleaseNumRelease:
					if (isCourseRelease_VS(courseType, tbl.getMissionInfoRelease(tblCnt).MissionCrearNo)) {
						if (getMissionClearNum_VS(courseType) >= tbl.getMissionInfoRelease(tblCnt).CrearNum) {
							setCourseRelease_VS(courseType, tblCnt);
						}
					}
					break;
					
				case MissionReleaseType.LvRelease:
					if (PlayerLV >= tbl.getMissionInfoRelease(tblCnt).playerLv) {
						setCourseRelease_VS(courseType, tblCnt);

					}
					break;
					
				case MissionReleaseType.MissionNumRelease:
					// The released-mission count here comes from the mission data through
					// getCourseReleaseNum, while the release is written to the VS data.
					if (getCourseReleaseNum(courseType) >= tbl.getMissionInfoRelease(tblCnt).MissionReleaseNum) {
						setCourseRelease_VS(courseType, tblCnt);
					}
					break;
					
				case MissionReleaseType.StarRelease:
					if (getStarNum_VS(courseType, tbl.getMissionInfoRelease(tblCnt).MissionStarNo) >= tbl.getMissionInfoRelease(tblCnt).StarNum) {
						setCourseRelease_VS(courseType, tblCnt);
					}
					break;
					
				case MissionReleaseType.MissionCompoundingRelease:
					checkReleaseMissionCompoundingReleaseCore(tbl, courseType, tblCnt, true);
					break;
					
				case MissionReleaseType.NoneRelease:
					setCourseRelease_VS(courseType, tblCnt);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// In And mode the course opens only when the number of starred missions equals
	/// getMissionDataNum(). In Or mode it opens on the first starred mission. Entries of -1 are
	/// skipped in both modes. With isVS the VS stars and releases are used.
	/// </summary>
	void checkReleaseMissionCompoundingReleaseCore(MissionInfoReleaseTbl releaseTbl, CourseType courseType, int iCnt, bool isVS = false) {
		// The delegates choose the VS or the mission star and release methods once, so the loop
		// below serves both.
		System.Func<CourseType, int, int> starNumOf = isVS ? (System.Func<CourseType, int, int>)getStarNum_VS : getStarNum;
		System.Action<CourseType, int> release = isVS ? (System.Action<CourseType, int>)setCourseRelease_VS : setCourseRelease;
		int cnt = releaseTbl.getMissionInfoRelease (iCnt).MissionData.Length;
		int miniumNum = releaseTbl.getMissionInfoRelease (iCnt).getMissionDataNum ();
		
		// With MissionData {3, 5, -1} and getMissionDataNum() of 2 in And mode, missions 3 and 5
		// both starred give andOrCnt 2 and the entry opens. In Or mode a star on mission 3 alone
		// would open it.
		int andOrCnt = 0;
		
		//条件式の件数分回る
		for(int i = 0 ; i < cnt ; ++i) {
			if(releaseTbl.getMissionInfoRelease (iCnt).MissionData[i] != -1) {
				if(releaseTbl.getMissionInfoRelease(iCnt).isAndOr == true) {
					//And条件
					if(starNumOf(courseType, releaseTbl.getMissionInfoRelease(iCnt).MissionData[i]) > 0) {
						andOrCnt ++;
					}
				} else {
					//Or条件
					if(starNumOf(courseType,releaseTbl.getMissionInfoRelease(iCnt).MissionData[i]) > 0) {
						release(courseType, iCnt);
						return;
					}
				}
			}
		}
		
		if(releaseTbl.getMissionInfoRelease(iCnt).isAndOr == true) {
			//And条件
			if(andOrCnt == miniumNum) {
				release(courseType, iCnt);
			}
		}
	}
	
	/// <summary>
	/// Course-level release flags; AddPlayerExp also sets these through DisplaySegmentNumber.
	/// </summary>
	public void AddCourseReleaseFlag(CourseType type) { _SaveData.courseRelease.AddCourseReleaseFlag(type); }

	public bool[] CourseReleaseFlag { get { return _SaveData.courseRelease.CourseReleaseFlag; } }

	public void setOncePlayFlag(CourseType courseType, int missionIndex, bool flag) { _SaveData.missionData.setOncePlayFlag(courseType, missionIndex, flag); }

	public bool getOncePlay(CourseType courseType, int missionIndex) { return _SaveData.missionData.getOncePlay(courseType, missionIndex); }

	public int getMissionClearNum() { return _SaveData.missionData.getMissionClearNum(); }

	public int getMissionClearNum(CourseType course) { return _SaveData.missionData.getMissionCourseClearNum(course); }
	//@
	public int getVSClearNum(CourseType course) { return _SaveData.vsData.getMissionCourseClearNum(course); }	

	public int getStarCourseNum(CourseType course) { return _SaveData.missionData.getStarCourseNum(course); }
	
	public int getSumStarNum() { return _SaveData.missionData.getSumStarNum(); }
	
	public int getSumStageStarNum(CourseType courseType) { return _SaveData.missionData.getSumStageStarNum(courseType); }

	public bool getOncePlay_VS(CourseType courseType, int missionIndex) { return _SaveData.vsData.getOncePlay(courseType, missionIndex); }

	public void setOncePlayFlag_VS(CourseType courseType, int missionIndex, bool flag) { _SaveData.vsData.setOncePlayFlag(courseType, missionIndex, flag); }

	public int getMissionClearNum_VS() { return _SaveData.vsData.getMissionClearNum(); }
	
	public int getMissionClearNum_VS(CourseType course) { return _SaveData.vsData.getMissionCourseClearNum(course); }	
	
	public int getStarCourseNum_VS(CourseType course) { return _SaveData.vsData.getStarCourseNum(course); }
	
	public int getSumStarNum_VS() { return _SaveData.vsData.getSumStarNum(); }
	
	public int getSumStageStarNum_VS(CourseType courseType) { return _SaveData.vsData.getSumStageStarNum(courseType); }
	
	public void checkErrorMissionData() { _SaveData.missionData.checkErrorMissionData(); }


	#endregion

	#region フリーステージのミッションデータ保存
	
	public void setFishFishingFlag(CourseType courseType , int fishNum , bool flag) {_SaveData.freeData.SetFishFishingFlag(courseType, fishNum, flag); }
	
	public void setQuestParameter(CourseType courseType , FreeQuestConditions status , int nowNum , int allNum) { _SaveData.freeData.SetQuestParameter(courseType, status, nowNum, allNum); }
	
	public void AddFishFishingFlag(CourseType courseType, int fishNum) { _SaveData.freeData.AddFishFishingFlag(courseType, fishNum); }
	
	public void setNextQuest(CourseType courseType , int fishNum) { _SaveData.freeData.SetNextQuest(courseType, fishNum); }
	
	public FreeQuestConditions getQuest(CourseType courseType) { return _SaveData.freeData.GetQuest(courseType); }
	
	public bool getPointFishFishingFlag(CourseType courseType , int fishNum) { return _SaveData.freeData.GetPointFishFishingFlag(courseType, fishNum); }

	/// <summary>
	/// The free-map FishNum of the course is passed along as the number of fish to check.
	/// </summary>
	public bool getAllFishFishingFlag(CourseType courseType) { return _SaveData.freeData.GetAllFishFishingFlag(courseType,
                                                                               m_MapExcelData.MapInfo[0].FreeMap[(int)courseType].FishNum); }
	
	public int getAllFishFishingNum(CourseType courseType) { return _SaveData.freeData.GetAllFishFishingNum(courseType,
                                                                               m_MapExcelData.MapInfo[0].FreeMap[(int)courseType].FishNum); }
	
	public int getAllFishFishingAllNumVariable(CourseType courseType) { return _SaveData.freeData.GetAllFishFishingAllNumVariable(courseType,
                                                                               m_MapExcelData.MapInfo[0].FreeMap[(int)courseType].FishNum); }			//魚の種類だからFishNumNum
	
	public int getAllFishFishingAllNum(CourseType courseType) { return _SaveData.freeData.GetAllFishFishingAllNum(courseType,
                                                                               m_MapExcelData.MapInfo[0].FreeMap[(int)courseType].FishNum); }							//魚の種類だからFishNumNum
	
	/// <summary>
	/// Records a caught fish against the current free-fishing quest. AllKinds counts any fish type
	/// on the course list, BigSize only Big fish and MonsterSize only Boss fish. The flag index is
	/// the fish's position in the course's FishType list; types not on the list, or a Complete
	/// quest, record nothing.
	/// </summary>
	public void setQuestFish(FishManager.FishType fishType , SchoolChild.SizeType size) {
		FreeQuestConditions quest = _SaveData.freeData.GetQuest(mCourseType);
		if (quest == FreeQuestConditions.Complete) {
			return;
		}
		
		BaseMapData.FreeMapData data = m_MapExcelData.MapInfo[0].FreeMap[(int)mCourseType];
		
		if (quest == FreeQuestConditions.AllKinds) {
			for (int i = 0; i < data.FishType.Length ; ++i) {
				if (data.FishType[i] == fishType) {
					_SaveData.freeData.AddFishFishingFlag(mCourseType, i);
					break;
				}
			}
		} else if ( ( (size == SchoolChild.SizeType.Big) && (quest == FreeQuestConditions.BigSize) ) || ( (size == SchoolChild.SizeType.Boss) && (quest == FreeQuestConditions.MonsterSize) ) ) {
			for (int i = 0; i < data.FishType.Length; ++i) {
				if (data.FishType[i] == fishType) {
					_SaveData.freeData.AddFishFishingFlag(mCourseType, i);
					break;
				}
			}
		}
	}
	
	#endregion
	
	#region トーナメントの記録

	#region トロフィーのデータ保存
	
	/// <summary>
	/// Trophy and tournament records forward to SaveData.tournamentData by tournament index.
	/// </summary>
	public int getGoldTrophyNum(int tournamentIndex) { return _SaveData.tournamentData.getGoldTrophyNum(tournamentIndex); }

	public int getSilverTrophyNum(int tournamentIndex) { return _SaveData.tournamentData.getSilverTrophyNum(tournamentIndex); }

	public int getBronzeTrophyNum(int tournamentIndex) { return _SaveData.tournamentData.getBronzeTrophyNum(tournamentIndex); }

	public int getSumGoldTrophy() { return _SaveData.tournamentData.getSumGoldTrophy(); }

	public int getSumSilverTrophy() { return _SaveData.tournamentData.getSumSilverTrophy(); }

	public int getSumBronzeTrophy() { return _SaveData.tournamentData.getSumBronzeTrophy(); }

	public void addTrophyNum(TrophyType trophyType,int tournamentIndex) { _SaveData.tournamentData.addTrophyNum(trophyType, tournamentIndex); }

	public long getTournamentRankingScore(int day) { return _SaveData.tournamentData.getTournamentRankingScore(day); }

	public void setTournamentRankingScore(long score) { _SaveData.tournamentData.setTournamentRankingScore(score); }

	public long getTournamentRankingScore2(int tournamentNum) { return _SaveData.tournamentData.getTournamentRankingScore2(tournamentNum); }

	public void setTournamentRankingScore2(int tournamentNum,long score) {  _SaveData.tournamentData.setTournamentRankingScore2(tournamentNum, score); }
	
	public long getTournamentRankingScoreIndex(int index) { return _SaveData.tournamentData.getTournamentRankingScoreIndex(index); }
	
	public void setTournamentRankingScoreIndex(int index,long data) { _SaveData.tournamentData.setTournamentRanfkingScoreIndex(index,data); }
	
	public void SetPlayDataLvID(int index,int indexID) { _SaveData.tournamentData.SetPlayDataLvID(index,indexID); }
	
	public int GetPlayDataLvID(int index) { return _SaveData.tournamentData.GetPlayDataLvID(index); }
	
	public void setGoldTrophyNum(int tournamentIndex, int num) { _SaveData.tournamentData.setGoldTrophyNum(tournamentIndex, num); }
	
	public void setSilverTrophyNum(int tournamentIndex, int num) { _SaveData.tournamentData.setSilverTrophyNum(tournamentIndex, num); }
	
	public void setBronzeTrophyNum(int tournamentIndex, int num) { _SaveData.tournamentData.setBronzeTrophyNum(tournamentIndex, num); }
	
	#endregion
	
	/// <summary>
	/// The join state is stored per tournament as an int rather than a bool.
	/// </summary>
	public void setTournamentJoinFlag(int tournamentNum,int flag) { _SaveData.tournamentData.setTournamentJoinFlag(tournamentNum, flag); }

	public int getTournamentJoinFlag(int tournamentNum) { return _SaveData.tournamentData.getTournamentJoinFlag(tournamentNum); }
	
	#endregion

	#region イベントの記録

	#region カウントデータのデータ保存

	/// <summary>
	/// Tutorial catches are ignored. Counter 00 also raises IsEventDataUpdate; counter 01 does not.
	/// </summary>
	public void AddEventData00(int add) {
        if (Singleton<GameManager>.Instance.GameStatus != GameStatusNum.Tutorial) {
            _SaveData.eventData.AddEventData00(add);
            IsEventDataUpdate = true;
        }
	}

	public void AddEventData01(int add) {
        if (Singleton<GameManager>.Instance.GameStatus != GameStatusNum.Tutorial) {
            _SaveData.eventData.AddEventData01(add);
        }
    }

	public void setEventData00(int value) { _SaveData.eventData.setEventData00(value); }

	public void setEventData01(int value) { _SaveData.eventData.setEventData01(value); }

    public void EventDataReset() { _SaveData.eventData.EventDataReset(); }

	public int getEventData00() { return _SaveData.eventData.getEventData00(); }

	public int getEventData01() { return _SaveData.eventData.getEventData01(); }
	#endregion

	#region ビンゴの切り替わった後情報データ保存

	public void setBingoType(int index,EventBingoCardGUI.BingoType bingoType) { _SaveData.eventData.setBingoType(index, bingoType); }

	public EventBingoCardGUI.BingoType getBingoType(int index) { return _SaveData.eventData.getBingoType(index); }
	
	#endregion
	
	#region イベント情報のデータ保存

	/// <summary>
	/// Event records are keyed by an EventType value cast to int; CheckEventReward reads the old
	/// reward flag and the score this way.
	/// </summary>
	public double getEventIndexData(int eventType) { return _SaveData.eventData.getEventIndexData(eventType); }

    public double getEventIndexOldData(int eventType) { return _SaveData.eventData.getEventIndexOldData(eventType); }

    public void setEventIndexData(int eventType ,double data) { _SaveData.eventData.setEventIndexData(eventType, data); }

	public int getEventRewardFlag(int eventType) { return _SaveData.eventData.getEventRewardFlag(eventType); }

    public int getOldEventRewardFlag(int eventType) { return _SaveData.eventData.getOldEventRewardFlag(eventType); }

    public void setEventRewardFlag(int eventType ,int rewardFlag) { _SaveData.eventData.setEventRewardFlag(eventType, rewardFlag); }

    public int getEventReward(int eventType) { return _SaveData.eventData.getEventReward(eventType); }

    public double getEventIndexDataIndex(int index) { return _SaveData.eventData.getEventIndexDataIndex(index); }
	
    public int getEventRewardFlagIndex(int index) { return _SaveData.eventData.getEventRewardFlagIndex(index); }
	#endregion

	#region ビンゴの穴データ保存

	/// <summary>
	/// Bingo holes are not marked during the tutorial.
	/// </summary>
	public void setHoleBingo(Fish fish) {
        if (Singleton<GameManager>.Instance.GameStatus != GameStatusNum.Tutorial) {
            _SaveData.eventData.setHoleBingo(fish);
        }
    }

	public bool getHoleBingo(int index) { return _SaveData.eventData.getHoleBingo(index); }

    public bool getTempHoleBingo(int index) { return _SaveData.eventData.getTempIsBingoHole(index); }
	
	public void setTempIsBingoHole() { _SaveData.eventData.setTempIsBingoHole(); }
	
	public void setHoleBingo(int index, bool flag) { _SaveData.eventData.setHoleBingo(index, flag); }
	
	public void setTempIsBingoHole(int index , bool flag) { _SaveData.eventData.setTempIsBingoHole(index, flag); }
	
	#endregion

	#region イベント開始日にち

	public int getStartEventDay() { return _SaveData.eventData.getStartEventDay(); }

	public void setStartEventDay(int day) { _SaveData.eventData.setStartEventDay(day); }

	#endregion
	
	//@必要経験値の取得用
	public int getPlayerExpInfoTbl(int lv) {
		// Needed experience from the inspector table; AddPlayerExp computes its own threshold from
		// DefineTable instead.
		return m_PlayerExpInfoTbl.getPlayerExpInfo(lv).m_exp;
	}
	
	public int getEventType() { return _SaveData.eventData.getEventType(); }

	public void setEventType(int eventNum) { _SaveData.eventData.setEventType(eventNum); }

	#endregion

	#endregion

	#region Save()

	/// <summary>
	/// Writes the local save; AddPlayerMoney, NowVersionCheck and OnApplicationPause call it.
	/// </summary>
	public void Save() { _SaveData.Save(); }

	public void Load() { _SaveData.Load(); }

	public void SetCloudData()
	{
		_SaveData.SetCloudData();
	}

	public void CloudDataConnect() {
		_SaveData.CloudDataConnect();
	}

	/// <summary>
	/// Copies game data into the cloud container and marks it for saving without sending;
	/// SetCloudData_SaveConnect adds the send.
	/// </summary>
	public void SetCloudData_SetNsData() {
		_SaveData.SetCloudData();
		_SaveData.CloudDataSaveSet();
	}

	public void SetCloudData_SaveConnect() {
		_SaveData.SetCloudData();
		_SaveData.CloudDataSaveSet();
		_SaveData.SendCloudData();
	}

	/// <summary>
	/// Ends one pending sync by lowering the connecting count. Cloud data is applied only during
	/// first cloud setup or a restore; otherwise local data is copied into the cloud container.
	/// Both flags are then cleared, so the next success takes the copy path.
	/// </summary>
	public void CloudLodeSucces() {
		Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_publicAdd(-1);
		if ( isGameCloudInit == true || isRestore == true ) {
			_SaveData.CloudDataLode();
		}
		else {
			_SaveData.SetCloudData();
		}
		isGameCloudInit = false;
		isRestore = false;

    }

	/// <summary>
	/// A failure only lowers the pending sync count.
	/// </summary>
	public void CloudLodeFailure() {
		Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_publicAdd(-1);
	}
	
	public void CreateCloudSave() {
		_SaveData.SetCloudData();
		_SaveData.CloudDataSaveSet();
		_SaveData.SaveCreate();
	}
	
	public void CloudSaveEnd() {
		Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_publicAdd(-1);
	}

	/// <summary>
	/// Deletes the stored data, replaces _SaveData with a new instance and loads it again, so all
	/// the wrappers here read from the new store afterwards.
	/// </summary>
	public void DataTakeoverInitData() {
		_SaveData.DeleteData();
		_SaveData = null;
		_SaveData = new SaveData();
		Load();
	}

	#endregion
	
	//@Amazon端末かどうか判定
	public bool KindleCheck() {
		
		// Reads android.os.Build.MANUFACTURER through AndroidJavaClass and compares it with one
		// fixed manufacturer name.
		string manufacturer = string.Empty;
		AndroidJavaClass build = new AndroidJavaClass("android.os.Build");
		manufacturer = build.GetStatic<string>("MANUFACTURER");
		
		if(manufacturer == "Amazon") {
			return true;
		} else {
			return false;
		}
	}

    public int ClearStarNum {
        get { return mClearStarNum; }
        set { mClearStarNum = value; }
    }

	#region フィッシング進捗リスト用

	/// <summary>
	/// No range check on the index; size must be 0 to 3.
	/// </summary>
	public void FishSizeNum(int size) {
		mFishSizeNum[size] ++;
	}
	public int GetFishSizeNum(int size) {
		return mFishSizeNum[size];
	}
	public void InitFishSizeNum() {
		for(int i = 0 ; i < 4 ; i++) {
			mFishSizeNum[i] = 0;
		}
	}
	
	public void StageFishNum(int kind) {
		mStageFishNum[kind] ++;
	}
	public int GetStageFishNum(int kind) {
		return mStageFishNum[kind];
	}
	/// <summary>
	/// The parameterless overload resets all eight kind counters and the three deep-fish counters;
	/// LoadGameScene calls it before each run.
	/// </summary>
	public void StageFishNum() {
		for(int i = 0; i < 8 ; i++) {
			mStageFishNum[i] = 0;
		}
		mDeepFishGroupAddMax = 0;
		mDeepFishGroupAddNum = 0;
		mDeepFishAddNum = 0;
	}
	
	public void DeepFishGroupAddMax(int num) {
		mDeepFishGroupAddMax += num;
	}
	public void DeepFishGroupAdd() {
		mDeepFishGroupAddNum ++;
	}
	public void DeepFishAdd(int num) {
		mDeepFishAddNum += num;
	}
	public int GetDeepFishGroupAddMax() {
		return mDeepFishGroupAddMax;
	}
	public int GetDeepFishGroupAddNum() {
		return mDeepFishGroupAddNum;
	}
	public int GetDeepFishAddNum() {
		return mDeepFishAddNum;
	}
	
	public void PositionType(int type) {
		mPositionType[type] ++;
	}
	public int GetPositionType(int type) {
		return mPositionType[type];
	}
	/// <summary>
	/// The parameterless overload resets the four position counters.
	/// </summary>
	public void PositionType() {
		for(int i = 0 ; i < 4 ; i++) {
			mPositionType[i] = 0;
		}
	}
	
	#endregion
	
	#region chartCondition
	
	MapExcelData m_MapExcelData = null;

	public MapExcelData MapExcelData {
		get { return m_MapExcelData; }
	}
	
	/// <summary>
	/// Reads the current course's mission table like SetmissionInfo, but does not store the result.
	/// </summary>
	public MissionInfoTbl.MissionInfo GetMissionInfo(int num) {
		return m_MapExcelData.MissionInfo[0].MissionInfoTbl[(int)mCourseType].MissionInfo[num];
	}
	public MissionInfoTbl.MissionInfo GetVSInfo(int num) {
		return m_MapExcelData.VSInfo[0].MissionInfoTbl[(int)mCourseType].MissionInfo[num];
	}
	
	public BaseMapData.FreeMapData GetFreeMapInfoPoint() {
		return m_MapExcelData.MapInfo[0].FreeMap[(int)mCourseType];
	}
	
	public BaseMapData.DefaultMap GetMissionMapInfoPoint() {
		return m_MapExcelData.MapInfo[0].MissionMap[(int)mCourseType];
	}
	
	/// <summary>
	/// Looks up by map index rather than by CourseType; AddPlayerExp passes 0 to 9.
	/// </summary>
	public BaseMapData.DefaultMap GetMissionMapInfoPoint(int num) {
		return m_MapExcelData.MapInfo[0].MissionMap[num];
	}
	
	#endregion
	
	#region タックルやプレイヤーの評価管理
	
	TackleStatus[] mTackleStatus;

	public TackleStatus[] Tackle_Status {
		get {
			return mTackleStatus;
		}
	}
	PlayerRank[] mPlayerRankStatus;
	public PlayerRank[] PlayerRankStatus {
		get {
			return mPlayerRankStatus;
		}
	}
	#endregion
	
	#region メインシーンないで再読み込みしないと、初期化が挟まって起動不可
	
	/// <summary>
	/// The GUI camera belongs to each scene, so the reference is looked up again after every level
	/// load; a scene without a GUICamera object makes GetComponent throw here.
	/// </summary>
	void OnLevelWasLoaded() {
		m_GUICamera = GameObject.Find("GUICamera").GetComponent<Camera>();
	}
	
	#endregion

    private LocalizeInfoData m_LocalizeInfo;

    public LocalizeInfoData LocalizeInfo {
        get { return m_LocalizeInfo; }
    }

    /// <summary>
    /// Applies a finished reward ad to whichever GUI is present. The in-game GUI handles hook-off
    /// retry, time-up continue and coin presents; the menu GUI handles stage release, coin shuffle
    /// and item rewards. Other states, or no GUI at all, change nothing.
    /// </summary>
    public void RewardSucces(AdmobRewardManager.RewardState status) {
        if (Singleton<InGameGUIManager>.IsAlive) {
            switch (status) {
                case AdmobRewardManager.RewardState.HookOff:
                    Singleton<InGameGUIManager>.Instance.LookEndMovie();
                    GoogleAnalyticsV3.instance.LogEvent("RewardAds", Bass3Define.Analytics_RewardSucces + "HookOffRetry", "Label",
                            0);
                    GoogleAnalyticsV3.instance.LogEvent("HookOffRetryNum", Singleton<InGameGUIManager>.Instance.ReStartFightNum.ToString(), "Label",
                            0);
                break;
                case AdmobRewardManager.RewardState.TimeUp:
                    Singleton<PlayerManager>.Instance.Player.FightButtonCollisionActive(true);
                    Singleton<InGameGUIManager>.Instance.DrawReStartMessage();
                    Singleton<StageFlow>.Instance.IsContinue = true;
                    GoogleAnalyticsV3.instance.LogEvent("RewardAds", Bass3Define.Analytics_RewardSucces + "TimeUpRetry", "Label",
                            0);
                break;
                case AdmobRewardManager.RewardState.CoinPresents:
                    Singleton<InGameGUIManager>.Instance.GetRewardCoin();
                    GoogleAnalyticsV3.instance.LogEvent("RewardAds", Bass3Define.Analytics_RewardSucces + "CoinPresent", "Label",
                            0);
                break;
            }
		} else if (Singleton<GameGUIManager>.IsCreateAlive) {
            switch (status) {
                case AdmobRewardManager.RewardState.StageRelease:
                    Singleton<GameManager>.Instance.UnLockMission();
                    GoogleAnalyticsV3.instance.LogEvent("RewardAds", Bass3Define.Analytics_RewardSucces + "UnLockMission", "Label",
                            0);
                break;
                case AdmobRewardManager.RewardState.CoinPresents:
                    Singleton<GameGUIManager>.Instance.CoinBonusGUI.StartShuffle();
                    GoogleAnalyticsV3.instance.LogEvent("RewardAds", Bass3Define.Analytics_RewardSucces + "RewardCoin", "Label",
                            0);
                break;
                case AdmobRewardManager.RewardState.ItemPresents:
                    Singleton<GameGUIManager>.Instance.RewardItemGUI.GetRewardItem();
                    GoogleAnalyticsV3.instance.LogEvent("RewardAds", Bass3Define.Analytics_RewardSucces + "RewardItem", "Label",
                            0);
                break;
            }
        }
    }

    /// <summary>
    /// A failed time-up reward still resumes the continue exactly as a success does; the other
    /// failures only log an analytics event.
    /// </summary>
    public void RewardFailure(AdmobRewardManager.RewardState status) {
        if (Singleton<InGameGUIManager>.IsAlive) {
            switch (status) {
                case AdmobRewardManager.RewardState.HookOff:
                    Singleton<InGameGUIManager>.Instance.FailureMovieReward();
                    GoogleAnalyticsV3.instance.LogEvent("RewardAds", Bass3Define.Analytics_RewardFailure + "HookOffRetry", "Label",
                            0);
                break;
                case AdmobRewardManager.RewardState.TimeUp:
                    Singleton<PlayerManager>.Instance.Player.FightButtonCollisionActive(true);
                    Singleton<InGameGUIManager>.Instance.DrawReStartMessage();
                    Singleton<StageFlow>.Instance.IsContinue = true;
                    GoogleAnalyticsV3.instance.LogEvent("RewardAds", Bass3Define.Analytics_RewardFailure + "TimeUpRetry", "Label",
                            0);
                break;
                case AdmobRewardManager.RewardState.CoinPresents:
                    GoogleAnalyticsV3.instance.LogEvent("RewardAds", Bass3Define.Analytics_RewardFailure + "CoinPresent", "Label",
                            0);
                break;
            }
		} else if (Singleton<GameGUIManager>.IsCreateAlive) {
            switch (status) {
                case AdmobRewardManager.RewardState.StageRelease:
                    GoogleAnalyticsV3.instance.LogEvent("RewardAds", Bass3Define.Analytics_RewardFailure + "UnLockMission", "Label",
                            0);
                break;
                case AdmobRewardManager.RewardState.CoinPresents:
                    GoogleAnalyticsV3.instance.LogEvent("RewardAds", Bass3Define.Analytics_RewardFailure + "RewardCoin", "Label",
                            0);
                break;
                case AdmobRewardManager.RewardState.ItemPresents:
                    GoogleAnalyticsV3.instance.LogEvent("RewardAds", Bass3Define.Analytics_RewardFailure + "RewardItem", "Label",
                            0);
                break;
            }
        }
    }

	/// <summary>
	/// True for the VS speed-fishing conditions while GameStatus is VS. The mask holds bits 10, 11
	/// and 12 (7168), so VS_SpeedFishingWeight (11) tests 2048 against it.
	/// </summary>
	public bool GetInfiniteTimeMission {
		get { return (((int)InfiniteTimeMissionMask & (1 << (int)m_MissionInformation.conditionType)) != 0) && (GameStatus == GameStatusNum.VS); }
	}

	#region ミッションのフラグ判定定数
	/// <summary>
	/// An enum-typed constant used as a plain bit set; a member value above 31 would not fit in the
	/// int shift.
	/// </summary>
	public const ConditionType InfiniteTimeMissionMask = (ConditionType)(
		(1 << (int)ConditionType.VS_SpeedFishingNum) |
		(1 << (int)ConditionType.VS_SpeedFishingWeight) |
		(1 << (int)ConditionType.VS_SpeedFishingLength));

	#endregion

	/// <summary>
	/// The mask bits 7, 8 and 9 (896) cover the three plain VS conditions; VS_MaxWeight gives 256
	/// &amp; 896, which is non-zero, so it counts when GameStatus is VS.
	/// </summary>
	public bool GetCommonVSMission {
		get { return (((int)CommonVSMissionMask & (1 << (int)m_MissionInformation.conditionType)) != 0) && (GameStatus == GameStatusNum.VS); }
	}

	#region ミッションのフラグ判定定数
	public const ConditionType CommonVSMissionMask = (ConditionType)(
		(1 << (int)ConditionType.VS_FishNum) |
		(1 << (int)ConditionType.VS_MaxWeight) |
		(1 << (int)ConditionType.VS_MaxLength));
	#endregion

	/// <summary>
	/// Coin purchase counts as possible whenever NCMBEventManager reports the network reachable;
	/// PurchaseEndFlag uses the opposite.
	/// </summary>
	public bool IsPossibleBuyCoin() {

        bool isReach =  Singleton<NCMBEventManager>.Instance.IsReachableNetwork();

        return isReach;
	}

    /// <summary>
    /// No range check; index selects one of the NPC tables assigned in the inspector.
    /// </summary>
    public TournamentNpcDataTbl GetTournamentNpcDataTbl(int index) {
        return mTournamentNpcDataTbl[index];
    }

    //@フェイド後処理をロードシーンに行う場合
    bool mLoadNpcDataFadeOutFlag = false;

    public bool LoadNpcDataFadeOutFlag {
        get { return mLoadNpcDataFadeOutFlag;}
        set { mLoadNpcDataFadeOutFlag = value; }
    }

    //@トーナメント用ロードシーン名
    public void LoadTournamentScene() {
        // Second half of the tournament transition: clears the flag that
        // CompleteLoadNpcDataFadeOut set, unpauses for the scaled-time wait and starts the same
        // load coroutine. It does not set IsInGameFlag before loading or raise the sync count;
        // LoadNextTournamentScene already raised it.
        mLoadNpcDataFadeOutFlag = false;
        IsPause = false;
        iTween.Stop();
        StartCoroutine("LoadNextSceneName");
    }

    /// <summary>
    /// Fade callback named in LoadNextTournamentScene; it only raises the flag and leaves the load
    /// itself to LoadTournamentScene.
    /// </summary>
    private void CompleteLoadNpcDataFadeOut() {
        mLoadNpcDataFadeOutFlag = true;
    }
    
    Vector3 mTournamentInitPos;

    public Vector3 TournamentInitPos {
        get { return mTournamentInitPos; }
        set { mTournamentInitPos = value; }
    }

    Vector3 mTournamentInitRotation;

    public Vector3 TournamentInitRotation {
        get { return mTournamentInitRotation; }
        set { mTournamentInitRotation = value; }
    }

    int mTournamentInformationDay;

    public int TournamentInformationDay {
        get { return mTournamentInformationDay; }
        set { mTournamentInformationDay = value; }
    }

    private bool mLoadFishPlacementEnd = false;

    public bool LoadFishPlacementEnd {
        get { return mLoadFishPlacementEnd; }
        set { mLoadFishPlacementEnd = value; }
    }

    int mOldDay = 0;

    public int OldDay {
        get { return mOldDay; }
        set { mOldDay = value; }
    }

    /// <summary>
    /// Entry point for ordinary scene changes: stores the target and fades out, after which Fade
    /// calls CompleteFadeOut on this object by name.
    /// </summary>
    public void LoadNextScene(string sceneName) {
        Singleton<DebugManager>.Instance.DebugLog("LoadNextScene " + sceneName);
        NextSceneName = sceneName;
        Singleton<Fade>.Instance.FadeOut(Singleton<Fade>.Instance.DefaultFadeTime, gameObject, "CompleteFadeOut");
    }

    /// <summary>
    /// Fades with CompleteLoadNpcDataFadeOut as the callback and raises the sync count now, because
    /// that callback does not.
    /// </summary>
    public void LoadNextTournamentScene(string sceneName) {
        Singleton<DebugManager>.Instance.DebugLog("LoadNextScene " + sceneName);
        NextSceneName = sceneName;
        Singleton<Fade>.Instance.FadeOut(Singleton<Fade>.Instance.DefaultFadeTime, gameObject, "CompleteLoadNpcDataFadeOut");
        Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_Load(1);
    }

    private bool mIsAdmobRectangleActive;

    public bool IsAdmobRectangleActive {
        get { return mIsAdmobRectangleActive; }
        set { mIsAdmobRectangleActive = value; }
    }

    /// <summary>
    /// When ads may be shown and the AdMob rectangle is ready, the screen fades out behind it and
    /// mIsAdmobRectangleActive is set. When ads may be shown but it is not ready,
    /// OnesCompanyRectangle is displayed instead. With ads turned off nothing happens.
    /// </summary>
    public void OpenRectangle() {
        if (!Singleton<GameManager>.Instance.IsAdNoDisplay &&
            AdmobRectangleManager.Instance.IsRectangleReady())
        {
            Singleton<Fade>.Instance.FadeOut();
            AdmobRectangleManager.Instance.show();
            mIsAdmobRectangleActive = true;
        }
		else if ( !Singleton<GameManager>.Instance.IsAdNoDisplay && !AdmobRectangleManager.Instance.IsRectangleReady() )
		{
			OnesCompanyRectangle.Instance.Display();
		}
      
    }

    /// <summary>
    /// Only undoes the AdMob path by fading back in and hiding it; the OnesCompanyRectangle display
    /// is not closed here.
    /// </summary>
    public void CloseRectangle() {
        if (!Singleton<GameManager>.Instance.IsAdNoDisplay &&
               mIsAdmobRectangleActive) {
            Singleton<Fade>.Instance.FadeIn();
            AdmobRectangleManager.Instance.hide();
            mIsAdmobRectangleActive = false;
        }
    }

    private bool mIsTutorialAd;

    public bool IsTutorialAd {
        get { return mIsTutorialAd; }
        set { mIsTutorialAd = value; }
    }

    private bool isOnesUpgradeFlag;

    public bool IsOnesUpgradeFlag {
        get { return isOnesUpgradeFlag; }
        set { isOnesUpgradeFlag = value; }
    }

    private PreviewMenuManager.SelectModePreview mSelectModePreview;

    public PreviewMenuManager.SelectModePreview PreviewIsSelectMode {
        get { return mSelectModePreview; }
        set { mSelectModePreview = value; }
    }
    
    /// <summary>
    /// Captures the screen into a PNG and hands it to SocialConnector. The texture is created first
    /// and the coroutine waits for the end of the frame, so ReadPixels copies a fully rendered
    /// frame.
    /// </summary>
    private System.Collections.IEnumerator sendShareImage()
    {
        int width = Screen.width;
        int height = Screen.height;
        Texture2D texSS = new Texture2D(width, height, TextureFormat.RGB24, false);
        yield return new WaitForEndOfFrame();   // 一度WaitForEndオブジェクトを経由させる

        Rect rect = new Rect(0, 0, width, height);
        texSS.ReadPixels(rect, 0, 0);
        texSS.Apply();

        // The PNG goes to persistentDataPath under a fixed name and overwrites the previous share
        // image.
        byte[] screenshot = texSS.EncodeToPNG();
        //フルパスを指定
        string path = Application.persistentDataPath + "/shareimage.png";
        File.WriteAllBytes(path, screenshot);
        // Waits two seconds of scaled time before sharing, so a paused game holds the share back.
        yield return new WaitForSeconds(2.0f);

        yield return new WaitForEndOfFrame();

        //非Editor環境のみ
        if (!Application.isEditor) {
            // Sharing runs only outside the editor.
            if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese) {
                SocialConnector.Share("Bass3DII \n", "https://play.google.com/store/apps/details?id=com.example.bassfishing3DII \n", path);
            } else {
                SocialConnector.Share("Bass3DII \n", "https://play.google.com/store/apps/details?id=com.example.bassfishing3DII \n", path);
            }
        }

    }

    /// <summary>
    /// Starts the capture coroutine; the share itself follows about two seconds later.
    /// </summary>
    public void ShareAction() {
        StartCoroutine(sendShareImage());
    }

}
