/*
 * Handles the server side of tournaments, big-fish rankings and profile-based rankings on the NCMB
 * backend, as well as connection-state queries and debug data seeding. Each request here raises a
 * connection counter before it starts and lowers it in its callback, so IsSyncConnecting and
 * IsAsyncConnecting report work in flight. Sending a record goes through FindSavedRecord, then a
 * Sub method that fills an NCMBObject, then SaveRecord, which stores a new row's ObjectId in
 * NiftyCloudData so later sends update the same row. Ranking reads fill arrays on GameManager and
 * set a matching count, and own-rank reads go through CountRank.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NCMB;

/// <summary>
/// NCMBイベント管理クラス(続き)
///
/// 通信状態・サーバー時間の問い合わせ、送信の成否と再送、トーナメント・大物・SMB
/// ランキングの送受信、デバッグ用のダミーデータ登録。
/// </summary>
public partial class NCMBEventManager : Singleton<NCMBEventManager>
{
	//通信できるか確認し、できなければエラーウィンドウを出す(通信エラー:CONNECT、未接続:OFFLINE_NETWORK_ERROR)
	public bool ErrorCheck(){
		if (IsPreparedNetwork()) return true;
		// Any error kind other than ConnectError is reported with the offline window.
		OpenErrorWindow((int)(isNetworkErrorNum == NetworkErrorNum.ConnectError ? ERROR_TYPE.CONNECT : ERROR_TYPE.OFFLINE_NETWORK_ERROR));
		return false;
	}

	//エラーウィンドウを開く(番号はERROR_TYPE、onCloseは閉じた時の処理)
	public void OpenErrorWindow(int errorType, Action onClose = null){
		errorWindow.Open(errorType, onClose);
	}

	// 大物記録(魚種ごと 1 人 1 件)のクラス名
	private const string FishDataClassName = "WeeklyFishData";
	// トーナメントの表(TournamentData0～)
	private const string TournamentClassName = "TournamentData";

	// トーナメント送信で釣果ログ(リプレイ用)も送るか
	private bool mIsFishLogFlag = true;

	// データ引き継ぎの結果
	private DATAMIGRATION_TYPE mDataMigrationType = DATAMIGRATION_TYPE.FAST;
	private string mDataMigrationObjectId = null;

	#region 通信状態

	// 同期通信中(ロード表示中)か
	public bool IsSyncConnecting(){
		return syncConnectingCount > 0;
	}

	// 非同期通信中か
	public bool IsAsyncConnecting(){
		return asyncConnectingCount > 0;
	}

	// 最後の通信がエラーだったか
	public bool IsConnectError(){
		return isConnectError;
	}

	// サーバー上のイベント状態(4 は終了)
	public int GetState(){
		return state;
	}

	// イベント開始から終了日までの日数
	public int EventLastDay {
		get { return eventLastDay; }
	}

	// イベント切替までの残り時間(remainTime は 時 × 100 + 分)
	public int RemainTimeHour {
		// Example: a remainTime of 1234 gives 12 hours here and 34 minutes below.
		get { return remainTime / 100; }
	}

	public int RemainTimeMinute {
		get { return remainTime % 100; }
	}

	// リリース日からの経過秒数。サーバー時間を取得していなければ int.MaxValue
	public int RemainReleaseTime {
		get {
			if (!isGetTime) {
				return int.MaxValue;
			}
			// TotalSeconds is clamped before the cast, so a span longer than int.MaxValue seconds
			// cannot overflow the conversion.
			return (int)Math.Min(releaseTimeSpan.TotalSeconds, int.MaxValue);
		}
	}

	#endregion

	#region 送信チェック

	// 送信の成否を記録する(失敗したものは OneMoreSendCheck で送り直す)
	private void SetSendCheck(SEND_CHECK_NUM num, bool isSuccess){
		// num indexes mSendCheckFlag directly, so the array needs an entry for each SEND_CHECK_NUM
		// value in use.
		mSendCheckFlag[(int)num] = isSuccess;
	}

	/// <summary>
	/// 前回送信に失敗したものをもう一度送る。トーナメントは保存済みの成績を送る。
	/// </summary>
	public void OneMoreSendCheck(){
		if (!mSendCheckFlag[(int)SEND_CHECK_NUM.PROFILE]) {
			// Each kind is resent only when its flag is false, which is how SetSendCheck recorded
			// its last failure.
			SetProfileData(false);
		}
		if (!mSendCheckFlag[(int)SEND_CHECK_NUM.EVENT]) {
			SendEventData();
		}
		if (!mSendCheckFlag[(int)SEND_CHECK_NUM.TOURNAMENT]) {
			int tournamentNum = Singleton<GameManager>.Instance.GetTournamentNum;
			// The resend passes false, so the fish log is not sent again, and it takes the score
			// already stored in GameManager instead of recomputing it.
			SendTournamentData(tournamentNum, Singleton<GameManager>.Instance.getTournamentRankingScoreIndex(tournamentNum), false);
		}
		if (!mSendCheckFlag[(int)SEND_CHECK_NUM.FISH_DATA]) {
			// 更新フラグが残っている魚(送信失敗)だけ送られる
			Singleton<GameManager>.Instance.SendWeeklyFishData();
		}
	}

	// データ引き継ぎの結果を記録する
	private void SetDataMigrationParameter(string objectId, DATAMIGRATION_TYPE type){
		mDataMigrationObjectId = objectId;
		mDataMigrationType = type;
		Debug.Log("DataMigration:" + mDataMigrationType + " " + mDataMigrationObjectId);
	}

	// NPCリプレイの並べ替え用: 長さの昇順(同じ長さは重さ)
	private static int SortFishLength(TournamentSortData a, TournamentSortData b){
		int result = a.sortLength.CompareTo(b.sortLength);
		return result != 0 ? result : a.sortWeight.CompareTo(b.sortWeight);
	}

	#endregion

	#region トーナメント

	// トーナメント送信で釣果ログも送るか
	public void setIsFishLogFlag(bool flag){
		mIsFishLogFlag = flag;
	}

	/// <summary>
	/// 今のトーナメントの表に自分の記録があればその ObjectId を保存する(SetTournamentData が上書きする)。
	/// </summary>
	public void CheckTournamentProfileIdSame(){
		if (IsOffline()) {
			return;
		}
		int tournamentNum = Singleton<GameManager>.Instance.GetTournamentNum;
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(TournamentClassName + tournamentNum);
		// Because of Limit 1, the loop below runs at most once.
		query.Limit = 1;
		query.WhereEqualTo("ProfileId", Singleton<GameManager>.Instance.NiftyCloudData.ProfileId);
		AddSyncConnectingCount(1);
		query.FindAsync((List<NCMBObject> objList, NCMBException e) => {
			if (e == null) {
				foreach (NCMBObject obj in objList) {
					Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[tournamentNum] = obj.ObjectId;
					// SaveNifty is called right away so the stored ID is written along with the
					// rest of NiftyCloudData.
					Singleton<GameManager>.Instance.SaveNifty();
				}
			}
			// Lowered whether or not the query failed, so an error cannot leave the counter
			// raised.
			AddSyncConnectingCount(-1);
		});
	}

	/// <summary>
	/// トーナメントの成績を計算してローカルに保存し、サーバーに送る。送信後に自分の順位(TournamentPlayerRank)を取得する。
	/// </summary>
	public void SetTournamentData(){
		int tournamentNum = Singleton<GameManager>.Instance.GetTournamentNum;
		// SetSendTournamentData computes and stores the score locally, and its return value is the
		// sort key sent to the server.
		long ranking = Singleton<PlayerManager>.Instance.SetSendTournamentData();
		SendTournamentData(tournamentNum, ranking, mIsFishLogFlag);
	}

	// 自分の記録を TournamentData(tournamentNum) に登録・上書きする
	private void SendTournamentData(int tournamentNum, long ranking, bool isFishLog){
		if (IsOffline()) {
			SetSendCheck(SEND_CHECK_NUM.TOURNAMENT, false);
			return;
		}
		// 送信中は重ねて送らない
		if (mIsSendTournamentDataFlag) {
			// A second call while one is running is dropped rather than queued, and it does not
			// mark the send as failed.
			return;
		}
		mIsSendTournamentDataFlag = true;

		// Both the save path (through SaveRecord's done) and the error path clear
		// mIsSendTournamentDataFlag, so the guard is released on every outcome once
		// FindSavedRecord has started.
		FindSavedRecord(TournamentClassName + tournamentNum, Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[tournamentNum], AddSyncConnectingCount,
			(bool isNew) => SendTournamentDataSub(tournamentNum, ranking, isFishLog, isNew),
			() => {
				SetSendCheck(SEND_CHECK_NUM.TOURNAMENT, false);
				mIsSendTournamentDataFlag = false;
			});
	}

	private void SendTournamentDataSub(int tournamentNum, long ranking, bool isFishLog, bool isNew){
		string className = TournamentClassName + tournamentNum;
		NCMBObject obj = new NCMBObject(className);
		if (!isNew) {
			// Setting the stored ObjectId makes SaveAsync update the player's existing row instead
			// of adding a second one.
			obj.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[tournamentNum];
		}
		SetPlayerFields(obj);
		obj["avatarBoat"] = (int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat();
		obj["ProfileId"] = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
		// 周回 × FishNumIndexSort + 成績
		obj["sort"] = ranking;
		if (isFishLog) {
			// 釣果ログ: 釣った魚を ReplayDataNum 件まで、重さ・長さは ×100、空きは -1
			List<PlayerManager.PlayerGetFishList> fishList = Singleton<PlayerManager>.Instance.getFishList();
			// Example: a weight of 1.5 becomes 150 and a length of 35.25 becomes 3525. Any
			// fraction below a hundredth is truncated by the cast, and fish past ReplayDataNum are
			// not sent.
			int[] playDataTime = new int[Bass3Define.ReplayDataNum];
			int[] playDataFishKind = new int[Bass3Define.ReplayDataNum];
			int[] playDataWeight = new int[Bass3Define.ReplayDataNum];
			int[] playDataLength = new int[Bass3Define.ReplayDataNum];
			for (int i = 0; i < Bass3Define.ReplayDataNum; i++) {
				bool isFish = i < fishList.Count;
				playDataTime[i] = isFish ? (int)fishList[i].gameTime : -1;
				playDataFishKind[i] = isFish ? (int)fishList[i].fishType : -1;
				playDataWeight[i] = isFish ? (int)(fishList[i].weight * 100) : -1;
				playDataLength[i] = isFish ? (int)(fishList[i].length * 100) : -1;
			}
			obj["playDataTime"] = playDataTime;
			obj["playDataFishKind"] = playDataFishKind;
			obj["playDataWeight"] = playDataWeight;
			obj["playDataLength"] = playDataLength;
		}
		SaveRecord(obj, isNew, SEND_CHECK_NUM.TOURNAMENT, AddSyncConnectingCount,
			(string id) => Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[tournamentNum] = id,
			(bool isSaved) => {
				if (isSaved) {
					// 同じ周回で自分より上の件数 + 1 が順位
					NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(className);
					query.WhereGreaterThan("sort", ranking);
					// Example: a score in round 3 counts only the rows above it and below 4 ×
					// FishNumIndexSort, so later rounds are excluded. Equal scores are not
					// counted, so tied players share a rank.
					query.WhereLessThan("sort", (ranking / Bass3Define.FishNumIndexSort + 1) * Bass3Define.FishNumIndexSort);
					CountRank(query, (int rank) => Singleton<GameManager>.Instance.TournamentPlayerRank = rank);
				}
				// Cleared once the rank query has been started, not when it finishes.
				mIsSendTournamentDataFlag = false;
			});
	}

	/// <summary>
	/// トーナメントランキング(上位 25 件)を取得する。index は EventCourseDay + TournamentIndex。
	/// 件数は TournamentRank(NPC 10 人が今の周回に揃えば 10 以上)。
	/// </summary>
	public void GetTournamentRankingData(int index){
		if (IsOffline()) {
			return;
		}
		// Example: index = 2 × TournamentNum + 1 reads table TournamentData1 and keeps only round
		// 2.
		long round = index / Bass3Define.TournamentNum;
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(TournamentClassName + (index % Bass3Define.TournamentNum));
		query.Limit = 25;
		query.OrderByDescending("sort");
		// この周回の記録だけ(釣果なしの 周回 × FishNumIndexSort ちょうども含める)
		query.WhereGreaterThan("sort", round * Bass3Define.FishNumIndexSort - 1);
		query.WhereLessThan("sort", (round + 1) * Bass3Define.FishNumIndexSort);
		AddSyncConnectingCount(1);
		query.FindAsync((List<NCMBObject> objList, NCMBException e) => {
			// Reset first, so a failed fetch leaves a count of 0.
			Singleton<GameManager>.Instance.TournamentRank = 0;
			if (e != null) {
				// エラー表示は呼び出し側の ErrorCheck が行う
				isConnectError = true;
			} else {
				isConnectError = false;
				TournamentRankingData[] ranking = Singleton<GameManager>.Instance.TournamentRanking;
				for (int i = 0; i < ranking.Length; i++) {
					// Every slot is replaced before filling, so entries from an earlier fetch
					// cannot outlive the new count.
					ranking[i] = new TournamentRankingData();
				}
				int num = 0;
				foreach (NCMBObject obj in objList) {
					// Guards against the array being shorter than the up to 25 rows fetched.
					if (num >= ranking.Length) {
						break;
					}
					ranking[num].PlayerName = GetString(obj, "PlayerName", string.Empty);
					ranking[num].AvatarFace = GetInt(obj, "avatarFace", 0);
					ranking[num].AvatarClothes = GetInt(obj, "avatarBody", 0);
					ranking[num].AvatarBoat = GetInt(obj, "avatarBoat", 0);
					ranking[num].ProfileId = GetString(obj, "ProfileId", string.Empty);
					// -1 marks a row that has no sort value.
					ranking[num].RankingData = GetLong(obj, "sort", -1);
					// 釣果ログ(SetTournamentData・UpdateNPCEventData が書く)。対戦相手のリプレイになる
					ranking[num].PlayDataTime = GetIntArray(obj, "playDataTime");
					ranking[num].PlayDataFishKind = GetIntArray(obj, "playDataFishKind");
					ranking[num].PlayDataWeight = GetIntArray(obj, "playDataWeight");
					ranking[num].PlayDataLength = GetIntArray(obj, "playDataLength");
					num++;
				}
				Singleton<GameManager>.Instance.TournamentRank = num;
			}
			AddSyncConnectingCount(-1);
		});
	}

	#endregion

	#region 大物ランキング

	/// <summary>
	/// 魚種 fishNum の記録(全期間の最大、今週の最大)を送る。成功したら更新フラグを下ろす。
	/// 値は 重さ×100 × WEEKLYWEIGHTSORT + 長さ×100、今週の値には 週番号 × WEEKLYSORT が付く。
	/// </summary>
	public void SendFishData(int fishNum){
		if (IsOffline()) {
			SetSendCheck(SEND_CHECK_NUM.FISH_DATA, false);
			return;
		}
		// Only one send per fish kind runs at a time, and a repeat call is dropped while the first
		// is still running.
		if (mIsSendFishDataFlag[fishNum]) {
			return;
		}
		mIsSendFishDataFlag[fishNum] = true;

		// Fish sends use the async counter, so they do not raise IsSyncConnecting.
		FindSavedRecord(FishDataClassName, Singleton<GameManager>.Instance.NiftyCloudData.WeeklyFishDataId[fishNum], AddAsyncConnectingCount,
			(bool isNew) => SendFishDataSub(fishNum, isNew),
			() => {
				SetSendCheck(SEND_CHECK_NUM.FISH_DATA, false);
				mIsSendFishDataFlag[fishNum] = false;
			});
	}

	private void SendFishDataSub(int fishNum, bool isNew){
		NCMBObject obj = new NCMBObject(FishDataClassName);
		if (!isNew) {
			obj.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.WeeklyFishDataId[fishNum];
		}
		SetPlayerFields(obj);
		obj["ProfileId"] = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
		obj["FishKind"] = fishNum;
		obj["AllFishData"] = GetAllFishValue(fishNum);
		obj["WeeklyFishData"] = GetWeeklyFishValue(fishNum);
		SaveRecord(obj, isNew, SEND_CHECK_NUM.FISH_DATA, AddAsyncConnectingCount,
			(string id) => Singleton<GameManager>.Instance.NiftyCloudData.WeeklyFishDataId[fishNum] = id,
			(bool isSaved) => {
				if (isSaved) {
					// When the save fails the update flag stays set, so the fish remains pending
					// for a resend.
					Singleton<GameManager>.Instance.SetWeeklyFishDataUpdateFlag(fishNum, false);
				}
				mIsSendFishDataFlag[fishNum] = false;
			});
	}

	// 保存してある ID(dataId)の記録がサーバーにあるか調べてから send(新規か) を呼ぶ。ID が無ければすぐ新規で送る。
	// 調べられなかった時は onError
	private void FindSavedRecord(string className, string dataId, Action<int> addCount, Action<bool> send, Action onError){
		// A null or empty ID means nothing was saved before, so the record is sent as new without
		// a query, and send runs before this method returns.
		if (string.IsNullOrEmpty(dataId)) {
			send(true);
			return;
		}
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(className);
		query.Limit = 1;
		query.WhereEqualTo("objectId", dataId);
		addCount(1);
		query.FindAsync((List<NCMBObject> objList, NCMBException e) => {
			if (e != null) {
				isConnectError = true;
				onError();
			} else {
				// 保存していた ID がサーバーに無ければ新規登録
				send(objList.Count == 0);
			}
			// Lowered only after send has started, so a following save that uses the same counter
			// raises it first and the count does not touch zero in between.
			addCount(-1);
		});
	}

	// 自分の名前と見た目
	private void SetPlayerFields(NCMBObject obj){
		obj["PlayerName"] = Singleton<GameManager>.Instance.PlayerName;
		obj["avatarFace"] = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
		obj["avatarBody"] = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
	}

	// 記録を保存して送信の成否を記録する。新規なら振られた ID を storeId で残して保存する。最後に done(成功したか)
	private void SaveRecord(NCMBObject obj, bool isNew, SEND_CHECK_NUM check, Action<int> addCount, Action<string> storeId, Action<bool> done){
		addCount(1);
		obj.SaveAsync((NCMBException e) => {
			if (e != null) {
				isConnectError = true;
				// On failure no ID is stored, so a new row is tried again as new next time.
				SetSendCheck(check, false);
			} else {
				isConnectError = false;
				SetSendCheck(check, true);
				if (isNew) {
					// The server assigns ObjectId on the first save, and storing it before
					// SaveNifty makes it part of what gets saved.
					storeId(obj.ObjectId);
					Singleton<GameManager>.Instance.SaveNifty();
				}
			}
			// done runs before the counter drops, for the same reason as in FindSavedRecord;
			// SendTournamentDataSub starts its rank count inside done.
			done(e == null);
			addCount(-1);
		});
	}

	// 全期間の記録: 重さ×100 × WEEKLYWEIGHTSORT + 長さ×100
	private long GetAllFishValue(int fishNum){
		// Example: a max weight of 1.5 and length of 35.25 give 150 × WEEKLYWEIGHTSORT + 3525.
		// Weight decides the order, and length breaks ties as long as length × 100 stays below
		// WEEKLYWEIGHTSORT.
		return (long)(Singleton<GameManager>.Instance.getMaxWeight(fishNum) * 100) * WEEKLYWEIGHTSORT + (long)(Singleton<GameManager>.Instance.getMaxLength(fishNum) * 100);
	}

	// 今週(EventCourseDay / 7 週目)の日ごとの記録の最大。無ければ 0
	private long GetWeeklyFishValue(int fishNum){
		long week = EventCourseDay / Bass3Define.Weekly;
		long best = 0;
		for (int day = 0; day < Bass3Define.Weekly; day++) {
			long value = Singleton<GameManager>.Instance.getWeeklyFishData(fishNum, day);
			// Day entries with a different week prefix belong to another week and are skipped, and
			// if none remain the result is 0.
			if (value / WEEKLYSORT == week && value > best) {
				best = value;
			}
		}
		return best;
	}

	// 週間大物ランキング(WeeklyRanking / WeeklyRankingCount)
	public void GetWeeklyFishData(int fishNum){
		GetFishRanking(fishNum, true);
	}

	// 週間大物ランキングの自分の順位(WeeklyPlayerRank)
	public void GetWeeklyFishDataOwnRank(int fishNum){
		GetFishOwnRank(fishNum, true);
	}

	// 全期間大物ランキング(AllRanking / AllRankingCount)
	public void GetAllFishData(int fishNum){
		GetFishRanking(fishNum, false);
	}

	// 全期間大物ランキングの自分の順位(AllPlayerRank)
	public void GetAllFishDataOwnRank(int fishNum){
		GetFishOwnRank(fishNum, false);
	}

	// 大物ランキングの上位 25 件。週間は今週の記録だけ
	private void GetFishRanking(int fishNum, bool isWeekly){
		if (IsOffline()) {
			return;
		}
		string key = isWeekly ? "WeeklyFishData" : "AllFishData";
		long week = EventCourseDay / Bass3Define.Weekly;
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(FishDataClassName);
		query.Limit = 25;
		query.WhereEqualTo("FishKind", fishNum);
		query.OrderByDescending(key);
		// Weekly rows must lie within this week's band, above week × WEEKLYSORT and below the
		// start of the next week, while all-time rows only need to be above 0.
		query.WhereGreaterThan(key, isWeekly ? week * WEEKLYSORT : 0);
		if (isWeekly) {
			query.WhereLessThan(key, (week + 1) * WEEKLYSORT);
		}
		AddSyncConnectingCount(1);
		query.FindAsync((List<NCMBObject> objList, NCMBException e) => {
			RankingParams[] ranking = isWeekly ? Singleton<GameManager>.Instance.WeeklyRanking : Singleton<GameManager>.Instance.AllRanking;
			int num = 0;
			if (e != null) {
				isConnectError = true;
				OpenErrorWindow(15, null);
			} else {
				isConnectError = false;
				foreach (NCMBObject obj in objList) {
					if (num >= ranking.Length) {
						break;
					}
					long value = GetLong(obj, key, 0);
					ranking[num] = new RankingParams();
					ranking[num].PlayerName = GetString(obj, "PlayerName", string.Empty);
					ranking[num].AvatarFace = GetInt(obj, "avatarFace", 0);
					ranking[num].AvatarClothes = GetInt(obj, "avatarBody", 0);
					ranking[num].ProfileId = GetString(obj, "ProfileId", string.Empty);
					// Decoding reverses the packing. Dropping the week prefix and dividing by
					// WEEKLYWEIGHTSORT, both as integer operations, leaves weight × 100, and the
					// remainder below WEEKLYWEIGHTSORT is length × 100.
					ranking[num].FishWeight = (value % WEEKLYSORT) / WEEKLYWEIGHTSORT * 0.01f;
					ranking[num].FishLength = (value % WEEKLYWEIGHTSORT) * 0.01f;
					num++;
				}
			}
			// The count is set even on error, where it is 0, and slots past the count are not
			// cleared.
			if (isWeekly) {
				Singleton<GameManager>.Instance.WeeklyRankingCount = num;
			} else {
				Singleton<GameManager>.Instance.AllRankingCount = num;
			}
			AddSyncConnectingCount(-1);
		});
	}

	// 自分の記録より上の件数 + 1 が順位。失敗は -1
	private void GetFishOwnRank(int fishNum, bool isWeekly){
		if (IsOffline()) {
			return;
		}
		string key = isWeekly ? "WeeklyFishData" : "AllFishData";
		long week = EventCourseDay / Bass3Define.Weekly;
		// With no record this week, own becomes the week's base, so every row of this week counts
		// and the rank comes after all of them; the all-time value is floored at 0 in the same
		// way.
		long own = isWeekly ? Math.Max(GetWeeklyFishValue(fishNum), week * WEEKLYSORT) : Math.Max(GetAllFishValue(fishNum), 0);
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(FishDataClassName);
		query.WhereEqualTo("FishKind", fishNum);
		query.WhereGreaterThan(key, own);
		if (isWeekly) {
			query.WhereLessThan(key, (week + 1) * WEEKLYSORT);
		}
		CountRank(query, (int rank) => {
			if (isWeekly) {
				Singleton<GameManager>.Instance.WeeklyPlayerRank = rank;
			} else {
				Singleton<GameManager>.Instance.AllPlayerRank = rank;
			}
		});
	}

	#endregion

	#region SMBモンスターランキング

	/// <summary>
	/// SMBモンスターランキング(上位 25 件)を SelectProfile に取得する。件数は RankingCount。
	/// </summary>
	public void GetSMBMonsterData(){
		if (IsOffline()) {
			return;
		}
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
		query.OrderByDescending("FishDataSMB");
		FindRankingProfiles(query);
	}

	/// <summary>
	/// SMBモンスターランキングの自分の順位(EventPlayerRank)。失敗は -1。
	/// </summary>
	public void GetSMBMonsterOwnRank(){
		if (IsOffline()) {
			return;
		}
		// FishDataSMB と同じ形(匹数 × FISHDATASOAT + 最大重量 × 100)
		float ownRecord = Singleton<GameManager>.Instance.monsterSizeFishing(5) * FISHDATASOAT + Singleton<GameManager>.Instance.getMaxWeight(5) * 100;
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
		// Only strictly greater values count, so players with equal records share a rank.
		query.WhereGreaterThan("FishDataSMB", ownRecord);
		CountRank(query, (int rank) => Singleton<GameManager>.Instance.EventPlayerRank = rank);
	}

	// ProfileData の 1 件をランキングのプロフィール欄に読む。無い項目は各ランキングと同じ既定値
	private void SetRankingProfile(cTournamentParams profile, NCMBObject obj){
		// profile is overwritten field by field, and any missing key gets the default below, where
		// -1 marks no data.
		profile.mProfileId = obj.ObjectId ?? string.Empty;
		profile.mName = GetString(obj, "PlayerName", string.Empty);
		profile.mRank = GetInt(obj, "Rank", -1);
		profile.mAvatarID = GetInt(obj, "AvatarID", 0);
		profile.mAvatarClothes = GetInt(obj, "AvatarClothesID", 0);
		profile.mLv = GetInt(obj, "Lv", 1);
		profile.mExp = GetInt(obj, "Exp", 0);
		profile.mTournamentAllTrophyNum = GetInt(obj, "OnlineAchievement", -1);
		// 匹数 × MatchRankingRoundOffset + 最大重量×100
		long lmb = GetLong(obj, "FishDataLMB", -1);
		// Example: lmb = 7 × MatchRankingRoundOffset + 2350 gives 7 fish and a max weight of 23.5.
		profile.mLMBmaxWeight = (lmb < 0) ? -1 : (lmb % MatchRankingRoundOffset) * 0.01f;
		profile.mLMBmonsterNum = (lmb < 0) ? -1 : (int)(lmb / MatchRankingRoundOffset);
		long smb = GetLong(obj, "FishDataSMB", -1);
		profile.mSMBmaxWeight = (smb < 0) ? -1 : (smb % MatchRankingRoundOffset) * 0.01f;
		profile.mSMBmonsterNum = (smb < 0) ? -1 : (int)(smb / MatchRankingRoundOffset);
		// クリア数 × 1000 + 星の数
		int mission = GetInt(obj, "MissionClearStarNum", -1);
		// Example: 12045 gives 12 clears and 45 stars.
		profile.mMissionStarNum = (mission < 0) ? -1 : mission % 1000;
		profile.mMissionClearNum = (mission < 0) ? -1 : mission / 1000;
		int vs = GetInt(obj, "VSClearStarNum", -1);
		profile.mVSStarNum = (vs < 0) ? -1 : vs % 1000;
		profile.mVSClearNum = (vs < 0) ? -1 : vs / 1000;
		// 累計点 × MissionRankingSortNum + クリア数
		long missionRanking = GetLong(obj, "MissionRankingData", 0);
		// Example: 3 × MissionRankingSortNum + 7 gives 3 points and 7 clears, provided the clear
		// count stays below MissionRankingSortNum.
		profile.mMissionTotalPoint = (int)(missionRanking / Bass3Define.MissionRankingSortNum);
		profile.mMissionTotalClearNum = (int)(missionRanking % Bass3Define.MissionRankingSortNum);
		long vsRanking = GetLong(obj, "VSRankingData", 0);
		profile.mVSTotalPoint = (int)(vsRanking / Bass3Define.MissionRankingSortNum);
		profile.mVSTotalClearNum = (int)(vsRanking % Bass3Define.MissionRankingSortNum);
		ArrayList trophy = obj.ContainsKey("TournamentRank") ? (ArrayList)obj["TournamentRank"] : null;
		for (int i = 0; i < 10; ++i) {
			// When TournamentRank is present it must hold at least 10 values, and
			// mTournamentTrophyNum needs at least 10 slots.
			profile.mTournamentTrophyNum[i] = (trophy != null) ? Convert.ToInt32(trophy[i]) : -1;
		}
		// 大物記録 3 件: (魚の種類+1) × SizeRankingNum + 長さ×100、重さは Sub に ×100
		ArrayList fishSize = obj.ContainsKey("FishSizeRankingData") ? (ArrayList)obj["FishSizeRankingData"] : null;
		ArrayList fishSizeSub = obj.ContainsKey("FishSizeRankingDataSub") ? (ArrayList)obj["FishSizeRankingDataSub"] : null;
		// A new three-entry array is made each time, so no fish from a previous profile carries
		// over.
		profile.mSizeFishList = new SaveData.PlayerData.FishSizeRanking[3];
		for (int i = 0; i < profile.mSizeFishList.Length; ++i) {
			profile.mSizeFishList[i] = new SaveData.PlayerData.FishSizeRanking();
			if (fishSize != null) {
				long num = Convert.ToInt64(fishSize[i]);
				// Example: num = SizeRankingNum + 3525 decodes to fish type 0 and length 35.25,
				// and the 1 added when storing is removed here.
				profile.mSizeFishList[i].Fish = (FishManager.FishType)((int)(num / Bass3Define.SizeRankingNum) - 1);
				profile.mSizeFishList[i].FishLength = (num % Bass3Define.SizeRankingNum) / 100f;
			}
			if (fishSizeSub != null) {
				profile.mSizeFishList[i].FishWeight = Convert.ToInt64(fishSizeSub[i]) * 0.01f;
			}
		}
	}

	#endregion

	#region デバッグ用データ

	/// <summary>
	/// デバッグ: NPC(NPCNum = npcIndex + 1)の記録を全トーナメントの表に無ければ登録する。
	/// 周回 -1 で登録するので、釣果は次の UpdateNPCEventData が作る。
	/// </summary>
	public void SetNpcTournamentData(int npcIndex){
		if (IsOffline()) {
			return;
		}
		// obj and npc are declared inside the loop, so each callback writes the matching NPC to
		// its own table.
		for (int number = 0; number < Bass3Define.TournamentNum; number++) {
			TournamentNpcDataTbl.TournamentNpcData npc = Singleton<GameManager>.Instance.GetTournamentNpcDataTbl(number).getTournamentNpcData(npcIndex);
			NCMBObject obj = new NCMBObject(TournamentClassName + number);
			NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(TournamentClassName + number);
			query.WhereEqualTo("NPCNum", npcIndex + 1);
			AddSyncConnectingCount(1);
			query.CountAsync((int count, NCMBException e) => {
				if (e != null) {
					isConnectError = true;
				} else if (count == 0) {
					obj["NPCNum"] = npcIndex + 1;
					obj["PlayerName"] = npc.mPlayerName;
					obj["avatarFace"] = npc.mAvatarFace;
					obj["avatarBody"] = npc.mAvatarBody;
					obj["avatarBoat"] = npc.mAvatarBoat;
					obj["sort"] = -Bass3Define.FishNumIndexSort;
					AddSyncConnectingCount(1);
					obj.SaveAsync((NCMBException e1) => {
						if (e1 != null) {
							isConnectError = true;
						}
						AddSyncConnectingCount(-1);
					});
				}
				// Lowered after the nested save has raised the counter, which keeps it above zero
				// until that save ends.
				AddSyncConnectingCount(-1);
			});
		}
	}

	/// <summary>
	/// デバッグ: 今のトーナメント(EventCourseDay + TournamentIndex)の表に名前・成績がランダムな記録を 1 件登録する。
	/// </summary>
	public void SetTournamentDummyData(){
		if (IsOffline()) {
			return;
		}
		// Built the same way as the index GetTournamentRankingData takes, so the dummy row lands
		// in that listing's table.
		int index = EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex;
		long round = index / Bass3Define.TournamentNum;
		NCMBObject obj = new NCMBObject(TournamentClassName + (index % Bass3Define.TournamentNum));
		obj["PlayerName"] = "Player" + UnityEngine.Random.Range(0, 10000).ToString();
		obj["avatarFace"] = UnityEngine.Random.Range(0, Bass3Define.FaceTypeNum);
		obj["avatarBody"] = UnityEngine.Random.Range(0, Bass3Define.ClothesTypeNum);
		obj["avatarBoat"] = 0;
		// The round × FishNumIndexSort term is what the tournament listing and rank queries filter
		// on.
		obj["sort"] = round * Bass3Define.FishNumIndexSort + UnityEngine.Random.Range(0, Bass3Define.RankingMaxFishNum) * (long)Bass3Define.FishNum + UnityEngine.Random.Range(0, 10000);
		SaveDummy(obj);
	}

	/// <summary>
	/// デバッグ: 値がランダムなプロフィールを 1 件登録する。
	/// </summary>
	public void SetProfileDummyData(){
		if (IsOffline()) {
			return;
		}
		NCMBObject obj = new NCMBObject("ProfileData");
		obj["PlayerName"] = "Player" + UnityEngine.Random.Range(0, 10000).ToString();
		obj["Rank"] = UnityEngine.Random.Range(0, (int)GameManager.PlayerRankNum.num);
		obj["Lv"] = UnityEngine.Random.Range(1, 100);
		obj["Exp"] = UnityEngine.Random.Range(0, 100000);
		obj["AvatarID"] = UnityEngine.Random.Range(0, Bass3Define.FaceTypeNum);
		obj["AvatarClothesID"] = UnityEngine.Random.Range(0, Bass3Define.ClothesTypeNum);
		obj["FishDataLMB"] = UnityEngine.Random.Range(0, 100) * (long)FISHDATASOAT + UnityEngine.Random.Range(0, 10000);
		obj["FishDataSMB"] = UnityEngine.Random.Range(0, 100) * (long)FISHDATASOAT + UnityEngine.Random.Range(0, 10000);
		obj["MissionClearStarNum"] = UnityEngine.Random.Range(0, 100) * 1000 + UnityEngine.Random.Range(0, 300);
		obj["VSClearStarNum"] = UnityEngine.Random.Range(0, 60) * 1000 + UnityEngine.Random.Range(0, 180);
		obj["MissionRankingData"] = UnityEngine.Random.Range(1, 1000) * Bass3Define.MissionRankingSortNum + UnityEngine.Random.Range(0, 100);
		obj["VSRankingData"] = UnityEngine.Random.Range(1, 1000) * Bass3Define.MissionRankingSortNum + UnityEngine.Random.Range(0, 60);
		// 今日の週間経験値(週番号 × offsetWeeklyExp + 経験値)
		obj["WeeklySort" + (EventCourseDay % 7).ToString("D2")] = (EventCourseDay / 7) * Bass3Define.offsetWeeklyExp + UnityEngine.Random.Range(0, 10000);
		SaveDummy(obj);
	}

	private void SaveDummy(NCMBObject obj){
		AddSyncConnectingCount(1);
		obj.SaveAsync((NCMBException e1) => {
			// Only the error flag is recorded, and no send check is updated for debug rows.
			isConnectError = (e1 != null);
			AddSyncConnectingCount(-1);
		});
	}

	#endregion

	#region 受信データの読み出し

	// 通信できなければエラーにして true
	private bool IsOffline(){
		if (!IsReachableNetwork()) {
			// Marks the error so that IsConnectError reports it even though no request was made.
			isConnectError = true;
			return true;
		}
		return false;
	}

	// ProfileData の上位 25 件(query の並び)を SelectProfile に取得する。件数は RankingCount
	private void FindRankingProfiles(NCMBQuery<NCMBObject> query){
		query.Limit = 25;
		AddSyncConnectingCount(1);
		query.FindAsync((List<NCMBObject> objList, NCMBException e0) => {
			// Reset before reading, so an error leaves RankingCount at 0.
			Singleton<GameManager>.Instance.RankingCount = 0;
			if (e0 != null) {
				isConnectError = true;
				OpenErrorWindow(15, null);
			} else {
				isConnectError = false;
				int idx = 0;
				foreach (NCMBObject obj in objList) {
					if (idx >= 25) {
						break;
					}
					// SelectProfile needs room for as many profiles as are returned, up to 25.
					SetRankingProfile(Singleton<GameManager>.Instance.SelectProfile[idx], obj);
					idx++;
					// Updated after each profile, so the count always matches the filled entries.
					Singleton<GameManager>.Instance.RankingCount = idx;
				}
			}
			AddSyncConnectingCount(-1);
		});
	}

	// query に合う件数(自分より上の件数)+ 1 を順位として setRank に渡す。失敗は -1
	private void CountRank(NCMBQuery<NCMBObject> query, Action<int> setRank){
		AddSyncConnectingCount(1);
		query.CountAsync((int count, NCMBException e) => {
			// Example: 4 rows above the player's value give rank 5.
			setRank((e != null) ? -1 : count + 1);
			AddSyncConnectingCount(-1);
		});
	}

	// キーが無ければ既定値
	private static int GetInt(NCMBObject obj, string key, int defaultValue){
		// The value is converted rather than cast, so any numeric type stored under the key reads
		// back as an int.
		return obj.ContainsKey(key) ? Convert.ToInt32(obj[key]) : defaultValue;
	}

	private static long GetLong(NCMBObject obj, string key, long defaultValue){
		return obj.ContainsKey(key) ? Convert.ToInt64(obj[key]) : defaultValue;
	}

	private static string GetString(NCMBObject obj, string key, string defaultValue){
		return obj.ContainsKey(key) ? Convert.ToString(obj[key]) : defaultValue;
	}

	// 数の配列。無ければ null
	private static int[] GetIntArray(NCMBObject obj, string key){
		// A value under the key that is not a list also gives null.
		IList list = obj.ContainsKey(key) ? obj[key] as IList : null;
		if (list == null) {
			return null;
		}
		int[] array = new int[list.Count];
		for (int i = 0; i < array.Length; i++) {
			array[i] = Convert.ToInt32(list[i]);
		}
		return array;
	}

	#endregion

	/// <summary>
	/// トロフィー数ランキング(上位 25 件、OnlineAchievement の多い順)を SelectProfile に取得する。件数は RankingCount。
	/// </summary>
	public void GetTrophyRankingData(){
		if (IsOffline()) {
			return;
		}
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
		query.OrderByDescending("OnlineAchievement");
		// Players whose OnlineAchievement is not above 0 are left out of the list.
		query.WhereGreaterThan("OnlineAchievement", 0);
		FindRankingProfiles(query);
	}

	/// <summary>
	/// トロフィー数ランキングの自分の順位(EventPlayerRank)。自分より多い件数 + 1、失敗は -1。
	/// </summary>
	public void GetTrophyOwnRank(){
		if (IsOffline()) {
			return;
		}
		// own is a weighted sum of the gold, silver and bronze counts, compared against
		// OnlineAchievement.
		int own = Singleton<GameManager>.Instance.getSumGoldTrophy() * Bass3Define.GOLDNUM
			+ Singleton<GameManager>.Instance.getSumSilverTrophy() * Bass3Define.SILVERNUM
			+ Singleton<GameManager>.Instance.getSumBronzeTrophy();
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
		query.WhereGreaterThan("OnlineAchievement", own);
		CountRank(query, (int rank) => Singleton<GameManager>.Instance.EventPlayerRank = rank);
	}

	/// <summary>
	/// トーナメント(index = EventCourseDay + TournamentIndex)での自分の順位(TournamentPlayerRank)。
	/// 自分が送った記録(保存してある ID の行)が同じ周回のものの時だけ、同じ周回でその成績より上の件数 + 1。無い・失敗は -1。
	/// </summary>
	public void GetTournamentOwnRank(int index){
		if (IsOffline()) {
			return;
		}
		long round = index / Bass3Define.TournamentNum;
		string className = TournamentClassName + (index % Bass3Define.TournamentNum);
		// Set to -1 up front, and it stays -1 unless the player's own row is found in this round.
		Singleton<GameManager>.Instance.TournamentPlayerRank = -1;
		NCMBQuery<NCMBObject> ownQuery = new NCMBQuery<NCMBObject>(className);
		ownQuery.WhereEqualTo("objectId", Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[index % Bass3Define.TournamentNum]);
		AddSyncConnectingCount(1);
		ownQuery.FindAsync((List<NCMBObject> objList, NCMBException e) => {
			long own = (e == null && objList.Count > 0) ? GetLong(objList[0], "sort", -1) : -1;
			// A row from an earlier round, or one with no sort value, gives no rank, because its
			// score is not in this round's band.
			if (own >= 0 && own / Bass3Define.FishNumIndexSort == round) {
				NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(className);
				query.WhereGreaterThan("sort", own);
				query.WhereLessThan("sort", (round + 1) * Bass3Define.FishNumIndexSort);
				CountRank(query, (int rank) => Singleton<GameManager>.Instance.TournamentPlayerRank = rank);
			}
			// Lowered after CountRank has raised the counter, so the sync count stays above zero
			// until the rank returns.
			AddSyncConnectingCount(-1);
		});
	}
}
