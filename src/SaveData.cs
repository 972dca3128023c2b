/*
 * Stores the whole player save as one object made of nested section classes. It is written with
 * System.Text.Json, fields included, to one file under the persistent data path, and the same JSON
 * string is copied into an NCMB object. Loading goes through FromJson, which rejects JSON that
 * lacks any section and then calls each section's Fit so its arrays take their current lengths; a
 * missing or unreadable file yields a fresh player instead. Uploading runs SetCloudData, then
 * CloudDataSaveSet, then SendCloudData, which share mCloudJson and mCloudObject. Downloading runs
 * CloudDataConnect and then CloudDataLode, and both network paths report back to GameManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;
using NCMB;

/// <summary>
/// プレイヤーのセーブデータ一式。Application.persistentDataPath の JSON ファイルに丸ごと保存し、
/// 無い・壊れている時は新規プレイヤーの初期値で始める。クラウド(NCMB)にも同じ JSON を写しとして置く。
/// </summary>
[Serializable]
public class SaveData {

	#region 定数

	/// <summary>
	/// Combined with the persistent data path in FilePath. Save first writes a sibling file with
	/// ".tmp" appended and then moves it over this name.
	/// </summary>
	private const string SaveFileName = "savedata.json";
	// クラウドの写しを置くクラス名とキー
	private const string CloudClassName = "CloudSaveData";
	/// <summary>
	/// Field on the cloud object that holds the whole save as one JSON string. CloudDataConnect
	/// accepts a fetched object only when this key exists and its value is a string.
	/// </summary>
	private const string CloudDataKey = "SaveData";

	/// <summary>
	/// Leading dimension of the course-indexed arrays in FishData, FreeData and MissionData, and
	/// the length of CourseRelease flags, so changing the course enum changes every one of those
	/// flattened layouts.
	/// </summary>
	private const int CourseNum = (int)GameManager.CourseType.Num;
	private const int MissionNum = Bass3Define.MissionMaxNum;
	// 魚の種類ごとの記録数(週間の更新フラグと同じ 32)
	private const int FishKindNum = 32;
	// トーナメントの記録の枠(トーナメント表とプロフィールのトロフィー配列の 10)
	private const int TournamentSlotNum = 10;
	/// <summary>
	/// Lengths of the boat, face and clothes purchase arrays and of the big-fish ranking. Fit
	/// resizes loaded arrays to these, so changing a value pads or trims existing saves the next
	/// time they load.
	/// </summary>
	private const int BoatNum = 6;
	private const int AvatarNum = 20;
	private const int FishSizeRankingNum = 3;

	/// <summary>
	/// The same options serve the file and the cloud copy, so both JSON strings have one shape.
	/// IncludeFields is needed because every section stores public fields or [JsonInclude] private
	/// fields rather than properties. IgnoreReadOnlyProperties keeps get-only values such as
	/// TotalPoint and USAFishLength out of the JSON. AllowNamedFloatingPointLiterals lets NaN or
	/// Infinity floats be written and read back instead of throwing.
	/// </summary>
	private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions {
		IncludeFields = true,
		IgnoreReadOnlyProperties = true,
		NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
		WriteIndented = true,
	};

	#endregion

	/// <summary>
	/// Every section is built with its defaults, so a new SaveData is already a complete
	/// fresh-player save. FromJson rejects any loaded save in which one of these sections is null.
	/// </summary>
	public SystemData systemData = new SystemData();
	public PlayerData playerData = new PlayerData();
	public FishData fishData = new FishData();
	public FreeData freeData = new FreeData();
	public MissionData missionData = new MissionData();
	/// <summary>
	/// VS records use the same MissionData layout as solo missions but are stored separately.
	/// </summary>
	public MissionData vsData = new MissionData();
	public TournamentData tournamentData = new TournamentData();
	public EventData eventData = new EventData();
	public CourseRelease courseRelease = new CourseRelease();
	/// <summary>
	/// Server object IDs. CloudDataLode keeps the local instance of this section instead of the
	/// cloud one.
	/// </summary>
	public NiftyCloudData m_NiftyCloud = new NiftyCloudData();

	// クラウドへ送る(またはクラウドから読んだ)セーブの JSON と、その送信用オブジェクト
	private string mCloudJson;
	/// <summary>
	/// Both fields are private and lack [JsonInclude], so neither is written into the JSON.
	/// mCloudObject is built by CloudDataSaveSet and reused by SendCloudData.
	/// </summary>
	private NCMBObject mCloudObject;

	/// <summary>
	/// セーブファイルの場所
	/// </summary>
	public static string FilePath {
		// Recomputed on each access; Save, Load and DeleteData all read it.
		get { return Path.Combine(Application.persistentDataPath, SaveFileName); }
	}

	#region ローカル保存

	/// <summary>
	/// Serializes this whole object, every section included. I/O and permission errors are only
	/// logged, so callers cannot tell that the write failed; any other exception propagates.
	/// </summary>
	public void Save() {
		string path = FilePath;
		string temp = path + ".tmp";
		try {
			// 書き込み途中で落ちても前のファイルが残るよう、書き終えてから置き換える
			File.WriteAllText(temp, JsonSerializer.Serialize(this, JsonOptions));
			// The move replaces an existing save in one step. If the write above throws, the old
			// file stays untouched and only the .tmp file may be left behind.
			File.Move(temp, path, true);
		} catch (IOException e) {
			Debug.LogError("SaveData.Save: " + e.Message);
		} catch (UnauthorizedAccessException e) {
			Debug.LogError("SaveData.Save: " + e.Message);
		}
	}

	/// <summary>
	/// ファイルから読む。無い・壊れている時は新規プレイヤーのデータにする。
	/// </summary>
	public void Load() {
		SaveData loaded = null;
		string path = FilePath;
		if (File.Exists(path)) {
			try {
				// FromJson returns null both for malformed JSON and for a missing section. An
				// IOException while reading also leaves loaded as null.
				loaded = FromJson(File.ReadAllText(path));
			} catch (IOException e) {
				Debug.LogWarning("SaveData.Load: " + e.Message);
			}
			if (loaded == null) {
				Debug.LogWarning("SaveData.Load: 壊れたセーブデータのため新規データで始めます");
			}
		}
		// Reached when no file exists or when the file could not be used. The fresh data is only
		// held in memory until something calls Save.
		if (loaded == null) {
			loaded = new SaveData();
			// Only a brand-new player gets the starter lures; loaded saves keep their own lure
			// counts.
			loaded.playerData.InitLure();
		}
		// Swaps the section references into this instance instead of replacing the object, so code
		// that already holds this SaveData sees the loaded data.
		CopyFrom(loaded);
	}

	/// <summary>
	/// Removes only the file. The sections in memory keep their values until Load runs again.
	/// </summary>
	public void DeleteData() {
		string path = FilePath;
		if (File.Exists(path)) {
			File.Delete(path);
		}
	}

	/// <summary>
	/// サーバーのオブジェクトIDを書き換えた時に呼ばれる。IDもセーブに含まれるので丸ごと保存する。
	/// </summary>
	public void SaveNiftyCloudData() {
		// The object IDs live in m_NiftyCloud inside this same object, so persisting them means
		// writing the entire save.
		Save();
	}

	/// <summary>
	/// Shallow copy: the sections become shared by reference with data. mCloudJson and mCloudObject
	/// are not copied.
	/// </summary>
	private void CopyFrom(SaveData data) {
		systemData = data.systemData;
		playerData = data.playerData;
		fishData = data.fishData;
		freeData = data.freeData;
		missionData = data.missionData;
		vsData = data.vsData;
		tournamentData = data.tournamentData;
		eventData = data.eventData;
		courseRelease = data.courseRelease;
		m_NiftyCloud = data.m_NiftyCloud;
	}

	/// <summary>
	/// JSON を読む。形が合わない・欠けた項目がある時は null。配列の長さは今の大きさに合わせる。
	/// </summary>
	private static SaveData FromJson(string json) {
		SaveData data;
		try {
			// Malformed text raises JsonException, which maps to null here. A JSON literal null
			// deserializes to a null data object and is rejected by the check below.
			data = JsonSerializer.Deserialize<SaveData>(json, JsonOptions);
		} catch (JsonException) {
			return null;
		}
		// A save that lacks any one section is discarded whole rather than partly repaired.
		// SystemData has no arrays, so it is checked here but has no Fit.
		if (data == null || data.systemData == null || data.playerData == null || data.fishData == null
			|| data.freeData == null || data.missionData == null || data.vsData == null || data.tournamentData == null
			|| data.eventData == null || data.courseRelease == null || data.m_NiftyCloud == null) {
			return null;
		}
		// Runs after the null checks so each Fit can assume its section exists. Each Fit brings
		// arrays written by a save with different lengths to the sizes this code indexes.
		data.playerData.Fit();
		data.fishData.Fit();
		data.freeData.Fit();
		data.missionData.Fit();
		data.vsData.Fit();
		data.tournamentData.Fit();
		data.eventData.Fit();
		data.courseRelease.Fit();
		data.m_NiftyCloud.Fit();
		return data;
	}

	// 長さ n の配列にする(足りない分は fill、余りは捨てる)
	private static T[] Fit<T>(T[] array, int n, T fill) {
		// Returns the very same array when the length already matches; otherwise it builds a new
		// one.
		if (array != null && array.Length == n) {
			return array;
		}
		// Example: [1,2] with n = 4 and fill 0 gives [1,2,0,0]; a five-element array with n = 3
		// keeps the first three; a null array gives n copies of fill.
		T[] result = new T[n];
		for (int i = 0; i < n; i++) {
			result[i] = (array != null && i < array.Length) ? array[i] : fill;
		}
		return result;
	}

	/// <summary>
	/// Used for initializers whose default is not the type's zero value, such as -1 for a
	/// tournament that was never joined.
	/// </summary>
	private static T[] Filled<T>(int n, T value) {
		T[] array = new T[n];
		for (int i = 0; i < n; i++) {
			array[i] = value;
		}
		return array;
	}

	#endregion

	#region クラウド

	/// <summary>
	/// 今のセーブ内容をクラウドへ送る写しにする
	/// </summary>
	public void SetCloudData() {
		// Takes a snapshot of the current state. Changes made afterwards are not sent until this
		// is called again.
		mCloudJson = JsonSerializer.Serialize(this, JsonOptions);
	}

	/// <summary>
	/// 写しを送信用のオブジェクトに詰める。前に保存したオブジェクトがあればそれを上書きする。
	/// </summary>
	public void CloudDataSaveSet() {
		// A snapshot is taken only when none exists, so an older snapshot or one fetched by
		// CloudDataConnect is sent as it is.
		if (mCloudJson == null) {
			SetCloudData();
		}
		// A new object is built on each call. Setting ObjectId from a stored SaveDataId makes
		// SaveAsync update that record; with no ID it creates a new record.
		mCloudObject = new NCMBObject(CloudClassName);
		if (!string.IsNullOrEmpty(m_NiftyCloud.SaveDataId)) {
			mCloudObject.ObjectId = m_NiftyCloud.SaveDataId;
		}
		mCloudObject[CloudDataKey] = mCloudJson;
	}

	/// <summary>
	/// 写しをクラウドに保存する。終わったら GameManager.CloudSaveEnd で通信数を戻す。
	/// </summary>
	public void SendCloudData() {
		if (mCloudObject == null) {
			CloudDataSaveSet();
		}
		// The counter is raised before the reachability check. Both the offline return and the
		// async callback call CloudSaveEnd, so each call lowers it exactly once.
		Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_publicAdd(1);
		if (!Singleton<NCMBEventManager>.Instance.IsReachableNetwork()) {
			Singleton<GameManager>.Instance.CloudSaveEnd();
			return;
		}
		// The callback captures this local, so if mCloudObject is replaced before the save
		// finishes, the ObjectId read later still comes from the object that was actually sent.
		NCMBObject obj = mCloudObject;
		obj.SaveAsync((NCMBException e) => {
			// On error SaveDataId is left unchanged, so the next upload targets the same record,
			// or creates one if there was none.
			if (e != null) {
				Debug.LogWarning("SaveData.SendCloudData: " + e.ErrorMessage);
			} else if (m_NiftyCloud.SaveDataId != obj.ObjectId) {
				// 新規作成の時は ID を控えておく
				m_NiftyCloud.SaveDataId = obj.ObjectId;
				// A newly created record's ID is written to the local file right away, so later
				// uploads update that record instead of creating another.
				Save();
			}
			// Runs on success and on failure, which balances the increment made before SaveAsync.
			Singleton<GameManager>.Instance.CloudSaveEnd();
		});
	}

	/// <summary>
	/// クラウドに新しい写しを作る(前のオブジェクトは使わない)
	/// </summary>
	public void SaveCreate() {
		// The cleared ID is only in memory until the callback in SendCloudData stores the new one
		// and saves. This sends whatever snapshot mCloudJson already holds and takes a fresh one
		// only when none exists.
		m_NiftyCloud.SaveDataId = null;
		CloudDataSaveSet();
		SendCloudData();
	}

	/// <summary>
	/// クラウドの写しを取ってくる。結果は GameManager.CloudLodeSucces / CloudLodeFailure で返す
	/// (どちらも通信数を一つ戻す)。まだ写しが無い時・圏外の時は失敗。
	/// </summary>
	public void CloudDataConnect() {
		// Raised before any check. Every path below ends in exactly one CloudLodeSucces or
		// CloudLodeFailure, each of which lowers it again.
		Singleton<NCMBEventManager>.Instance.AddSyncConnectingCount_publicAdd(1);
		string id = m_NiftyCloud.SaveDataId;
		// Without a stored ID there is no record to fetch, so this fails without touching the
		// network.
		if (string.IsNullOrEmpty(id) || !Singleton<NCMBEventManager>.Instance.IsReachableNetwork()) {
			Singleton<GameManager>.Instance.CloudLodeFailure();
			return;
		}
		NCMBObject obj = new NCMBObject(CloudClassName);
		obj.ObjectId = id;
		obj.FetchAsync((NCMBException e) => {
			// Succeeds only when there is no error, the key exists and its value is a string.
			// Anything else, such as a record without the key, counts as a failure.
			if (e == null && obj.ContainsKey(CloudDataKey) && obj[CloudDataKey] is string) {
				// Replaces any upload snapshot held in mCloudJson. CloudDataLode then reads from
				// here.
				mCloudJson = (string)obj[CloudDataKey];
				Singleton<GameManager>.Instance.CloudLodeSucces();
			} else {
				Singleton<GameManager>.Instance.CloudLodeFailure();
			}
		});
	}

	/// <summary>
	/// 取ってきた写しでローカルのデータを置き換えて保存する。この端末のものである
	/// サーバーのID・アプリのバージョン・IsInjustice はそのまま残す。
	/// </summary>
	public void CloudDataLode() {
		// Does nothing until CloudDataConnect has stored a non-empty string.
		if (string.IsNullOrEmpty(mCloudJson)) {
			return;
		}
		// Goes through the same validation and array fitting as the local file, so a malformed
		// cloud copy leaves the local data as it was.
		SaveData cloud = FromJson(mCloudJson);
		if (cloud == null) {
			Debug.LogWarning("SaveData.CloudDataLode: クラウドのデータが読めません");
			return;
		}
		// These values are copied onto the cloud sections before CopyFrom, so this device keeps
		// them.
		cloud.systemData.IsInjustice = systemData.IsInjustice;
		cloud.systemData.ApplyVersion = systemData.ApplyVersion;
		// Keeps this device's object IDs, SaveDataId included, so later uploads still target the
		// record this device knows.
		cloud.m_NiftyCloud = m_NiftyCloud;
		CopyFrom(cloud);
		// Writes the merged data to disk at once, so it survives a restart.
		Save();
	}

	#endregion

	#region システム

	/// <summary>
	/// Has no arrays and no Fit. A JSON that lacks one of these fields leaves its initializer value
	/// in place, for example volume 80.
	/// </summary>
	[Serializable]
	public class SystemData {
		// 音量は 0～100
		public int BGMVolume = 80;
		public int SEVolume = 80;
		public bool IsVibration = true;
		// 最後に起動したアプリのバージョン(1.2.3 → 10203)
		public int ApplyVersion;
		// 広告を消すアップグレードを買ったか
		public bool IsUpgrade;
		// 正規版チェックで不正と判断されたか(GameManager が立てる)
		public bool IsInjustice;
		public int EventNum;
		public int EventBonusNum;
		/// <summary>
		/// System.Text.Json writes DateTime values as ISO 8601 strings.
		/// </summary>
		public DateTime NowDayTime;
		public DateTime BonusDayTime;
		public int NextDisplayOwnCompanyAdIndex;
		public bool OpenUpgradeOneDayFlag;
		public bool OpenTournamentOneDayFlag;
		public bool OpenEventOneDayFlag;
	}

	#endregion

	#region プレイヤー

	/// <summary>
	/// Player progress and inventory. The arrays are private and [JsonInclude], so they are changed
	/// only through the accessors below, several of which clamp their values.
	/// </summary>
	[Serializable]
	public class PlayerData {
		private const string DefaultName = "Player";

		public string Name = DefaultName;
		public int LV = 1;
		public int EXP;
		/// <summary>
		/// Starting coins for a new player.
		/// </summary>
		public int Money = (int)Bass3Define.FastStartCoin;
		public GameManager.PlayerRankNum PlayerRank = GameManager.PlayerRankNum.Beginner;
		// 今までに手に入れたコインの合計
		public int CoinGetCount;
		public int MissionTotalPoint;
		public int MissionTotalClear;
		public int VSTotalPoint;
		public int VSTotalClear;
		// ゲーム購入(アップグレード)済みか
		public bool BuyUpgrade;
		public bool FirstStart;
		public bool ReleaseMemorialFlag;
		public bool IsMyWaterTank;
		// プロフィールをサーバーへ送り直す必要があるか
		public bool IsProfileUpdateConnect = true;
		// 受け取り済みのコインプレゼントの値(全員向け・個人向け)
		public int AllCoinPresent;
		public int PersonCoinPresent;
		// メニューの水槽のコース(日替わり)
		public GameManager.CourseType CourseType = GameManager.CourseType.HR_00;
		public int CourseNum;
		public DateTime UpdateDayTime;
		// 大物記録(大きい順 3 匹)
		public FishSizeRanking[] FishSizeRankingList = NewFishSizeRankingList();

		/// <summary>
		/// Both lure arrays are indexed by lure type. A level of 0 means not owned, which
		/// addLureOwned relies on.
		/// </summary>
		[JsonInclude] private int[] mLureLv = new int[(int)BassLure.LureType.Num];
		[JsonInclude] private int[] mLureOwned = new int[(int)BassLure.LureType.Num];
		[JsonInclude] private int[] mItemPossessionNum = new int[Bass3Define.ItemKindMax];
		/// <summary>
		/// Each purchase array starts with only index 0 owned.
		/// </summary>
		[JsonInclude] private bool[] mTacklePurchased = InitTackle();
		[JsonInclude] private bool[] mBoatPurchased = Owned(BoatNum);
		[JsonInclude] private bool[] mFacePurchased = Owned(AvatarNum);
		[JsonInclude] private bool[] mClothesPurchased = Owned(AvatarNum);
		[JsonInclude] private int mEquipFace;
		[JsonInclude] private int mEquipClothes;
		/// <summary>
		/// The equip fields start at 0, the same index that Owned marks as owned.
		/// </summary>
		[JsonInclude] private BoatManager.BoatType mEquipBoat;
		[JsonInclude] private TackleManager.TackleType mEquipTackle;
		// 曜日ごとの獲得経験値(週番号 × offsetWeeklyExp + 経験値)
		[JsonInclude] private long[] mWeeklyExp = new long[Bass3Define.Weekly];
		// トーナメントごとに最後に参加した周回(-1 は未参加)
		[JsonInclude] private int[] mTournamentParticipationIndex = Filled(TournamentSlotNum, -1);

		/// <summary>
		/// One entry in the big-fish record. Fish == Num marks an empty slot, and GetFishNum stops
		/// counting at the first empty slot.
		/// </summary>
		[Serializable]
		public class FishSizeRanking {
			// Num は記録なし
			public FishManager.FishType Fish = FishManager.FishType.Num;
			public float FishLength;
			public float FishWeight;

			// 米国英語ではインチ・ポンドで表示する
			public float USAFishLength {
				// Converts only for display, dividing the length by OneInch and multiplying the
				// weight by OneLbs; the stored metric values never change. Both getters are
				// get-only, so they stay out of the JSON.
				get { return LanguageManager.Instance.CheckUSAEnglish() ? FishLength / Bass3Define.OneInch : FishLength; }
			}

			public float USAFishWeight {
				get { return LanguageManager.Instance.CheckUSAEnglish() ? FishWeight * Bass3Define.OneLbs : FishWeight; }
			}
		}

		/// <summary>
		/// Each slot gets its own object, so editing one record cannot change another.
		/// </summary>
		private static FishSizeRanking[] NewFishSizeRankingList() {
			FishSizeRanking[] list = new FishSizeRanking[FishSizeRankingNum];
			for (int i = 0; i < list.Length; i++) {
				list[i] = new FishSizeRanking();
			}
			return list;
		}

		// 最初の一つ(初期のボート・顔・服)だけ持っている
		private static bool[] Owned(int n) {
			// n must be at least 1, because index 0 is set without a check.
			bool[] array = new bool[n];
			array[0] = true;
			return array;
		}

		/// <summary>
		/// The tackle array is sized by TackleType.MaxID, the same length Fit enforces.
		/// </summary>
		private static bool[] InitTackle() {
			return Owned((int)TackleManager.TackleType.MaxID);
		}

		/// <summary>
		/// 新規プレイヤーに初期ルアー(設定の初期セット)を初期の個数で持たせる
		/// </summary>
		internal void InitLure() {
			// Uses the lure table in DefineTable. In the shown code Load calls this only for a
			// fresh save.
			LureSettingParameter lureParam = Singleton<DefineTable>.Instance.LureParame;
			for (int i = 0; i < mLureLv.Length; i++) {
				// Lures outside the starter set keep level 0 and count 0.
				if (lureParam.GetInitLureSet(i)) {
					mLureLv[i] = 1;
					mLureOwned[i] = lureParam.Common_DefaultNum;
				}
			}
		}

		/// <summary>
		/// Repairs one loaded player section. A name given as null is reset, and arrays given as
		/// null or with old lengths are resized; an array given as null comes back all false or
		/// zero, including the index 0 that Owned would have set.
		/// </summary>
		internal void Fit() {
			// The fill is null and is replaced below with separate new objects, because a single
			// object passed as fill would be shared by every padded slot.
			FishSizeRankingList = SaveData.Fit(FishSizeRankingList, FishSizeRankingNum, null);
			for (int i = 0; i < FishSizeRankingList.Length; i++) {
				if (FishSizeRankingList[i] == null) {
					FishSizeRankingList[i] = new FishSizeRanking();
				}
			}
			if (Name == null) {
				Name = DefaultName;
			}
			mLureLv = SaveData.Fit(mLureLv, (int)BassLure.LureType.Num, 0);
			mLureOwned = SaveData.Fit(mLureOwned, (int)BassLure.LureType.Num, 0);
			mItemPossessionNum = SaveData.Fit(mItemPossessionNum, Bass3Define.ItemKindMax, 0);
			mTacklePurchased = SaveData.Fit(mTacklePurchased, (int)TackleManager.TackleType.MaxID, false);
			mBoatPurchased = SaveData.Fit(mBoatPurchased, BoatNum, false);
			mFacePurchased = SaveData.Fit(mFacePurchased, AvatarNum, false);
			mClothesPurchased = SaveData.Fit(mClothesPurchased, AvatarNum, false);
			mWeeklyExp = SaveData.Fit(mWeeklyExp, Bass3Define.Weekly, 0L);
			// Padding uses -1, so tournaments added by a longer array read as never joined.
			mTournamentParticipationIndex = SaveData.Fit(mTournamentParticipationIndex, TournamentSlotNum, -1);
		}

		/// <summary>
		/// 水槽に入れる魚の数(記録のある大物の数)
		/// </summary>
		public int GetFishNum() {
			// Counts only the leading entries with a valid type. Example: valid, Num, valid gives
			// 1, because the loop stops at the first empty slot.
			int num = 0;
			while (num < FishSizeRankingList.Length && FishSizeRankingList[num].Fish >= 0 && FishSizeRankingList[num].Fish < FishManager.FishType.Num) {
				num++;
			}
			return num;
		}

		// ルアー(Lv0 は未所持)
		public int getLureLv(int index) { return mLureLv[index]; }

		/// <summary>
		/// Clamps to 0..LureLvMax, so addLureLv stops at the maximum instead of going past it.
		/// </summary>
		public void setLureLv(int index, int lv) { mLureLv[index] = Mathf.Clamp(lv, 0, Bass3Define.LureLvMax); }

		public void addLureLv(int index) { setLureLv(index, mLureLv[index] + 1); }

		public int getLureOwned(int index) { return mLureOwned[index]; }

		// 無限ルアーは個数の代わりに ∞
		public string getLureOwned_String(int index) {
			// Infinite lures show "∞"; their stored count is not used for display.
			if (Singleton<DefineTable>.Instance.LureParame.Common_InfiniteLureFlag[index]) {
				return "∞";
			}
			return mLureOwned[index].ToString();
		}

		/// <summary>
		/// ルアーを買い足す。初めて買ったルアーは Lv1 で使えるようになる。
		/// </summary>
		public void addLureOwned(int index, int num) {
			// The count never goes below 0. A first purchase lifts level 0 to 1, and removing
			// lures does not lower the level.
			mLureOwned[index] = Mathf.Max(0, mLureOwned[index] + num);
			if (mLureLv[index] == 0 && mLureOwned[index] > 0) {
				mLureLv[index] = 1;
			}
		}

		// アイテム
		public int getItemPossessionNum(int index) { return mItemPossessionNum[index]; }

		/// <summary>
		/// Clamped at 0, so addItemPossessionNum with a negative amount cannot leave a negative
		/// count.
		/// </summary>
		public void setItemPossessionNum(int index, int num) { mItemPossessionNum[index] = Mathf.Max(0, num); }

		public void addItemPossessionNum(int index, int num) { setItemPossessionNum(index, mItemPossessionNum[index] + num); }

		// タックル
		public bool getTacklePurchased(TackleManager.TackleType type) { return mTacklePurchased[(int)type]; }

		/// <summary>
		/// Can only set true; tackle has no setter that clears a purchase, unlike boats, faces and
		/// clothes.
		/// </summary>
		public void setTacklePurchased(TackleManager.TackleType type) { mTacklePurchased[(int)type] = true; }

		public TackleManager.TackleType getEquipTackle() { return mEquipTackle; }

		public void setEquipTackle(TackleManager.TackleType type) { mEquipTackle = type; }

		// ボート
		public bool getBoatPurchased(BoatManager.BoatType type) { return mBoatPurchased[(int)type]; }

		public void setBoatPurchased(BoatManager.BoatType type) { mBoatPurchased[(int)type] = true; }

		public void setBoatPurchasedFlag(BoatManager.BoatType type, bool flag) { mBoatPurchased[(int)type] = flag; }

		public BoatManager.BoatType getEquipBoat() { return mEquipBoat; }

		public void setEquipBoat(BoatManager.BoatType type) { mEquipBoat = type; }

		// 顔・服
		public bool getFacePurchased(int index) { return mFacePurchased[index]; }

		public void setFacePurchasedFlag(int index, bool flag) { mFacePurchased[index] = flag; }

		public int getEquipFace() { return mEquipFace; }

		public void setEquipFace(int index) { mEquipFace = index; }

		public bool getClothesPurchased(int index) { return mClothesPurchased[index]; }

		public void setClothesPurchased(int index) { mClothesPurchased[index] = true; }

		public void setClothesPurchasedFlag(int index, bool flag) { mClothesPurchased[index] = flag; }

		public int getEquipClothes() { return mEquipClothes; }

		public void setEquipClothes(int index) { mEquipClothes = index; }

		// 週間経験値(曜日 = EventCourseDay % 7)
		public long getWeeklyExp(int day) { return mWeeklyExp[day]; }

		public void setWeeklyExpIndex(int day, long value) { mWeeklyExp[day] = value; }

		// 今週 (週番号 = courseDay / 7) の経験値に exp を足し、今日の曜日に 週番号 × offsetWeeklyExp + 今週の経験値 で残す
		public void addWeeklyExp(int courseDay, int exp) {
			// Example with O standing for offsetWeeklyExp: courseDay 15 gives week 2 and slot 1.
			// If slot 0 holds 2·O+120 from day 14, adding 30 writes 2·O+150 to slot 1. Slots whose
			// week part differs are ignored, so a new week starts again from 0.
			long week = courseDay / Bass3Define.Weekly;
			long sum = 0;
			// Max rather than a sum, because each slot already holds the running total for the
			// week up to that day.
			foreach (long value in mWeeklyExp) {
				if (value / Bass3Define.offsetWeeklyExp == week) sum = Math.Max(sum, value % Bass3Define.offsetWeeklyExp);
			}
			// The total is capped at O−1, so it never carries into the week part of the encoding.
			mWeeklyExp[courseDay % Bass3Define.Weekly] = week * Bass3Define.offsetWeeklyExp + Math.Min(sum + exp, Bass3Define.offsetWeeklyExp - 1);
		}

		// トーナメント参加記録
		public int getTournamentParticipationIndex(int tournamentNo) { return mTournamentParticipationIndex[tournamentNo]; }

		public void setTournamentParticipationIndex(int tournamentNo, int index) { mTournamentParticipationIndex[tournamentNo] = index; }

		/// <summary>
		/// Relies on -1 meaning never joined, which the initializer and Fit both use.
		/// </summary>
		public bool getTournamentParticipationFlag(int tournamentNo) { return mTournamentParticipationIndex[tournamentNo] >= 0; }
	}

	#endregion

	#region 魚の記録

	[Serializable]
	public class FishData {
		/// <summary>
		/// Per-kind records indexed by fish kind, 0..FishKindNum−1.
		/// </summary>
		[JsonInclude] private float[] mMaxWeight = new float[FishKindNum];
		[JsonInclude] private float[] mMaxLength = new float[FishKindNum];
		[JsonInclude] private int[] mMonsterSizeFishing = new int[FishKindNum];
		// コース × 魚(GetFishFlagNum 種)の釣ったフラグ
		[JsonInclude] private bool[] mFishFlag = new bool[CourseNum * GameManager.GetFishFlagNum];
		// 曜日 × 魚種 の週間記録: 週番号 × WEEKLYSORT + 重さ×100 × WEEKLYWEIGHTSORT + 長さ×100
		[JsonInclude] private long[] mWeeklyFishData = new long[Bass3Define.Weekly * FishKindNum];

		/// <summary>
		/// Resizes every array to its current length, padding with zero or false.
		/// </summary>
		internal void Fit() {
			mMaxWeight = SaveData.Fit(mMaxWeight, FishKindNum, 0f);
			mMaxLength = SaveData.Fit(mMaxLength, FishKindNum, 0f);
			mMonsterSizeFishing = SaveData.Fit(mMonsterSizeFishing, FishKindNum, 0);
			mFishFlag = SaveData.Fit(mFishFlag, CourseNum * GameManager.GetFishFlagNum, false);
			mWeeklyFishData = SaveData.Fit(mWeeklyFishData, Bass3Define.Weekly * FishKindNum, 0L);
		}

		public void setMaxWeight(int index, float size) { mMaxWeight[index] = size; }

		public float getMaxWeight(int index) { return mMaxWeight[index]; }

		public void setMaxLength(int index, float size) { mMaxLength[index] = size; }

		public float getMaxLength(int index) { return mMaxLength[index]; }

		// -1(記録不明)からでも 1 匹目は 1 になる
		public void addMonsterSizeFishing(int index) { mMonsterSizeFishing[index] = Mathf.Max(0, mMonsterSizeFishing[index]) + 1; }

		/// <summary>
		/// Can return -1, which addMonsterSizeFishing treats as 0.
		/// </summary>
		public int getMonsterSizeFishing(int index) { return mMonsterSizeFishing[index]; }

		public void setMonsterSizeFishing(int index, int num) { mMonsterSizeFishing[index] = num; }

		/// <summary>
		/// Flattened index stage × GetFishFlagNum + fish. fishNum must be below GetFishFlagNum, or
		/// the flag lands in the next course's slots.
		/// </summary>
		public void setFishFlag(int stageNum, int fishNum, bool flag) { mFishFlag[stageNum * GameManager.GetFishFlagNum + fishNum] = flag; }

		public bool getFishFlag(int stageNum, int fishNum) { return mFishFlag[stageNum * GameManager.GetFishFlagNum + fishNum]; }

		/// <summary>
		/// 今日の記録より重い(同じ重さなら長い)魚なら今日の記録にする。更新したら true。
		/// 別の週に書かれた記録は無いものとして扱う。
		/// </summary>
		public bool setWeeklyFishData(int fishNum, float weight, float length) {
			// Example: weight 1.234 is truncated to 123 and length 40.005 to 4000. With the week
			// in the top digits, values from the same week compare by weight first and then by
			// length, as long as those two parts stay within their multipliers.
			int courseDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
			long week = courseDay / Bass3Define.Weekly;
			int slot = (courseDay % Bass3Define.Weekly) * FishKindNum + fishNum;
			long value = week * NCMBEventManager.WEEKLYSORT + (long)(weight * 100) * NCMBEventManager.WEEKLYWEIGHTSORT + (long)(length * 100);
			long old = mWeeklyFishData[slot];
			// A slot written in an earlier week, or still 0 in a later week, is overwritten
			// regardless of size.
			if (old / NCMBEventManager.WEEKLYSORT == week && old >= value) {
				return false;
			}
			mWeeklyFishData[slot] = value;
			return true;
		}

		/// <summary>
		/// The arguments are fish then day, while setWeeklyFishDataIndex takes day then fish.
		/// </summary>
		public long getWeeklyFishData(int fishNum, int day) { return mWeeklyFishData[day * FishKindNum + fishNum]; }

		/// <summary>
		/// Clears this fish kind on every day, leaving other kinds alone.
		/// </summary>
		public void InitWeeklyFishData(int fishNum) {
			for (int day = 0; day < Bass3Define.Weekly; day++) {
				mWeeklyFishData[day * FishKindNum + fishNum] = 0;
			}
		}

		/// <summary>
		/// Writes a raw encoded value with no week check or comparison.
		/// </summary>
		public void setWeeklyFishDataIndex(int day, int fishNum, long data) { mWeeklyFishData[day * FishKindNum + fishNum] = data; }
	}

	#endregion

	#region フリーフィッシングのクエスト

	/// <summary>
	/// コースごとのクエスト(全種類 → 大物 → モンスター → 達成)と、今のクエストで釣った魚のフラグ
	/// </summary>
	[Serializable]
	public class FreeData {
		// 達成までのクエストの段数
		private const int QuestStepNum = (int)GameManager.FreeQuestConditions.Complete;

		/// <summary>
		/// One quest stage per course. Fit pads new courses with AllKinds.
		/// </summary>
		[JsonInclude] private GameManager.FreeQuestConditions[] mQuest = new GameManager.FreeQuestConditions[CourseNum];
		[JsonInclude] private bool[] mFishFishingFlag = new bool[CourseNum * GameManager.GetFishFlagNum];

		internal void Fit() {
			mQuest = SaveData.Fit(mQuest, CourseNum, GameManager.FreeQuestConditions.AllKinds);
			mFishFishingFlag = SaveData.Fit(mFishFishingFlag, CourseNum * GameManager.GetFishFlagNum, false);
		}

		/// <summary>
		/// The same flattened layout as FishData's flags, so fishNum must stay below
		/// GetFishFlagNum.
		/// </summary>
		private static int Slot(GameManager.CourseType courseType, int fishNum) {
			return (int)courseType * GameManager.GetFishFlagNum + fishNum;
		}

		public void SetFishFishingFlag(GameManager.CourseType courseType, int fishNum, bool flag) { mFishFishingFlag[Slot(courseType, fishNum)] = flag; }

		public void AddFishFishingFlag(GameManager.CourseType courseType, int fishNum) { mFishFishingFlag[Slot(courseType, fishNum)] = true; }

		public bool GetPointFishFishingFlag(GameManager.CourseType courseType, int fishNum) { return mFishFishingFlag[Slot(courseType, fishNum)]; }

		public GameManager.FreeQuestConditions GetQuest(GameManager.CourseType courseType) { return mQuest[(int)courseType]; }

		/// <summary>
		/// クエストを status にし、allNum 種のうち先頭の nowNum 種を釣ったことにする
		/// </summary>
		public void SetQuestParameter(GameManager.CourseType courseType, GameManager.FreeQuestConditions status, int nowNum, int allNum) {
			// Sets the stage directly, with no check of the current stage.
			mQuest[(int)courseType] = status;
			// Flags at or beyond allNum are left as they were.
			for (int i = 0; i < allNum; i++) {
				mFishFishingFlag[Slot(courseType, i)] = i < nowNum;
			}
		}

		/// <summary>
		/// fishNum 種を全部釣っていたら次のクエストへ進め、フラグを戻す
		/// </summary>
		public void SetNextQuest(GameManager.CourseType courseType, int fishNum) {
			// The Complete check stops the increment below from going past the last stage.
			if (mQuest[(int)courseType] == GameManager.FreeQuestConditions.Complete || !GetAllFishFishingFlag(courseType, fishNum)) {
				return;
			}
			// Moves to the next stage in enum order.
			mQuest[(int)courseType]++;
			// Clears all GetFishFlagNum flags for the course, not only the first fishNum, so the
			// new stage starts empty.
			for (int i = 0; i < GameManager.GetFishFlagNum; i++) {
				mFishFishingFlag[Slot(courseType, i)] = false;
			}
		}

		public bool GetAllFishFishingFlag(GameManager.CourseType courseType, int fishNum) {
			// True for fishNum 0, since 0 caught is at least 0.
			return GetAllFishFishingNum(courseType, fishNum) >= fishNum;
		}

		// 今のクエストで釣った種類数
		public int GetAllFishFishingNum(GameManager.CourseType courseType, int fishNum) {
			int num = 0;
			for (int i = 0; i < fishNum; i++) {
				if (mFishFishingFlag[Slot(courseType, i)]) {
					num++;
				}
			}
			return num;
		}

		// 全クエストを通した進み(済んだ段 × 種類数 + 今の段で釣った数)
		public int GetAllFishFishingAllNumVariable(GameManager.CourseType courseType, int fishNum) {
			if (mQuest[(int)courseType] == GameManager.FreeQuestConditions.Complete) {
				return GetAllFishFishingAllNum(courseType, fishNum);
			}
			// Example: a stage whose value is 1, with 10 kinds and 4 caught, gives 1 × 10 + 4 =
			// 14. At Complete the result is QuestStepNum × 10.
			return (int)mQuest[(int)courseType] * fishNum + GetAllFishFishingNum(courseType, fishNum);
		}

		// 全クエストを通した数(段数 × 種類数)
		public int GetAllFishFishingAllNum(GameManager.CourseType courseType, int fishNum) {
			// Depends only on fishNum, because every stage counts the same number of kinds.
			return QuestStepNum * fishNum;
		}
	}

	#endregion

	#region ミッション

	/// <summary>
	/// コース × ミッションの星数(最高記録)・解放・プレイ済み。ソロと VS で一つずつ持つ。
	/// </summary>
	[Serializable]
	public class MissionData {
		/// <summary>
		/// Stars run from 0 to 3, with 0 meaning not cleared. setStarNum and checkErrorMissionData
		/// clamp to this range.
		/// </summary>
		private const int StarMax = 3;

		/// <summary>
		/// All three arrays use index course × MissionNum + mission.
		/// </summary>
		[JsonInclude] private int[] mStarNum = new int[CourseNum * MissionNum];
		[JsonInclude] private bool[] mCourseRelease = new bool[CourseNum * MissionNum];
		[JsonInclude] private bool[] mOncePlay = new bool[CourseNum * MissionNum];

		internal void Fit() {
			mStarNum = SaveData.Fit(mStarNum, CourseNum * MissionNum, 0);
			mCourseRelease = SaveData.Fit(mCourseRelease, CourseNum * MissionNum, false);
			mOncePlay = SaveData.Fit(mOncePlay, CourseNum * MissionNum, false);
		}

		private static int Slot(GameManager.CourseType courseType, int missionIndex) {
			return (int)courseType * MissionNum + missionIndex;
		}

		/// <summary>
		/// 累計点: クリアしたミッションごとに 星の基本点 + ミッション番号/2(ソロのクリア時の加算と同じ式)
		/// </summary>
		public int TotalPoint {
			// Example: 2 stars on mission index 5 adds MissionClearPointBase[1] + 5 / 2, which is
			// the base plus 2. i % MissionNum recovers the mission number from the flattened
			// index.
			get {
				int point = 0;
				for (int i = 0; i < mStarNum.Length; i++) {
					if (mStarNum[i] > 0) {
						point += Bass3Define.MissionClearPointBase[mStarNum[i] - 1] + (i % MissionNum) / 2;
					}
				}
				return point;
			}
		}

		public int TotalClear {
			get { return getMissionClearNum(); }
		}

		// 星は良い方の記録を残す
		public void setStarNum(GameManager.CourseType courseType, int missionIndex, int starNum) {
			// Keeps the best result: an existing 2 stays 2 when 1 arrives, and 5 is clamped to 3.
			int slot = Slot(courseType, missionIndex);
			mStarNum[slot] = Mathf.Max(mStarNum[slot], Mathf.Clamp(starNum, 0, StarMax));
		}

		public int getStarNum(GameManager.CourseType courseType, int missionIndex) { return mStarNum[Slot(courseType, missionIndex)]; }

		public void setCourseRelease(GameManager.CourseType courseType, int missionIndex) { mCourseRelease[Slot(courseType, missionIndex)] = true; }

		public bool getCourseRelease(GameManager.CourseType courseType, int missionIndex) { return mCourseRelease[Slot(courseType, missionIndex)]; }

		/// <summary>
		/// Counts the released missions of one course.
		/// </summary>
		public int getCourseReleaseNum(GameManager.CourseType courseType) {
			int num = 0;
			for (int i = 0; i < MissionNum; i++) {
				if (mCourseRelease[Slot(courseType, i)]) {
					num++;
				}
			}
			return num;
		}

		public void setOncePlay(GameManager.CourseType courseType, int missionIndex) { mOncePlay[Slot(courseType, missionIndex)] = true; }

		public void setOncePlayFlag(GameManager.CourseType courseType, int missionIndex, bool flag) { mOncePlay[Slot(courseType, missionIndex)] = flag; }

		public bool getOncePlay(GameManager.CourseType courseType, int missionIndex) { return mOncePlay[Slot(courseType, missionIndex)]; }

		// クリア(星 1 以上)したミッション数
		public int getMissionClearNum() {
			// Sums the per-course clear counts over every course.
			int num = 0;
			for (int i = 0; i < CourseNum; i++) {
				num += getMissionCourseClearNum((GameManager.CourseType)i);
			}
			return num;
		}

		public int getMissionCourseClearNum(GameManager.CourseType courseType) {
			int num = 0;
			for (int i = 0; i < MissionNum; i++) {
				if (mStarNum[Slot(courseType, i)] > 0) {
					num++;
				}
			}
			return num;
		}

		// 星を全部取ったミッション数
		public int getStarCourseNum(GameManager.CourseType courseType) {
			int num = 0;
			for (int i = 0; i < MissionNum; i++) {
				// Counts missions holding the full 3 stars; the clamp keeps larger values out.
				if (mStarNum[Slot(courseType, i)] >= StarMax) {
					num++;
				}
			}
			return num;
		}

		public int getSumStarNum() {
			int num = 0;
			for (int i = 0; i < CourseNum; i++) {
				num += getSumStageStarNum((GameManager.CourseType)i);
			}
			return num;
		}

		public int getSumStageStarNum(GameManager.CourseType courseType) {
			int num = 0;
			for (int i = 0; i < MissionNum; i++) {
				num += mStarNum[Slot(courseType, i)];
			}
			return num;
		}

		/// <summary>
		/// 読み込んだ記録の食い違いを直す: 星は 0～3 にし、星のあるミッションは解放・プレイ済みにする
		/// </summary>
		public void checkErrorMissionData() {
			// Neither Fit nor FromJson calls this, so the repair runs only when other code calls
			// it.
			for (int i = 0; i < mStarNum.Length; i++) {
				mStarNum[i] = Mathf.Clamp(mStarNum[i], 0, StarMax);
				if (mStarNum[i] > 0) {
					mCourseRelease[i] = true;
					mOncePlay[i] = true;
				}
			}
		}
	}

	#endregion

	#region トーナメント

	/// <summary>
	/// Every array is indexed by tournament slot, 0..TournamentSlotNum−1.
	/// </summary>
	[Serializable]
	public class TournamentData {
		// トロフィー数(-1 は不明)
		[JsonInclude] private int[] mGoldTrophy = new int[TournamentSlotNum];
		[JsonInclude] private int[] mSilverTrophy = new int[TournamentSlotNum];
		[JsonInclude] private int[] mBronzeTrophy = new int[TournamentSlotNum];
		// トーナメントごとの成績(周回 × FishNumIndexSort + 成績)
		[JsonInclude] private long[] mRankingScore = new long[TournamentSlotNum];
		[JsonInclude] private long[] mRankingScore2 = new long[TournamentSlotNum];
		[JsonInclude] private int[] mPlayDataLvID = new int[TournamentSlotNum];
		[JsonInclude] private int[] mJoinFlag = new int[TournamentSlotNum];

		/// <summary>
		/// Pads new slots with 0, not -1.
		/// </summary>
		internal void Fit() {
			mGoldTrophy = SaveData.Fit(mGoldTrophy, TournamentSlotNum, 0);
			mSilverTrophy = SaveData.Fit(mSilverTrophy, TournamentSlotNum, 0);
			mBronzeTrophy = SaveData.Fit(mBronzeTrophy, TournamentSlotNum, 0);
			mRankingScore = SaveData.Fit(mRankingScore, TournamentSlotNum, 0L);
			mRankingScore2 = SaveData.Fit(mRankingScore2, TournamentSlotNum, 0L);
			mPlayDataLvID = SaveData.Fit(mPlayDataLvID, TournamentSlotNum, 0);
			mJoinFlag = SaveData.Fit(mJoinFlag, TournamentSlotNum, 0);
		}

		/// <summary>
		/// Negative counts, meaning unknown, add nothing to the totals.
		/// </summary>
		private static int Sum(int[] array) {
			int sum = 0;
			foreach (int n in array) {
				sum += Mathf.Max(0, n);
			}
			return sum;
		}

		public int getGoldTrophyNum(int tournamentIndex) { return mGoldTrophy[tournamentIndex]; }

		public int getSilverTrophyNum(int tournamentIndex) { return mSilverTrophy[tournamentIndex]; }

		public int getBronzeTrophyNum(int tournamentIndex) { return mBronzeTrophy[tournamentIndex]; }

		public void setGoldTrophyNum(int tournamentIndex, int num) { mGoldTrophy[tournamentIndex] = num; }

		public void setSilverTrophyNum(int tournamentIndex, int num) { mSilverTrophy[tournamentIndex] = num; }

		public void setBronzeTrophyNum(int tournamentIndex, int num) { mBronzeTrophy[tournamentIndex] = num; }

		public int getSumGoldTrophy() { return Sum(mGoldTrophy); }

		public int getSumSilverTrophy() { return Sum(mSilverTrophy); }

		public int getSumBronzeTrophy() { return Sum(mBronzeTrophy); }

		public void addTrophyNum(GameManager.TrophyType trophyType, int tournamentIndex) {
			// Any type other than Gold or Silver goes to bronze.
			int[] trophy = trophyType == GameManager.TrophyType.Gold ? mGoldTrophy
				: trophyType == GameManager.TrophyType.Silver ? mSilverTrophy : mBronzeTrophy;
			// An unknown -1 becomes 1 on the first trophy instead of 0.
			trophy[tournamentIndex] = Mathf.Max(0, trophy[tournamentIndex]) + 1;
		}

		// その日に開かれているトーナメントの成績
		public long getTournamentRankingScore(int day) { return mRankingScore[day % Bass3Define.TournamentNum]; }

		// 今参加しているトーナメントの成績にする
		public void setTournamentRankingScore(long score) { mRankingScore[Singleton<GameManager>.Instance.GetTournamentNum] = score; }

		/// <summary>
		/// Raw encoded value, read with no cycle check.
		/// </summary>
		public long getTournamentRankingScoreIndex(int index) { return mRankingScore[index]; }

		public void setTournamentRanfkingScoreIndex(int index, long data) { mRankingScore[index] = data; }

		public long getTournamentRankingScore2(int tournamentNum) { return mRankingScore2[tournamentNum]; }

		public void setTournamentRankingScore2(int tournamentNum, long score) { mRankingScore2[tournamentNum] = score; }

		/// <summary>
		/// Stores the value given, with no validation.
		/// </summary>
		public void SetPlayDataLvID(int index, int indexID) { mPlayDataLvID[index] = indexID; }

		public int GetPlayDataLvID(int index) { return mPlayDataLvID[index]; }

		/// <summary>
		/// Stored as an int, so values other than 0 and 1 are kept as they are.
		/// </summary>
		public void setTournamentJoinFlag(int tournamentNum, int flag) { mJoinFlag[tournamentNum] = flag; }

		public int getTournamentJoinFlag(int tournamentNum) { return mJoinFlag[tournamentNum]; }
	}

	#endregion

	#region イベント

	/// <summary>
	/// イベントの記録。スコアは 周回 × 10^12 + 成績、報酬フラグは 周回 × 10 + 状態(GameManager.EventRewardState)。
	/// 周回 = EventCourseDay / EventsMaxNumDays。
	/// </summary>
	[Serializable]
	public class EventData {
		/// <summary>
		/// Multiplier for the cycle part of a score. Example: 3 × 10^12 + 5000 means cycle 3 with
		/// score 5000.
		/// </summary>
		private const double CycleScore = 1000000000000.0d;

		/// <summary>
		/// The running results of the current event; EventDataReset sets both to 0.
		/// </summary>
		[JsonInclude] private int mEventData00;
		[JsonInclude] private int mEventData01;
		/// <summary>
		/// Doubles carry the cycle × 10^12 encoding.
		/// </summary>
		[JsonInclude] private double[] mEventIndexData = new double[Bass3Define.EventNum];
		[JsonInclude] private int[] mEventRewardFlag = new int[Bass3Define.EventNum];
		[JsonInclude] private EventBingoCardGUI.BingoType[] mBingoType = new EventBingoCardGUI.BingoType[Bass3Define.BingoMax];
		[JsonInclude] private bool[] mIsBingoHole = new bool[Bass3Define.BingoMax];
		// 前にサーバーへ送った時の穴の状態
		[JsonInclude] private bool[] mIsTempBingoHole = new bool[Bass3Define.BingoMax];
		// 0 は未記録
		[JsonInclude] private int mStartEventDay;
		// 記録中のイベント(-1 はなし)
		[JsonInclude] private int mEventType = -1;

		/// <summary>
		/// Scalar fields need no resizing; only the arrays are fitted.
		/// </summary>
		internal void Fit() {
			mEventIndexData = SaveData.Fit(mEventIndexData, Bass3Define.EventNum, 0d);
			mEventRewardFlag = SaveData.Fit(mEventRewardFlag, Bass3Define.EventNum, 0);
			mBingoType = SaveData.Fit(mBingoType, Bass3Define.BingoMax, default(EventBingoCardGUI.BingoType));
			mIsBingoHole = SaveData.Fit(mIsBingoHole, Bass3Define.BingoMax, false);
			mIsTempBingoHole = SaveData.Fit(mIsTempBingoHole, Bass3Define.BingoMax, false);
		}

		/// <summary>
		/// Cycle number of the current event period, found by integer division of the course day.
		/// </summary>
		private static int CurrentCycle {
			get { return Singleton<NCMBEventManager>.Instance.EventCourseDay / Bass3Define.EventsMaxNumDays; }
		}

		// 一つ前の開催期間の周回(GameManager.CurrentEventOld と同じ日の戻し方)
		private static int OldCycle {
			get {
				int courseDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
				// The holding period is subtracted only when that leaves a non-negative day.
				// Before that point the old cycle equals the current one.
				if (courseDay >= Bass3Define.EventHoldingPeriod) {
					courseDay -= Bass3Define.EventHoldingPeriod;
				}
				return courseDay / Bass3Define.EventsMaxNumDays;
			}
		}

		// 今のイベントの成績
		public void AddEventData00(int add) { mEventData00 += add; }

		public void AddEventData01(int add) { mEventData01 += add; }

		public void setEventData00(int value) { mEventData00 = value; }

		public void setEventData01(int value) { mEventData01 = value; }

		public int getEventData00() { return mEventData00; }

		public int getEventData01() { return mEventData01; }

		// イベントが変わった時: 成績とビンゴの穴を戻す
		public void EventDataReset() {
			// Clears the results and both hole arrays, but not the bingo types or the scores.
			mEventData00 = 0;
			mEventData01 = 0;
			for (int i = 0; i < Bass3Define.BingoMax; i++) {
				mIsBingoHole[i] = false;
				mIsTempBingoHole[i] = false;
			}
		}

		// スコア
		public double getEventIndexData(int eventType) { return mEventIndexData[eventType]; }

		// 一つ前の期間の周回のスコアだけ(それより古いものは 0)
		public double getEventIndexOldData(int eventType) {
			// Example: a stored 3 × 10^12 + 5000 gives cycle 3, and the score is returned only if
			// OldCycle is 3.
			double data = mEventIndexData[eventType];
			return (int)(data / CycleScore) == OldCycle ? data : 0d;
		}

		public void setEventIndexData(int eventType, double data) { mEventIndexData[eventType] = data; }

		public double getEventIndexDataIndex(int index) { return mEventIndexData[index]; }

		// 報酬フラグ: 今の周回のものだけ(前の周回のものは 0 = 未参加)
		public int getEventRewardFlag(int eventType) {
			// Example: a flag of 32 means cycle 3 with state 2. It is returned only while the
			// current cycle is 3; otherwise 0.
			int flag = mEventRewardFlag[eventType];
			return flag / 10 == CurrentCycle ? flag : 0;
		}

		// 一つ前の期間の周回のものだけ
		public int getOldEventRewardFlag(int eventType) {
			int flag = mEventRewardFlag[eventType];
			return flag / 10 == OldCycle ? flag : 0;
		}

		/// <summary>
		/// The caller must pass the value already encoded as cycle × 10 + state.
		/// </summary>
		public void setEventRewardFlag(int eventType, int rewardFlag) { mEventRewardFlag[eventType] = rewardFlag; }

		// 報酬の状態(GameManager.EventRewardState)
		public int getEventReward(int eventType) { return mEventRewardFlag[eventType] % 10; }

		/// <summary>
		/// Raw value, with no cycle check.
		/// </summary>
		public int getEventRewardFlagIndex(int index) { return mEventRewardFlag[index]; }

		// ビンゴ
		public void setBingoType(int index, EventBingoCardGUI.BingoType bingoType) { mBingoType[index] = bingoType; }

		public EventBingoCardGUI.BingoType getBingoType(int index) { return mBingoType[index]; }

		/// <summary>
		/// 釣った魚の種類のマス(BingoType の値が FishManager.FishType の値と同じマス)の、まだ空いていない一つを空ける
		/// </summary>
		public void setHoleBingo(Fish fish) {
			// Cells match by integer value, so BingoType values must line up with FishType values.
			int fishType = (int)fish.getFishType();
			for (int i = 0; i < Bass3Define.BingoMax; i++) {
				// Opens only the first unopened matching cell. If no cell matches, nothing
				// changes.
				if (!mIsBingoHole[i] && (int)mBingoType[i] == fishType) {
					mIsBingoHole[i] = true;
					return;
				}
			}
		}

		public void setHoleBingo(int index, bool flag) { mIsBingoHole[index] = flag; }

		public bool getHoleBingo(int index) { return mIsBingoHole[index]; }

		// 送信時に今の穴の状態を控える
		public void setTempIsBingoHole() {
			// Both arrays are fitted to BingoMax, so the copy length always fits.
			Array.Copy(mIsBingoHole, mIsTempBingoHole, Bass3Define.BingoMax);
		}

		public void setTempIsBingoHole(int index, bool flag) { mIsTempBingoHole[index] = flag; }

		public bool getTempIsBingoHole(int index) { return mIsTempBingoHole[index]; }

		public int getStartEventDay() { return mStartEventDay; }

		/// <summary>
		/// 0 means not recorded.
		/// </summary>
		public void setStartEventDay(int day) { mStartEventDay = day; }

		public int getEventType() { return mEventType; }

		public void setEventType(int eventNum) { mEventType = eventNum; }
	}

	#endregion

	#region コース解放

	/// <summary>
	/// コース(セグメント番号)ごとの解放フラグ。初期は Lv1 で開くコース。
	/// </summary>
	[Serializable]
	public class CourseRelease {
		/// <summary>
		/// Indexed by course number, with the initial state worked out from OpenNeedLv.
		/// </summary>
		public bool[] CourseReleaseFlag = InitFlag();

		private static bool[] InitFlag() {
			bool[] flag = new bool[CourseNum];
			for (int i = 0; i < CourseNum; i++) {
				// Example: a course whose required level is 1 or less starts open.
				flag[i] = Bass3Define.OpenNeedLv[i] <= 1;
			}
			return flag;
		}

		internal void Fit() {
			// Pads with false, so a course added later starts closed in an existing save even if
			// its required level is 1.
			CourseReleaseFlag = SaveData.Fit(CourseReleaseFlag, CourseNum, false);
		}

		/// <summary>
		/// Only ever opens a course; no member here closes one again.
		/// </summary>
		public void AddCourseReleaseFlag(int index) { CourseReleaseFlag[index] = true; }

		public void AddCourseReleaseFlag(GameManager.CourseType type) { AddCourseReleaseFlag((int)type); }
	}

	#endregion

	#region サーバーのオブジェクトID

	/// <summary>
	/// NCMB のオブジェクトID(null か空は未作成)
	/// </summary>
	[Serializable]
	public class NiftyCloudData {
		/// <summary>
		/// Each ID is null or empty until the record is created. CloudDataLode keeps this device's
		/// copy of the whole section.
		/// </summary>
		public string ProfileId;
		public string[] EventDataId = new string[Bass3Define.EventNum];
		public string[] WeeklyFishDataId = new string[FishKindNum];
		public string[] TournamentDataId = new string[TournamentSlotNum];
		public string EventManagerId;
		public string DataTakeoverObjectId;
		// データ引き継ぎの登録が済んだか
		public bool DataTakeoverFlag;
		// 課金記録のオブジェクトIDとユーザーID
		public string AccountingObjectId;
		public string UserId;
		// クラウドのセーブの写し
		public string SaveDataId;

		/// <summary>
		/// Pads new ID slots with null, which means not created yet.
		/// </summary>
		internal void Fit() {
			EventDataId = SaveData.Fit(EventDataId, Bass3Define.EventNum, null);
			WeeklyFishDataId = SaveData.Fit(WeeklyFishDataId, FishKindNum, null);
			TournamentDataId = SaveData.Fit(TournamentDataId, TournamentSlotNum, null);
		}
	}

	#endregion
}
