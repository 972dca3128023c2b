/*
 * Talks to the NCMB cloud backend for the event ranking and profile features. It reads the
 * player's own event record, counts the records that beat a score to derive a rank, and fetches
 * the top 25 of one event period. It also creates or updates the player's ProfileData record and
 * reads one back into GameManager.WeeklySelectProfile. Each public method returns early with
 * isConnectError set when IsReachableNetwork() fails, and each request raises a connecting counter
 * before its async call and lowers it in the callback. The ranking queries treat RankingData as a
 * period number times 10^12 plus a score below that, and profile sends go CheckProfileIdSame or
 * SetProfileData, then SetProfileDataSub, guarded by mIsSendProfileDataFlag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NCMB;
using System;

public partial class NCMBEventManager : Singleton<NCMBEventManager> {

	/// <summary>
	/// Fetches the player's own record of the current event by its stored object id and splits
	/// RankingData into a high part and two sub parts; only the raw value is logged. With no stored
	/// id it returns before counting up, leaving isConnectError unchanged.
	/// </summary>
	public void RecieveMyEventData(){
		//Network上の問題
		if (!IsReachableNetwork()) {
			isConnectError = true;
			return;
		}
		NCMBObject obj;
		obj = new NCMBObject (Bass3Define.NiftyEventClassName [(int)Singleton<GameManager>.Instance.CurrentEvent]);
		obj.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.EventDataId [(int)Singleton<GameManager>.Instance.CurrentEvent];
		if (obj.ObjectId == null || obj.ObjectId == string.Empty) {
						return;
				}
		//通信中カウントアップ
		AddSyncConnectingCount (1);
		obj.FetchAsync ((NCMBException e0) => {
			if (e0 != null) {
				isConnectError = true;
			} else {
				isConnectError = false;
				// RankingData is read as a long and held as a double, so the % and Math.Truncate
				// steps below work in floating point.
				double rankingData = Convert.ToInt64 (obj ["RankingData"]);

				double subData = 0;
				double subData2 = 0;
				// highData is the part above 10^12. Example: 2,123,456,789,012 gives 2.
				double highData = Math.Truncate (rankingData/1000000000000L);
				switch (Singleton<GameManager>.Instance.CurrentEvent) {
				case GameManager.EventType.MonsterFishParty:
				case GameManager.EventType.BigFishParty:
					//サブデータ
					subData = Math.Truncate((rankingData%1000000000000L)*0.0000001);
					subData2 = Math.Truncate(rankingData%10000000);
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
					//サブデータ
					subData = Math.Truncate((rankingData%1000000000000L)*0.000001);
					subData2 = Math.Truncate(rankingData%1000000);
					break;
				}
				Debug.Log ("RankingData:"+rankingData);
			}
			//通信中カウントダウン
			AddSyncConnectingCount (-1);
		});
	}
	/// <summary>
	/// Works out the player's place in the current event as 1 plus the number of records whose
	/// RankingData is strictly above the player's own value and below the end of the current
	/// period, storing it in EventMyRank. Equal scores are not counted, so ties share a place. A
	/// missing record id or a failed count gives -1.
	/// </summary>
	public void RecieveMyEventRank () {
		//Network上の問題
		if (!IsReachableNetwork()) {
			isConnectError = true;
			return;
		}
		// obj is only used to test whether an object id is stored; nothing is fetched through it.
		NCMBObject obj;
		obj = new NCMBObject (Bass3Define.NiftyEventClassName [(int)Singleton<GameManager>.Instance.CurrentEvent]);
		obj.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.EventDataId [(int)Singleton<GameManager>.Instance.CurrentEvent];
		if (obj.ObjectId == null || obj.ObjectId == string.Empty) {
			Singleton<GameManager>.Instance.EventMyRank= -1;
			return;
		}
		double fishData = Singleton<GameManager>.Instance.getEventIndexData ((int)Singleton<GameManager>.Instance.CurrentEvent);

		// Integer division turns the elapsed event day into a period number, and the bound below
		// is the start of the next period, so records of later periods are left out. Example: if
		// the division gives 2, the bound is 3 * 10^12.
		int addDay = (this.EventCourseDay / Bass3Define.EventsMaxNumDays);
		// Sub側を全部載せるため上位桁数分のオフセット
		double addDayOffset = (addDay+1)*1000000000000L;

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> (Bass3Define.NiftyEventClassName [(int)Singleton<GameManager>.Instance.CurrentEvent]);
		query.Limit = 1;
		query.OrderByDescending ("RankingData");
		query.WhereLessThan ("RankingData", addDayOffset);
		// fishData from getEventIndexData is the player's own packed value, so the count covers
		// only records strictly above it.
		query.WhereGreaterThan ("RankingData", fishData);
		//通信中カウントアップ
		AddSyncConnectingCount (1);
		//非同期処理を開始
		query.CountAsync ((int count, NCMBException e) => {
			if (e != null) {
				Singleton<GameManager>.Instance.EventMyRank= -1;
			} else {
				// Example: 4 records above the player give rank 5.
				Singleton<GameManager>.Instance.EventMyRank= count+1;
			}
			//通信中カウントダウン
			AddSyncConnectingCount (-1);
		});
	}

	/// <summary>
	/// Same rank count as RecieveMyEventRank, but for CurrentEventOld and with the day moved back
	/// by one EventHoldingPeriod, so the bound covers that older event's period; the result goes to
	/// EventMyOldRank. A missing record id returns without setting EventMyOldRank, so its previous
	/// value stays.
	/// </summary>
	public void RecieveMyOldEventRank () {
		//Network上の問題
		if (!IsReachableNetwork()) {
			isConnectError = true;
			return;
		}
		NCMBObject obj;
		obj = new NCMBObject (Bass3Define.NiftyEventClassName [(int)Singleton<GameManager>.Instance.CurrentEventOld]);
		obj.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.EventDataId [(int)Singleton<GameManager>.Instance.CurrentEventOld];
		if (obj.ObjectId == null || obj.ObjectId == string.Empty) {
			return;
		}

		double fishData = Singleton<GameManager>.Instance.getEventIndexData((int)Singleton<GameManager>.Instance.CurrentEventOld);


		int addDay = (this.EventCourseDay - Bass3Define.EventHoldingPeriod) / Bass3Define.EventsMaxNumDays;
		// Sub側を全部載せるため上位桁数分のオフセット
		double addDayOffset = (addDay+1)*1000000000000L;
		double addDayOffsetOld = addDayOffset;

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> (Bass3Define.NiftyEventClassName [(int)Singleton<GameManager>.Instance.CurrentEventOld]);
		query.Limit = 1;
		query.OrderByDescending ("RankingData");
		query.WhereLessThan ("RankingData", addDayOffsetOld);
		query.WhereGreaterThan ("RankingData", fishData);
		//通信中カウントアップ
		AddSyncConnectingCount (1);
		//非同期処理を開始
		query.CountAsync ((int count, NCMBException e) => {
			if (e != null) {
				Singleton<GameManager>.Instance.EventMyOldRank= -1;
			} else {
				Singleton<GameManager>.Instance.EventMyOldRank = count+1;
			}
			//通信中カウントダウン
			AddSyncConnectingCount (-1);
		});
	}

	//新規イベント用（イベントランキングを取得）
	public void GetEventRankingData (int CurrentEvent,int mCheckNowEvent) {
		//Network上の問題
		if (!IsReachableNetwork()) {
			isConnectError = true;
			return;
		}
		bool isConnectSuccess = true;
		// All 25 slots are cleared before querying, so slots past the number of records returned
		// keep their Initialize() state, also when the request fails.
		for (int i = 0; i < 25;i++) {
			Singleton<GameManager>.Instance.EventRanking[i].Initialize();
		}
		// Loads up to 25 records of the given event inside one ranking period, highest RankingData
		// first, into GameManager.EventRanking, with EventRank as the number of filled slots.
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> (Bass3Define.NiftyEventClassName [CurrentEvent]);
		// mCheckNowEvent moves the day back by that many holding periods: 0 uses the current day,
		// 1 the day one EventHoldingPeriod earlier.
		int addDay = Singleton<NCMBEventManager>.Instance.EventCourseDay - mCheckNowEvent*Bass3Define.EventHoldingPeriod;

		// ランキングデータのFish入ってる部分だけ指定
		long startDate = (addDay / Bass3Define.EventsMaxNumDays) * 1000000000000L;
		// The window lies strictly between period * 10^12 and (period + 1) * 10^12, with both ends
		// excluded; for period 2 that is values above 2 * 10^12 and below 3 * 10^12.
		long endDate = ((addDay / Bass3Define.EventsMaxNumDays)+1) * 1000000000000L;

		query.Limit = 25;
		query.OrderByDescending ("RankingData");
		query.WhereGreaterThan ("RankingData",startDate);
		query.WhereLessThan ("RankingData",endDate);
		//通信中カウントアップ
		AddSyncConnectingCount (1);
		//非同期処理を開始
		query.FindAsync((System.Collections.Generic.List<NCMBObject> objList ,NCMBException e) => {
			// EventRank is reset at the start of every callback, so after an error it reads 0
			// while error window 15 is shown.
			Singleton<GameManager>.Instance.EventRank=0;
			if (e != null) {
				isConnectError = true;
				OpenErrorWindow(15, null);
			} else {
				isConnectError = false;
				int i = 0;
				//NCMBオブジェクトのInsert
				foreach (NCMBObject obj in objList) {
					// The i < 25 guard keeps writes inside the 25 EventRanking slots however many
					// objects come back.
					if (i < 25) {

						//ここに各ランキングのパラメーター
						if (obj.ContainsKey ("PlayerName")) {
							Singleton<GameManager>.Instance.EventRanking [i].PlayerName = Convert.ToString (obj ["PlayerName"]);	
						} else {
							Singleton<GameManager>.Instance.EventRanking [i].PlayerName = string.Empty;
						}
						if (obj.ContainsKey ("avatarFace")) {
							Singleton<GameManager>.Instance.EventRanking [i].AvatarFace = Convert.ToInt32 (obj ["avatarFace"]);
						} else {
							Singleton<GameManager>.Instance.EventRanking [i].AvatarFace = 0;
						}
						if (obj.ContainsKey ("avatarBody")) {
							Singleton<GameManager>.Instance.EventRanking [i].AvatarClothes = Convert.ToInt32 (obj ["avatarBody"]);
						} else {
							Singleton<GameManager>.Instance.EventRanking [i].AvatarClothes = 0;
						}

						// With no ProfileId field the slot keeps whatever Initialize() set.
						if (obj.ContainsKey ("ProfileId")) {
							Singleton<GameManager>.Instance.EventRanking [i].ProfileId = Convert.ToString (obj ["ProfileId"]);
						} 
						if (obj.ContainsKey ("RankingData")) {
							Singleton<GameManager>.Instance.EventRanking [i].RankingData = Convert.ToInt64 (obj ["RankingData"]);
						} else {
							// A missing RankingData is marked with -1.
							Singleton<GameManager>.Instance.EventRanking [i].RankingData = -1;
						}

						i++;
						// EventRank follows i, so after the loop it equals the number of slots
						// filled.
						Singleton<GameManager>.Instance.EventRank= i;
					}
				}
			}
			//通信中カウントダウン
			AddSyncConnectingCount (-1);
		
		});
	}
	/// <summary>
	/// Looks up the stored ProfileId among ProfileData object ids and then calls SetProfileData. It
	/// passes true, which creates a new record, only when the lookup succeeds and finds nothing. It
	/// passes false when the id is found or the lookup fails.
	/// </summary>
	public void CheckProfileIdSame(){
		//Network上の問題
		if (!IsReachableNetwork()) {
			isConnectError = true;
			return;
		}
		//NCMBで使われるUniqueID
		string sendProfileId=Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
		//objectIdで検索
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> ("ProfileData");
		query.Limit = 1;
		query.WhereEqualTo ("objectId", sendProfileId);
		//通信中カウントアップ
		AddSyncConnectingCount (1);
		//非同期処理を開始
		query.FindAsync((List<NCMBObject> objList ,NCMBException e) => {
			if(e != null){
				//通信エラー
				SetProfileData(false);
			}else{
				if(objList.Count == 0){
					//ProfileIDが見つからない
					SetProfileData(true);
				}else{
					//ProfileIDがある
					SetProfileData (false);
				}
			}
			//通信中カウントダウン
			AddSyncConnectingCount (-1);
		});
	}
	/// <summary>
	/// Entry point for sending the profile. mIsSendProfileDataFlag lets one send run at a time: a
	/// second call returns while it is set, and every callback path here and in SetProfileDataSub
	/// clears it again. The network check comes first, so an unreachable network returns without
	/// setting the flag.
	/// </summary>
	public void SetProfileData(bool isNew=false){
		//Network上の問題
		if (!IsReachableNetwork()) {
			isConnectError = true;
			return;
		}

		// 送信中フラグON
		if( mIsSendProfileDataFlag == false ){
			mIsSendProfileDataFlag = true;
		} else {
			return;
		}

		// A null ProfileId, the value "0" or isNew goes straight to creating a new record.
		// Otherwise the id is looked up on the server first, and an id the server does not find
		// also leads to a new record.
		if(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null || string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId, "0") == 0 || isNew){
			SetProfileDataSub(true);
		}else{
			//NCMBで使われるUniqueID
			string sendProfileId=Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
			//objectIdで検索
			NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> ("ProfileData");
			query.Limit = 1;
			query.WhereEqualTo ("objectId", sendProfileId);
			//通信中カウントアップ
			AddAsyncConnectingCount (1);
			//非同期処理を開始
			query.FindAsync((List<NCMBObject> objList ,NCMBException e) => {
				if(e != null){
					isConnectError = true;
					// A failed lookup marks the profile send as failed and clears the flag, so a
					// later call is not blocked.
					SetSendCheck(SEND_CHECK_NUM.PROFILE,(false));
					mIsSendProfileDataFlag = false;
				}else{
					if(objList.Count == 0){
						//ProfileIDが見つからない
						SetProfileDataSub(true);
					}else{
						//ProfileIDがある
						SetProfileDataSub(false);
					}
				}
				//通信中カウントダウン
				AddAsyncConnectingCount (-1);
			});
		}
	}
	/// <summary>
	/// Builds the whole ProfileData object from GameManager state and saves it. With isNew false
	/// the stored ProfileId is set as ObjectId, so SaveAsync writes to that record; with true the
	/// server assigns a new id, which the callback stores.
	/// </summary>
	void SetProfileDataSub(bool isNew){
		NCMBObject profileObj;
		if(isNew){
			profileObj = new NCMBObject ("ProfileData");
		}else{
			profileObj = new NCMBObject ("ProfileData");
			profileObj.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
		}
		//変動するProfile情報を送信
		string iconName;
		iconName = "Player" + UnityEngine.Random.Range(0,10000).ToString();
		//名前
		profileObj["PlayerName"] = Singleton<GameManager>.Instance.PlayerName;
		//所持金額（全部使ったら0円もある！）
		profileObj["Coin"] = Singleton<GameManager>.Instance.PlayerData.Money;
		//ランク
		profileObj["Rank"] = (int)Singleton<GameManager>.Instance.PlayerRank;
		//UIでランクを「ベテランボーン」「スーパースター」みたいにとりたい時、Singleton<GameManager>.Instance.PlayerRank;で取得してください
		//Lv
		profileObj["Lv"] = Singleton<GameManager>.Instance.PlayerData.LV;
		//Exp
		profileObj["Exp"] = Singleton<GameManager>.Instance.PlayerEXP;
		//アバターのFace部分のID
		profileObj["AvatarID"] = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
		//アバターのClothes部分のID
		profileObj["AvatarClothesID"] = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
		//アバターのボートのID
		profileObj["AvatarBoatID"] = (int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat();
		//端末アプリのバージョンを送信
		string version = string.Format("{0}.{1}.{2}",Singleton<GameManager>.Instance.VersionInfo/(1000*10),Singleton<GameManager>.Instance.VersionInfo%1000/100,Singleton<GameManager>.Instance.VersionInfo%100);
		// VersionInfo is split into three numbers: 10203 gives 10203/10000 = 1, 10203%1000/100 = 2
		// and 10203%100 = 3, sent as "1.2.3".
		profileObj["AppVersion"] = version;
		//端末のプラットフォームを送信
		if (Application.platform == RuntimePlatform.Android) {
			profileObj["Device"] = ANDROID;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			profileObj["Device"] = IPHONE;
		} else {
			profileObj["Device"] = "その他";
		}
		//魚情報
		profileObj["FishDataLMB"]   = (long)(Singleton<GameManager>.Instance.monsterSizeFishing(6)*FISHDATASOAT + Singleton<GameManager>.Instance.getMaxWeight(6)*100f);
		profileObj["FishDataSMB"]   = (long)(Singleton<GameManager>.Instance.monsterSizeFishing(5)*FISHDATASOAT + Singleton<GameManager>.Instance.getMaxWeight(5)*100f);

		//ミッション
		profileObj["MissionClearStarNum"] = (Singleton<GameManager>.Instance.getMissionClearNum()*1000)+(Singleton<GameManager>.Instance.getSumStarNum());
		//VSミッション
		profileObj["VSClearStarNum"] = (Singleton<GameManager>.Instance.getMissionClearNum_VS()*1000)+(Singleton<GameManager>.Instance.getSumStarNum_VS());
		//トロフィー配列
		int[] trophyIndexNums = new int[10];
		// Each of the 10 tournament entries is weighted gold * GOLDNUM + silver * SILVERNUM +
		// bronze, and the array is stored whole under TournamentRank.
		for (int i = 0; i < 10; i++) {
			int goldTrophyNum = Singleton<GameManager>.Instance.getGoldTrophyNum (i);
			int silverTrophyNum = Singleton<GameManager>.Instance.getSilverTrophyNum (i);
			int bronzeTrophyNum = Singleton<GameManager>.Instance.getBronzeTrophyNum (i);
			trophyIndexNums[i] = 0;
			trophyIndexNums [i] = goldTrophyNum * Bass3Define.GOLDNUM + silverTrophyNum * Bass3Define.SILVERNUM + bronzeTrophyNum;
              
		}
		profileObj ["TournamentRank"] = trophyIndexNums;
		//合計ランク値
		int gold = Singleton<GameManager>.Instance.getSumGoldTrophy();
		int silver = Singleton<GameManager>.Instance.getSumSilverTrophy();
		int bronze = Singleton<GameManager>.Instance.getSumBronzeTrophy();
		// The same weighting over the summed trophy counts gives OnlineAchievement.
		int sumTrophyNum = gold * Bass3Define.GOLDNUM + silver * Bass3Define.SILVERNUM + bronze;
		profileObj ["OnlineAchievement"] = sumTrophyNum;

		//週間埋め
		for (int i=0; i <7; i++) {

			// Weekly fields are written only when isGetTime is true; otherwise this save sets no
			// WeeklySort key.
			if(isGetTime == false){
				break;
			}
			int index = 7 - i;
			long maxWeeklyData = 0;
			// dayMod is the weekday slot of the current event day and weekToDay its week number;
			// both are recomputed on every pass of i.
			int dayMod = EventCourseDay % 7;
			int weekToDay = EventCourseDay / 7;
			// The unconditional break at the end of the body means this loop runs only with j = 0,
			// so every pass of i reads slot dayMod.
			for (int j = 0; j < index; j++) {
				if ((dayMod-j) < 0 && weekToDay<=0) {
					break;
				}
				//値を比較して高い値を格納
				long value = Singleton<GameManager>.Instance.PlayerData.getWeeklyExp((7+(dayMod-j))%7);
				// A weekly slot holds week number * offsetWeeklyExp plus the exp; rank recovers
				// the week, and sendDay the absolute day the slot was written for.
				long rank = value / Bass3Define.offsetWeeklyExp;
				int rankD = (int)rank;
				int sendDay = (rankD*7)+(7+(dayMod-j))%7;
				//値を比較してゼロ日以上の最高値を送る
				if (sendDay >= 0 && sendDay <= EventCourseDay){
					if(sendDay > (EventCourseDay-7)){
						if(value % Bass3Define.offsetWeeklyExp > maxWeeklyData){
							maxWeeklyData = value % Bass3Define.offsetWeeklyExp;
						}
					}
				}
				long sendData = maxWeeklyData;
				// Pass i writes the key for weekday (dayMod + i) % 7, and the week number goes up
				// by one when that wraps past 6. Continuing the example, i = 0 writes WeeklySort03
				// with week 1 and i = 4 writes WeeklySort00 with week 2, both holding the same
				// exp.
				int dayType = (dayMod+i)%7;
				if(dayMod+i >= 7){
					weekToDay++;
				}
				sendData += weekToDay*Bass3Define.offsetWeeklyExp;
				//送信するIDを規定
				string IDtype = "WeeklySort" + dayType.ToString("D2");
				profileObj[IDtype] = sendData;
				break;
			}
		}
		//ミッションのランキング
		int totalPoint = Singleton<GameManager>.Instance.GetMissionTotalPoint ();
		int missionClear = Singleton<GameManager>.Instance.GetMissionTotalClear ();
		// Mission and VS ranking values put the total points times MissionRankingSortNum above the
		// clear count, so records order by points and then clears while the clear count stays
		// below MissionRankingSortNum.
		long resultData = totalPoint * Bass3Define.MissionRankingSortNum + missionClear;
		profileObj["MissionRankingData"] = resultData;

		//VSのランキング
		totalPoint = Singleton<GameManager>.Instance.GetVSTotalPoint ();
		missionClear = Singleton<GameManager>.Instance.GetVSTotalClear ();
		resultData = totalPoint * Bass3Define.MissionRankingSortNum + missionClear;
		profileObj["VSRankingData"] = resultData;
		//大物ランキング
		long[] fishSizeRanking = new long[Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList.Length];
		long[] fishSizeRankingSub = new long[Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList.Length];
		for (int i = 0; i < fishSizeRanking.Length; ++i) {

			// The fish type is stored as type + 1 times SizeRankingNum plus the length in
			// hundredths, with the weight in hundredths in a parallel array; GetOwnProfileData
			// subtracts the 1 again. Example: type 2 and length 45.67 give 3 * SizeRankingNum +
			// 4567.
			fishSizeRanking [i] = (((int)Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList[i].Fish)+1L) * Bass3Define.SizeRankingNum;
			fishSizeRanking [i] += (long)(Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList [i].FishLength * 100);
			fishSizeRankingSub[i] = (long)(Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList [i].FishWeight * 100);

		}
		profileObj["FishSizeRankingData"] = fishSizeRanking;
		profileObj["FishSizeRankingDataSub"] = fishSizeRankingSub;
		//通信中カウントアップ
		AddAsyncConnectingCount (1);
		//非同期処理を開始
		profileObj.SaveAsync((NCMBException e1) => {
			// On failure the send is marked failed and the flag cleared; on success the flag is
			// cleared and the send marked done before the id and update flag are handled.
			if(e1 != null){
				//保存に失敗した場合の処理
				isConnectError = true;
				SetSendCheck(SEND_CHECK_NUM.PROFILE,(false));
				mIsSendProfileDataFlag = false;
			}else{
				isConnectError = false;
				mIsSendProfileDataFlag = false;
				SetSendCheck(SEND_CHECK_NUM.PROFILE,(true));

				// Only a newly created record has a new ObjectId to keep, and SaveNifty persists
				// it so the next send updates this record instead of creating another.
				if(isNew){
					//新しいProfileIDを保存
					Singleton<GameManager>.Instance.NiftyCloudData.ProfileId=profileObj.ObjectId;
					//セーブ
					Singleton<GameManager>.Instance.SaveNifty();
				}

				// IsProfileUpdateConnect is cleared only after a successful save, and Save() runs
				// only when it was set.
				bool isLimitCheck = Singleton<GameManager>.Instance.PlayerData.IsProfileUpdateConnect;
				if (isLimitCheck){
					Singleton<GameManager>.Instance.PlayerData.IsProfileUpdateConnect = false;
					Singleton<GameManager>.Instance.Save();
				}
			}
			//通信中カウントダウン
			AddAsyncConnectingCount (-1);
		});
	}
	/// <summary>
	/// Reads one ProfileData record by object id and copies its fields into
	/// GameManager.WeeklySelectProfile, filling -1, 0 or 1 for fields the record lacks. An id the
	/// server does not find gives an empty list, which leaves WeeklySelectProfile as it was.
	/// </summary>
	public void GetOwnProfileData(string profileId){
		//Network上の問題
		if (!IsReachableNetwork()) {
			isConnectError = true;
			return;
		}
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> ("ProfileData");
		query.Limit = 1;
		query.WhereEqualTo("objectId", profileId);
		//通信中カウントアップ
		AddSyncConnectingCount (1);
		//非同期処理を開始
		query.FindAsync((List<NCMBObject> objList ,NCMBException e0) => {
			if(e0 != null){
				isConnectError = true;
			}else{
				isConnectError=false;
				int i = 0;
				float[] fishSizeRankingSub = null;
				//ProfileIDがある
				foreach (NCMBObject obj in objList){
					// Reset for each record, so weights from one object never carry over to the
					// next.
					fishSizeRankingSub = null;
					//プレイヤー名を格納
					if(obj.ContainsKey("PlayerName")){
						Singleton<GameManager>.Instance.WeeklySelectProfile.mName = Convert.ToString(obj["PlayerName"]);
					}else{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mName = string.Empty;
					}
					//ランクを格納
					if(obj.ContainsKey("Rank")){
						Singleton<GameManager>.Instance.WeeklySelectProfile.mRank = Convert.ToInt32(obj["Rank"]);
					}else{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mRank = 0;
					}
					//アバターIDを格納
					if(obj.ContainsKey("AvatarID")){
						Singleton<GameManager>.Instance.WeeklySelectProfile.mAvatarID = Convert.ToInt32(obj["AvatarID"]);
					}else{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mAvatarID = 0;
					}
					//アバターIDを格納
					if(obj.ContainsKey("AvatarClothesID")){
						Singleton<GameManager>.Instance.WeeklySelectProfile.mAvatarClothes = Convert.ToInt32(obj["AvatarClothesID"]);
					}else{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mAvatarClothes = 0;
					}
					//LMB情報
					if(obj.ContainsKey("FishDataLMB")){
						long indexData = Convert.ToInt64(obj["FishDataLMB"]);
						// The packed value splits at MatchRankingRoundOffset: the remainder times
						// 0.01 is the max weight and the quotient the monster count. A missing
						// field sets both to -1.
						Singleton<GameManager>.Instance.WeeklySelectProfile.mLMBmaxWeight = (indexData)%MatchRankingRoundOffset*0.01f;
						long mLMB_num = (indexData)/MatchRankingRoundOffset;
						Singleton<GameManager>.Instance.WeeklySelectProfile.mLMBmonsterNum = ((int)mLMB_num);
					}else{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mLMBmaxWeight = -1;
						Singleton<GameManager>.Instance.WeeklySelectProfile.mLMBmonsterNum = -1;
					}
					//SMB情報
					if(obj.ContainsKey("FishDataSMB")){
						long indexData = Convert.ToInt64(obj["FishDataSMB"]);
						Singleton<GameManager>.Instance.WeeklySelectProfile.mSMBmaxWeight = (indexData)%MatchRankingRoundOffset*0.01f;
						long mLMB_num = (indexData)/MatchRankingRoundOffset;
						Singleton<GameManager>.Instance.WeeklySelectProfile.mSMBmonsterNum = ((int)mLMB_num);
					}else{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mSMBmaxWeight = -1;
						Singleton<GameManager>.Instance.WeeklySelectProfile.mSMBmonsterNum = -1;
					}
					//ミッション各項目
					int missionNumStar = 0;
					if(obj.ContainsKey("MissionClearStarNum")){
						missionNumStar = Convert.ToInt32(obj["MissionClearStarNum"]);
						// MissionClearStarNum is clears * 1000 + stars, so 12345 gives 345 stars
						// and 12 clears; VSClearStarNum below splits the same way.
						Singleton<GameManager>.Instance.WeeklySelectProfile.mMissionStarNum = missionNumStar%1000;
						Singleton<GameManager>.Instance.WeeklySelectProfile.mMissionClearNum = missionNumStar/1000;
					}else{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mMissionStarNum = -1;
						Singleton<GameManager>.Instance.WeeklySelectProfile.mMissionClearNum = -1;
					}

					//ミッションVS各項目
					if(obj.ContainsKey("VSClearStarNum")){
						missionNumStar = Convert.ToInt32(obj["VSClearStarNum"]);
						Singleton<GameManager>.Instance.WeeklySelectProfile.mVSStarNum = missionNumStar%1000;
						Singleton<GameManager>.Instance.WeeklySelectProfile.mVSClearNum = missionNumStar/1000;
					}else{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mVSStarNum = -1;
						Singleton<GameManager>.Instance.WeeklySelectProfile.mVSClearNum = -1;
					}

					//トーナメントトロフィー配列
					if(obj.ContainsKey("TournamentRank")){
						// The array comes back as an ArrayList, and its first 10 elements are
						// read, matching the 10 entries SetProfileDataSub sends.
						ArrayList list = (ArrayList)obj["TournamentRank"];
						for(int n = 0; n < 10; ++n){	
                         Singleton<GameManager>.Instance.WeeklySelectProfile.mTournamentTrophyNum[n] = Convert.ToInt32(list[n]);
						}
					}else{
						for (int n = 0; n < 10; ++n){
                             Singleton<GameManager>.Instance.WeeklySelectProfile.mTournamentTrophyNum[n] = -1;
						}
					}
					//ランキング用のNifty保管場所を格納
					if(obj.ObjectId != string.Empty){
						Singleton<GameManager>.Instance.WeeklySelectProfile.mProfileId = obj.ObjectId;					
					}else{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mProfileId = string.Empty;					
					}
					//トーナメント合計トロフィー数を格納
					if(obj.ContainsKey("OnlineAchievement")){
						Singleton<GameManager>.Instance.WeeklySelectProfile.mTournamentAllTrophyNum = Convert.ToInt32(obj["OnlineAchievement"]);
					}else{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mTournamentAllTrophyNum = -1;
					}

					//Lvを格納
					if(obj.ContainsKey("Lv")){
						Singleton<GameManager>.Instance.WeeklySelectProfile.mLv = Convert.ToInt32(obj["Lv"]);
					}else{
						// A missing Lv defaults to 1, while the other missing fields default to 0
						// or -1.
						Singleton<GameManager>.Instance.WeeklySelectProfile.mLv = 1;
					}
					//Expを格納
					if(obj.ContainsKey("Exp")){
						Singleton<GameManager>.Instance.WeeklySelectProfile.mExp = Convert.ToInt32(obj["Exp"]);
					}else{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mExp = 0;
					}

					// 大物記録
					if (obj.ContainsKey ("FishSizeRankingData")) {
						ArrayList list = (ArrayList)obj ["FishSizeRankingData"];
						// mSizeFishList is replaced with 3 new entries whether or not the field
						// exists, and only the first 3 packed values are decoded.
						Singleton<GameManager>.Instance.WeeklySelectProfile.mSizeFishList = new SaveData.PlayerData.FishSizeRanking[3];
						for (int n = 0; n < Singleton<GameManager>.Instance.WeeklySelectProfile.mSizeFishList.Length; ++n) {
							Singleton<GameManager>.Instance.WeeklySelectProfile.mSizeFishList [n] = new SaveData.PlayerData.FishSizeRanking ();
							long fishSizeRanking = Convert.ToInt64 (list [n]);
							// The quotient by SizeRankingNum minus 1 is the fish type, and the
							// remainder divided by 100 the length, undoing the packing in
							// SetProfileDataSub: 3 * SizeRankingNum + 4567 gives type 2 and length
							// 45.67.
							Singleton<GameManager>.Instance.WeeklySelectProfile.mSizeFishList [n].Fish = (FishManager.FishType)((int)(fishSizeRanking/(Bass3Define.SizeRankingNum))-1);
							Singleton<GameManager>.Instance.WeeklySelectProfile.mSizeFishList [n].FishLength = (fishSizeRanking - ((fishSizeRanking/(Bass3Define.SizeRankingNum)) * Bass3Define.SizeRankingNum)) / 100f;
						}
					}else{
						Singleton<GameManager>.Instance.WeeklySelectProfile.mSizeFishList = new SaveData.PlayerData.FishSizeRanking[3];
						for (int n = 0; n < Singleton<GameManager>.Instance.WeeklySelectProfile.mSizeFishList.Length; ++n) {
							Singleton<GameManager>.Instance.WeeklySelectProfile.mSizeFishList [n] = new SaveData.PlayerData.FishSizeRanking ();
						}
					}
					if (obj.ContainsKey ("FishSizeRankingDataSub")) {
						fishSizeRankingSub = new float[3];
						ArrayList list = (ArrayList)obj ["FishSizeRankingDataSub"];
						for (int n = 0; n < Singleton<GameManager>.Instance.WeeklySelectProfile.mSizeFishList.Length; ++n) {
							long rankingNiftyDataTmp = Convert.ToInt64 (list [n]);
							// Weights were sent in hundredths, so 1234 becomes 12.34.
							fishSizeRankingSub [n] = (float)rankingNiftyDataTmp * 0.01f;
						}
					}
					// Without a FishSizeRankingDataSub field the weights keep the defaults of the
					// new entries.
					if (fishSizeRankingSub != null) {
						for (int n = 0; n < Singleton<GameManager>.Instance.WeeklySelectProfile.mSizeFishList.Length; ++n) {
							Singleton<GameManager>.Instance.WeeklySelectProfile.mSizeFishList [n].FishWeight = fishSizeRankingSub [n];
						}
					}
				}
			}
			//通信中カウントダウン
			AddSyncConnectingCount (-1);

		});
	}
}
