/*
 * Copies the player's whole save state to one cloud record and back, so progress can move to
 * another device under an ID and password. SetDataMigrationData reads values from GameManager and
 * its PlayerData into an NCMBObject of class DataMigrationData_Google and saves it. Several of
 * these values are packed into single numbers. The first save creates the record, and once its
 * object id is stored later saves overwrite it. GetDataMigrationData finds the record by
 * DataMigrationID, checks the password, unpacks the same keys into GameManager, saves locally and
 * reports the outcome through SetDataMigrationParameter. Both methods raise the shared connecting
 * count before the request, lower it in the callback, and set isConnectError.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using NCMB;

/// <summary>
/// NCMBイベント管理クラス
///
/// NCMBデータベース通信用のイベントクラスです。
/// 通信処理はゲームシーン側からもシーン外からのイベントとして依頼
/// をうけ、通信結果などをシーン・GUIで処理するための再処理等を
/// 処理します。
/// </summary>
public partial class NCMBEventManager : Singleton<NCMBEventManager>
{
	/// <summary>
	/// データ引き継ぎデータ取得(GetDataMigrationData)の結果.
	/// </summary>
	public DATAMIGRATION_TYPE DataMigrationType
	{
		get { return mDataMigrationType; }
	}

	/// <summary>
	/// データ引き継ぎデータ保存.
	/// </summary>
	/// <param name="id">ID.</param>
	/// <param name="password">パスワード.</param>
	public void SetDataMigrationData(string id, string password)
	{
		// オフラインチェック
		if(!IsReachableNetwork())
		{
			// ネットエラー
			isConnectError = true;
			// Offline, the method returns before the connecting count is raised, so no request or
			// callback runs and DataTakeoverFlag and DataTakeoverObjectId keep their values.
			return;
		}
				// isNew decides whether the success callback records the new object id; it stays
				// true unless an existing takeover object id is found below.
				bool isNew = true;
		// The class name must match the one queried in GetDataMigrationData, or saved data can
		// never be found again.
		NCMBObject obj = new NCMBObject("DataMigrationData_Google");
		// With no profile id, or a profile id of "0", neither branch sets an object id, so the
		// save always creates a new record.
		if(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null || string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId,"0") == 0)
		{
		}
		else
		{
			//引き継ぎデータがない場合、新規作成
			if(Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId == null || string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId,"0") == 0 || string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId,string.Empty) == 0)
			{
				// A takeover id that is null, "0" or empty counts as "no record yet".
				isNew = true;
			}
			else
			{
				//引き継ぎデータあった場合は、オブジェクトIDあり。上書き。
				isNew = false;
				// Giving the object an existing ObjectId makes SaveAsync write over that record
				// instead of adding another one.
				obj.ObjectId = Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId; 
			}
		}

		string setMatchRankingDigitCorrection = ("Player"+UnityEngine.Random.Range(0,MatchRankingDigitCorrection).ToString());

		// 所持金
		obj["Coin"] = Singleton<GameManager>.Instance.PlayerData.Money;
		//プレイヤー名
		obj["PlayerName"] = Singleton<GameManager>.Instance.PlayerName;
		//ランク
		obj["Rank"] = (int)Singleton<GameManager>.Instance.PlayerRank;
		//レベル
		obj["Lv"] = Singleton<GameManager>.Instance.PlayerData.LV;
		//経験値
		obj["Exp"] = Singleton<GameManager>.Instance.PlayerEXP;

		//アバター 
		obj["AvatarFaceID"] = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
		obj["AvatarClothesID"] = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
		// The boat is stored as the int value of its BoatManager.BoatType, and the read side casts
		// it back.
		obj["AvatarBoatID"] = (int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat();

		// 捕獲匹数情報
		obj["FishDataLMB"] = Singleton<GameManager>.Instance.monsterSizeFishing(6) * FISHDATASOAT + Singleton<GameManager>.Instance.getMaxWeight(6) * 100f;
		// Each of these keys packs the monster count of fish 5 or 6, times FISHDATASOAT, with the
		// max weight in hundredths added on. The reading side splits the value with
		// MatchRankingRoundOffset.
		obj["FishDataSMB"] = Singleton<GameManager>.Instance.monsterSizeFishing(5) * FISHDATASOAT + Singleton<GameManager>.Instance.getMaxWeight(5) * 100f;
		
		//trophy
		int[] tournamentRank = new int[Bass3Define.TournamentNum];
		for(int i = 0; i < Bass3Define.TournamentNum; ++i)
		{
			int goldTrophyNum = Singleton<GameManager>.Instance.getGoldTrophyNum(i);
			int silverTrophyNum = Singleton<GameManager>.Instance.getSilverTrophyNum(i);
			int bronzeTrophyNum = Singleton<GameManager>.Instance.getBronzeTrophyNum(i);
			// Trophies for one tournament are packed as gold times GOLDNUM plus silver times
			// SILVERNUM plus bronze. This can only be unpacked while bronze stays below SILVERNUM
			// and silver times SILVERNUM stays below GOLDNUM. For example, if GOLDNUM were 10000
			// and SILVERNUM 100, 2 gold, 3 silver and 4 bronze pack to 20304.
			tournamentRank[i] = (goldTrophyNum * Bass3Define.GOLDNUM) + (silverTrophyNum * Bass3Define.SILVERNUM) + (bronzeTrophyNum);
		}
		obj["TournamentRank"] = tournamentRank;
		
		// ウィークリー・デイリー捕獲数情報
		long[] weeklyExpSortArray = new long[Bass3Define.Weekly];
		// When isGetTime is false the loop stops at once, and every entry of weeklyExpSortArray is
		// sent as 0.
		for(int i = 0 ; i < 7 ; i++)
		{
			if(!isGetTime)
			{
				break;
			}
			// dayIndex and weekIndex are recomputed from EventCourseDay on every pass of i. The
			// break at the end of the inner loop means its body runs at most once, with j equal to
			// 0.
			int addDay = 7 - i;
			long temp = 0;
			int dayIndex = EventCourseDay % 7;
			int weekIndex = EventCourseDay / 7;
			for(int j = 0 ; j < addDay ; j++)
			{
				if( dayIndex - j < 0 && weekIndex <= 0)
				{
					break;	
				}
				// Each weekly entry packs a week number times offsetWeeklyExp plus an exp value.
				// The quotient gives the entry's week, and tempDay rebuilds the absolute day it
				// was written on.
				long tempIndex = Singleton<GameManager>.Instance.PlayerData.getWeeklyExp((7 + dayIndex - j) % 7);
				long tempwi = tempIndex / Bass3Define.offsetWeeklyExp;
				int i2 = (int)tempwi;
				int tempDay = (i2*7 + (7 + dayIndex - j) % 7);
				// The exp is used only when the stored entry falls within the last seven days up
				// to EventCourseDay; otherwise temp stays 0.
				if(tempDay >= 0 && tempDay <= EventCourseDay && tempDay > EventCourseDay - 7)
				{
					if(tempIndex % Bass3Define.offsetWeeklyExp > temp)
					{
						temp = tempIndex % Bass3Define.offsetWeeklyExp;
					}
				}
				int dayT = (dayIndex + i) % 7;
				// When dayIndex plus i passes the end of the week, the slot belongs to the next
				// week. For example, with EventCourseDay 10, dayIndex is 3 and weekIndex 1, so i
				// equal to 5 writes slot 1 with week 2.
				if(dayIndex + i >= 7)
				{
					weekIndex += 1;
				}
				// The stored value uses the same packing it was read with: the week number times
				// offsetWeeklyExp plus the exp.
				long temp2 = temp + weekIndex * Bass3Define.offsetWeeklyExp;
				weeklyExpSortArray[dayT] = temp2;
				break;
			}
		}
		obj["WeeklyExpSortArray"]= weeklyExpSortArray;

		//アイテム系データ
		int[] itemPossessionNum = new int[Bass3Define.ItemKindMax];
		for (int i=0; i < Bass3Define.ItemKindMax; ++i) {
			// GetDataMigrationData reads this array back by position for ItemKindMax entries, so
			// the two loops must use the same count.
			itemPossessionNum[i] = Singleton<GameManager>.Instance.PlayerData.getItemPossessionNum(i);			
		}
		obj["PossessionItemNum"] = itemPossessionNum;

		// 購入データ（ボート）
		bool[] boatBuyInformation = new bool[6];
		// Six boat flags, twenty face and clothes flags and ten lure levels are written here. The
		// read side loops over the same fixed counts by position.
		for(int i = 0; i < 6; ++i)
		{
			boatBuyInformation[i] = Singleton<GameManager>.Instance.PlayerData.getBoatPurchased((BoatManager.BoatType)i);
		}
		obj["BoatBuyInformation"] = boatBuyInformation;

		// 購入データ（顔)
		bool[] faceBuyInformation = new bool[20];
		for(int i = 0; i < 20; ++i)
		{
			faceBuyInformation[i] = Singleton<GameManager>.Instance.PlayerData.getFacePurchased(i);
		}
		obj["FaceBuyInformation"] = faceBuyInformation;

		// 購入データ（服）
		bool[] clothesBuyInformation = new bool[20];
		for(int i = 0; i < 20; ++i)
		{
			clothesBuyInformation[i] = Singleton<GameManager>.Instance.PlayerData.getClothesPurchased(i);
		}
		obj["ClothesBuyInformation"] = clothesBuyInformation;

		//ルアーレベルデータ
		int[] lureLevel = new int[10];
		for(int i = 0; i < 10; ++i)
		{
			lureLevel[i] = Singleton<GameManager>.Instance.PlayerData.getLureLv(i);
		}
		obj["LureLevel"] = lureLevel;
		
		//会計情報
		obj["AccountingObjectId"] = Singleton<GameManager>.Instance.NiftyCloudData.AccountingObjectId;	//会計クラスのORM
		// The accounting object id and the user id travel with the save, so the device that
		// restores it points at the same accounting data.
		obj["AccountingLocalId"] = Singleton<GameManager>.Instance.NiftyCloudData.UserId;					//会計クラスのユーザーID
	
		//全国最大記録を取得しておく.
		int FishMaxNum = 32;		
		long[] bigFishRankingData_All = new long[FishMaxNum];
		for(int i = 0; i < FishMaxNum; ++i)
		{
			// Weight and length are turned into integer hundredths before packing; the cast to
			// long drops any smaller fraction.
			long tempWei = (long)(Singleton<GameManager>.Instance.getMaxWeight(i) * 100);
			long tempLen = (long)(Singleton<GameManager>.Instance.getMaxLength(i) * 100);
			// Weight in hundredths times WEEKLYWEIGHTSORT plus length in hundredths. Unpacking
			// with / and % works only while the length part stays below WEEKLYWEIGHTSORT.
			long tempFishDataInfo = (tempWei * WEEKLYWEIGHTSORT) + tempLen;
			bigFishRankingData_All[i] = tempFishDataInfo ;
		}
		obj["BigFishRankingData_All"] = bigFishRankingData_All;
	
		//ウィークリー記録を取得しておく.
		long[,] bigFishRankingData_Weekly = new long[Bass3Define.Weekly,FishMaxNum];
		// The array is filled as [day, fish]. The read side flattens it row by row as day times
		// FishMaxNum plus fish, so this order must be kept.
		for(int i = 0; i < FishMaxNum; ++i)
		{
			for(int j = 0; j < 7; ++j)
			{
				long tempFishData = Singleton<GameManager>.Instance.getWeeklyFishData(i,j);
				// Day j and fish i go into row j, column i of the grid.
				bigFishRankingData_Weekly[j,i] = tempFishData;
			}
		}
		obj["BigFishRankingData_Weekly"] = bigFishRankingData_Weekly;
		
		//ミッション系
		int missionNum = 10; 
		bool[,] playFlag = new bool[missionNum,10];
		int[,] starNum = new int[missionNum,10];
		// The grid is sent flattened row by row. The reader takes course i and mission j at index
		// i times 10 plus j, so the second dimension of 10 must not change.
		for( int i = 0; i < missionNum; ++i )
		{
			for(int j = 0; j < Bass3Define.MissionMaxNum;j++)
			{
				playFlag[i,j] = Singleton<GameManager>.Instance.getOncePlay((GameManager.CourseType)i, j);
				starNum[i,j] = Singleton<GameManager>.Instance.getStarNum((GameManager.CourseType)i, j);
			}
		}
		obj["MissionPlayFlag"] = playFlag;
		obj["MissionStarNum"] = starNum;
		
		//バトル
		bool[,] playFlag_VS = new bool[missionNum,6];
		int[,] starNum_VS = new int[missionNum,6];
		// The VS grid has 6 columns, and the reader indexes it as i times 6 plus j.
		for( int i = 0; i < missionNum; ++i )
		{
			for(int j = 0; j < 6;j++)
			{
				playFlag_VS[i,j] = Singleton<GameManager>.Instance.getOncePlay_VS((GameManager.CourseType)i, j);
				starNum_VS[i,j] = Singleton<GameManager>.Instance.getStarNum_VS((GameManager.CourseType)i, j);
			}
		}
		obj["VSPlayFlag"] = playFlag_VS;
		obj["VSStarNum"] = starNum_VS;
		
		// 釣りアイコブロック記録を取得しておく.
		bool[,] iconFlag = new bool[missionNum,8];
		// The icon grid has 8 columns, and the reader indexes it as i times 8 plus j.
		for(int i = 0; i < missionNum; ++i)
		{
			for(int j = 0; j < 8; ++j)
			{
				iconFlag[i,j] = Singleton<GameManager>.Instance.getFishFlag(i,j);
			}
		}
		obj["FishingIconFlag"] = iconFlag;

		//現在の大会記録
		long[] tournamentRankingScore = new long[Bass3Define.TournamentNum];
		for(int i = 0; i < Bass3Define.TournamentNum; ++i)
		{
			tournamentRankingScore[i] = Singleton<GameManager>.Instance.getTournamentRankingScoreIndex(i);
		}
		obj["TournamentRankingScore"] = tournamentRankingScore;
		
		//イベント
		int[] eventRewardFlag = new int[Bass3Define.EventNum];
		// Event index data is sent as doubles. The reader converts each entry to long before
		// splitting it.
		double[] eventIndexData = new double[Bass3Define.EventNum];
		for(int i = 0; i < Bass3Define.EventNum; ++i)
		{
			eventRewardFlag[i] = Singleton<GameManager>.Instance.getEventRewardFlagIndex(i);
			eventIndexData[i] = Singleton<GameManager>.Instance.getEventIndexDataIndex(i);
		}
		obj["EventRewardFlag"] = eventRewardFlag;
		obj["EventIndexData"] = eventIndexData;
		obj["StartEventDay"] = Singleton<GameManager>.Instance.getStartEventDay();
		
		//ビンゴ
		bool[] isBingoHole = new bool[Bass3Define.BingoMax];
		int[] bingoType = new int[Bass3Define.BingoMax];
		bool[] isTempBingoHole = new bool[Bass3Define.BingoMax];
		// The three bingo arrays share an index, so hole i, its type and its temporary flag are
		// kept and restored together.
		for(int i = 0; i < Bass3Define.BingoMax; ++i)
		{
			isBingoHole[i] = Singleton<GameManager>.Instance.getHoleBingo(i);
			bingoType[i] = (int)Singleton<GameManager>.Instance.getBingoType(i);
			isTempBingoHole[i] = Singleton<GameManager>.Instance.getTempHoleBingo(i);
		}
		obj["IsBingoHole"] = isBingoHole;
		obj["BingoType"] = bingoType;
		obj["IsTempBingoHole"] = isTempBingoHole;
		
		// ユーザー固有のIDを取得
		string[] eventDataId = new string[Bass3Define.EventNum];
		// These per-user ids for events, weekly fish and tournaments are saved so the restoring
		// device keeps using the same server records.
		for(int i = 0; i < Bass3Define.EventNum; ++i)
		{
			eventDataId[i] = Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[i];
		}
		obj["EventDataId"] = eventDataId;
		
		// ユーザー固有のIDを取得
		string[] weeklyFishDataId = new string[FishMaxNum];
		for(int i = 0; i < FishMaxNum; ++i)
		{
			weeklyFishDataId[i] = Singleton<GameManager>.Instance.NiftyCloudData.WeeklyFishDataId[i];
		}
		obj["WeeklyFishDataId"] = weeklyFishDataId;
		
		// ユーザー固有のIDを取得
		string[] tournamentDataId = new string[Bass3Define.TournamentNum];
		for(int i = 0; i < Bass3Define.TournamentNum; ++i)
		{
			tournamentDataId[i] = Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[i];
		}
		obj["TournamentDataId"] = tournamentDataId;
		
		//プロファイルID
		obj["ProfileId"] = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
		
		// The ID is the lookup key for GetDataMigrationData, and the password is stored as given
		// and later compared as an exact string.
		obj["DataMigrationID"] = id;
		obj["Password"] = password;
		// ReceiveParameter is always written as 0.
		int setP = 0;
		obj["ReceiveParameter"] = setP;
		obj["BuyUpgrade"] = Singleton<GameManager>.Instance.PlayerData.BuyUpgrade;
		obj["BuyCoin"] = Singleton<GameManager>.Instance.IsBuyCoin;
		obj["FirstStart"] = Singleton<GameManager>.Instance.PlayerData.FirstStart;
		// Volumes are stored as whole percentages; the cast cuts off the rest, so 0.756 is saved
		// as 75 and restored as 0.75.
		int bgm = (int)(Singleton<GameManager>.Instance.BGMVolume *100);
		int se = (int)(Singleton<GameManager>.Instance.SEVolume *100);
		obj["BGMVolume"] = bgm;
		obj["SEVolume"] =se;
		obj["EventBonusNum"] = Singleton<GameManager>.Instance.EventBonusNum;
		obj["NowDayTime"] = Singleton<GameManager>.Instance.NowDayTime;
		obj["BonusDayTime"] = Singleton<GameManager>.Instance.BonusDayTime;
		obj["ReleaseMemorialFlag"] = Singleton<GameManager>.Instance.PlayerData.ReleaseMemorialFlag;
		// コース解放ナンバー
		bool[] corseReleaseFlag = new bool[10];
		// The restore only adds courses flagged true, so a false here never locks a course that is
		// already open on the restoring device.
		for(int i = 0; i < 10; ++i)
		{
			corseReleaseFlag[i] = Singleton<GameManager>.Instance.CourseReleaseFlag[i];
		}
		obj["CorseReleaseFlag"] = corseReleaseFlag;
		// 20160830:大会エントリーしたトーナメント番号
		int[] tournamentParticipationIndex = new int[Bass3Define.TournamentNum];
		for(int i = 0; i < Bass3Define.TournamentNum; ++i)
		{
			tournamentParticipationIndex[i] = Singleton<GameManager>.Instance.PlayerData.getTournamentParticipationIndex(i);
		}
		obj["TournamentParticipationIndex"] = tournamentParticipationIndex;

		//大会記録のインデックスの保存。
		long[] setTournamentRankingScoreInFO = new long[Bass3Define.TournamentNum];
		for(int i = 0; i < Bass3Define.TournamentNum; ++i)
		{
			setTournamentRankingScoreInFO[i] = Singleton<GameManager>.Instance.getTournamentRankingScore2(i);
		}
		obj["TournamentRankingScore_Second"] = setTournamentRankingScoreInFO;

		// Each entry packs the fish type times SizeRankingNum plus the length in hundredths. The
		// read side always rebuilds exactly three entries.
		long[] setFishSizeRankingData = new long[Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList.Length];
		for (int i = 0; i < setFishSizeRankingData.Length; i++)
		{
			// Fish.Noを*10000
			setFishSizeRankingData[i] = ((int)Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList[i].Fish) * Bass3Define.SizeRankingNum;
			// 釣った魚の値
			setFishSizeRankingData[i] += (long)(Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList[i].FishLength * 100);
		}
		obj["FishSizeRankingData"] = setFishSizeRankingData;

		//記録を保存する.
		AddSyncConnectingCount(1);
		// The request runs in the background, so the takeover flags and the object id change only
		// when this callback runs, not when the method returns.
		obj.SaveAsync((NCMBException e1) =>
			{
				if (e1 != null)
				{
					//失敗
					isConnectError = true;
					// A failed save clears DataTakeoverFlag, so the data counts as not yet handed
					// over.
					Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag = false;
				}
				else
				{
					//成功
					isConnectError = false;
					if(isNew)
					{
						//新規作成だった場合IDセット
						Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverObjectId = obj.ObjectId;
						// The new object id is written to the local cloud data at once, so the
						// next SetDataMigrationData call overwrites this record instead of making
						// a new one.
						Singleton<GameManager>.Instance.SaveNifty();
					}
					// 引き継ぎ済みフラグセット
					Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag = true;
				}
				// The count is lowered on both the success and the failure path, balancing the +1
				// before SaveAsync.
				AddSyncConnectingCount(-1);
			});
	}
	
	/// <summary>
	/// データ引き継ぎデータ取得.
	/// </summary>
	/// <param name="id">ID.</param>
	/// <param name="password">パスワード.</param>
	public void GetDataMigrationData(string id, string password)
	{
		// オフラインチェック
		if(!IsReachableNetwork())
		{
			// ネットエラー
			isConnectError = true;
			// Offline, no request is sent and SetDataMigrationParameter is not called, so this
			// call reports no migration result.
			return;
		}
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> ("DataMigrationData_Google");
		query.WhereEqualTo("DataMigrationID", id);
		// With Limit 1 the loop below sees at most one record, even if several share the same ID.
		query.Limit = 1;
		AddSyncConnectingCount(1);
		query.FindAsync ((List<NCMBObject> objList ,NCMBException e0) => {
			if (e0 != null) {
				//NCMBException
				SetDataMigrationParameter(id,NCMBEventManager.DATAMIGRATION_TYPE.CONNECT_ERROR);
				isConnectError = true;
			} else {
				//検索成功

				// パスワード確認用.返答が帰ってくるのはthisで一回のみなので、パスワード検索はこっちでやる。
				// パスワードの照合で失敗したら、失敗フラグだけ帰ってくるようにする。
				isConnectError = false;

				// isConnectError is cleared before the records are checked, so a wrong password or
				// an unknown ID still counts as a working connection.
				foreach (NCMBObject obj in objList) {

					// A mismatch reports PASSWORD_ERROR and skips the record, so nothing local is
					// overwritten.
					if(Convert.ToString(obj["Password"])!= password)
					{
						SetDataMigrationParameter(obj.ObjectId,NCMBEventManager.DATAMIGRATION_TYPE.PASSWORD_ERROR);
						continue;
					}

					// 所持金
					Singleton<GameManager>.Instance.PlayerData.Money = Convert.ToInt32(obj["Coin"]);

					//アイテム系データ
					ArrayList itemPossessionNum = (ArrayList)obj["PossessionItemNum"];
					// Every list below is read by position up to a fixed count. A stored list with
					// fewer entries throws inside the callback before the local save runs.
					for(int i = 0; i < Bass3Define.ItemKindMax; ++i)
					{
						int tempPossessionNum = Convert.ToInt32(itemPossessionNum[i]);
						Singleton<GameManager>.Instance.PlayerData.setItemPossessionNum(i, tempPossessionNum);
					}
					
					// 購入データ(ボート)
					ArrayList boatBuyInformation = (ArrayList)obj["BoatBuyInformation"];
					for(int i = 0; i < 6; ++i)
					{
						bool temp = Convert.ToBoolean(boatBuyInformation[i]);
						Singleton<GameManager>.Instance.PlayerData.setBoatPurchasedFlag((BoatManager.BoatType)i,temp);
					}
					// 購入データ（顔)
					ArrayList faceBuyInformation = (ArrayList)obj["FaceBuyInformation"];
					for(int i = 0; i < 20; ++i)
					{
						bool temp = Convert.ToBoolean(faceBuyInformation[i]);
						Singleton<GameManager>.Instance.PlayerData.setFacePurchasedFlag(i,temp);
					}
					// 購入データ（服)
					ArrayList clothesBuyInformation = (ArrayList)obj["ClothesBuyInformation"];
					for(int i = 0; i < 20; ++i)
					{
						bool temp = Convert.ToBoolean(clothesBuyInformation[i]);
						Singleton<GameManager>.Instance.PlayerData.setClothesPurchasedFlag(i,temp);
					}

					// プレイヤー名
					Singleton<GameManager>.Instance.PlayerName = Convert.ToString(obj["PlayerName"]);

					// レベル
					Singleton<GameManager>.Instance.PlayerLV = Convert.ToInt32(obj["Lv"]);
					// 経験値
					Singleton<GameManager>.Instance.PlayerEXP = Convert.ToInt32(obj["Exp"]);
					//ランク
					Singleton<GameManager>.Instance.PlayerData.PlayerRank = (GameManager.PlayerRankNum)Convert.ToInt32(obj["Rank"]);

					// ウィークリー・デイリー捕獲数情報
					ArrayList weeklyExpSortArray = (ArrayList)obj["WeeklyExpSortArray"];
					for(int i = 0 ; i < Bass3Define.Weekly ; i++ )
					{
						long temp = Convert.ToInt64(weeklyExpSortArray[i]);
						// セッション用にセットする.
						Singleton<GameManager>.Instance.PlayerData.setWeeklyExpIndex(i,temp);
					}

					//アバター
					Singleton<GameManager>.Instance.PlayerData.setEquipFace(Convert.ToInt32(obj["AvatarFaceID"]));
					Singleton<GameManager>.Instance.PlayerData.setEquipClothes(Convert.ToInt32(obj["AvatarClothesID"]));
					Singleton<GameManager>.Instance.PlayerData.setEquipBoat((BoatManager.BoatType)Convert.ToInt32(obj["AvatarBoatID"]));

					//ルアーレベルデータ
					ArrayList lureLevel = (ArrayList)obj["LureLevel"];
					for(int i = 0; i < 10; ++i)
					{
						int tempLureLevel = Convert.ToInt32(lureLevel[i]);
						Singleton<GameManager>.Instance.PlayerData.setLureLv(i,tempLureLevel);
					}

					//会計情報
					Singleton<GameManager>.Instance.NiftyCloudData.AccountingObjectId = Convert.ToString(obj["AccountingObjectId"]);
					Singleton<GameManager>.Instance.NiftyCloudData.UserId = Convert.ToString(obj["AccountingLocalId"]);
					
					//全国最大記録を取得しておく.
					int FishMaxNum = 32;	
					ArrayList bigFishRankingData_All = (ArrayList)obj["BigFishRankingData_All"];
					for(int i = 0; i < FishMaxNum; ++i)
					{
						long tempFishDataInfo = Convert.ToInt64(bigFishRankingData_All[i]);
						// This reverses the packing in SetDataMigrationData. For example, if
						// WEEKLYWEIGHTSORT were 100000, 150000 splits into 1 and 50000, which
						// restore as a weight of 0.01 and a length of 500.
						long tempWei = tempFishDataInfo / WEEKLYWEIGHTSORT;
						long tempLen = tempFishDataInfo % WEEKLYWEIGHTSORT;
						Singleton<GameManager>.Instance.setMaxWeight(i,tempWei * 0.01f);
						Singleton<GameManager>.Instance.setMaxLength(i,tempLen * 0.01f);
					}
					
					//週間記録.
					ArrayList bigFishRankingData_Weekly = (ArrayList)obj["BigFishRankingData_Weekly"];
					for(int i = 0; i < Bass3Define.Weekly; ++i)
					{
						for(int j = 0; j < FishMaxNum; ++j)
						{
							// The weekly grid comes back as a flat list, and day i with fish j
							// sits at j plus i times FishMaxNum.
							long tempFishData = Convert.ToInt64(bigFishRankingData_Weekly[j + i * FishMaxNum]);
							Singleton<GameManager>.Instance.setWeeklyFishDataIndex(i,j,tempFishData);
						}
					}
					
					//バス・ナマ
					long tempFishData_B = Convert.ToInt64(obj["FishDataLMB"]);
					// The remainder below MatchRankingRoundOffset is the max weight in hundredths,
					// and the quotient is the monster count.
					Singleton<GameManager>.Instance.setMaxWeight(6,tempFishData_B % MatchRankingRoundOffset * 0.01f);
					long getFishNum_B = tempFishData_B / MatchRankingRoundOffset;
					Singleton<GameManager>.Instance.setMonsterSizeFishing(6,(int)getFishNum_B);
				
					//ニジマス・ヤマメ
					long tempFishData_N = Convert.ToInt64(obj["FishDataSMB"]);
					Singleton<GameManager>.Instance.setMaxWeight(5,tempFishData_N % MatchRankingRoundOffset * 0.01f);
					long getFishNum_N = tempFishData_N / MatchRankingRoundOffset;
					Singleton<GameManager>.Instance.setMonsterSizeFishing(5,(int)getFishNum_N);
					
					//trophy
					ArrayList tempTournamentRank = (ArrayList)obj["TournamentRank"];
					for(int i = 0; i < Bass3Define.TournamentNum; ++i)
					{
						int tournamentRank = Convert.ToInt32(tempTournamentRank[i]);
						int goldTrophyNum = tournamentRank / Bass3Define.GOLDNUM;
						int silverTrophyNum = (tournamentRank - goldTrophyNum * Bass3Define.GOLDNUM) / Bass3Define.SILVERNUM;
						// Bronze is the remainder below SILVERNUM. Silver is what is left after
						// the gold part, divided by SILVERNUM.
						int bronzeTrophyNum = tournamentRank % Bass3Define.SILVERNUM;
						Singleton<GameManager>.Instance.setGoldTrophyNum(i,goldTrophyNum);
						Singleton<GameManager>.Instance.setSilverTrophyNum(i,silverTrophyNum);
						Singleton<GameManager>.Instance.setBronzeTrophyNum(i,bronzeTrophyNum);
					}
					
					int missionNum = 10; 
					ArrayList playFlag = (ArrayList)obj["MissionPlayFlag"];
					ArrayList starNum = (ArrayList)obj["MissionStarNum"];
					for( int i = 0; i < missionNum; ++i )
					{
						for(int j = 0; j < 10;j++)
						{
							// Course i and mission j sit at i times 10 plus j in the flattened
							// mission grid.
							bool tempPlayFlag = Convert.ToBoolean(playFlag[i * 10 + j]);
							int tempStarNum = Convert.ToInt32(starNum[i * 10 + j]);
							Singleton<GameManager>.Instance.setOncePlayFlag((GameManager.CourseType)i, j,tempPlayFlag);
							Singleton<GameManager>.Instance.setStarNum((GameManager.CourseType)i, j,tempStarNum);
						}
					}
					
					//バトル系
					ArrayList playFlag_VS = (ArrayList)obj["VSPlayFlag"];
					ArrayList starNum_VS = (ArrayList)obj["VSStarNum"];
					for( int i = 0; i < missionNum; ++i )
					{
						for(int j = 0; j < 6;j++)
						{
							bool tempPlayFlag = Convert.ToBoolean(playFlag_VS[i * 6 + j]);
							int tempStarNum = Convert.ToInt32(starNum_VS[i * 6 + j]);
							Singleton<GameManager>.Instance.setOncePlayFlag_VS((GameManager.CourseType)i, j,tempPlayFlag);
							Singleton<GameManager>.Instance.setVSStarNum((GameManager.CourseType)i, j,tempStarNum);
						}
					}
					
					// 釣りアイコブロック記録を取得しておく.
					ArrayList iconFlag = (ArrayList)obj["FishingIconFlag"];
					for(int i = 0; i < missionNum; ++i)
					{
						for(int j = 0; j < 8; ++j)
						{
							bool tempIconFlag = Convert.ToBoolean(iconFlag[i * 8 + j]);
							Singleton<GameManager>.Instance.setFishFlag(i,j,tempIconFlag);
						}
					}
					
					//大会記録クラウド取得
					ArrayList tempTournamentRankingScore = (ArrayList)obj["TournamentRankingScore"];
					for(int i = 0; i < Bass3Define.TournamentNum; ++i)
					{
						long tournamentRankingScore = Convert.ToInt64(tempTournamentRankingScore[i]);
						Singleton<GameManager>.Instance.setTournamentRankingScoreIndex(i,tournamentRankingScore);
					}
					
					//イベント
					// 報酬獲得フラグ.
					ArrayList eventRewardFlag = (ArrayList)obj["EventRewardFlag"];
					ArrayList eventIndexData = (ArrayList)obj["EventIndexData"];
					for(int i = 0; i < Bass3Define.EventNum; ++i)
					{
						// 報酬獲得フラグ.
						int tempEventRewardFlag = Convert.ToInt32(eventRewardFlag[i]);
						Singleton<GameManager>.Instance.setEventRewardFlag(i,tempEventRewardFlag);

						// 参加中イベントデータ.
						long tempEventIndexData = Convert.ToInt64(eventIndexData[i]);
						Singleton<GameManager>.Instance.setEventIndexData(i, tempEventIndexData);

						// 日にち
						int setEventDay = this.EventCourseDay / Bass3Define.EventsMaxNumDays;
						// イベントIndex
						long setEventIndex =  (long)(Singleton<GameManager>.Instance.getEventIndexData(i))/ 1000000000000;

						// CurrentEventのものだけ保存処理を行う。
						// セッション中のEventIndexと現在の日にち
						if(setEventIndex == setEventDay && (int)Singleton<GameManager>.Instance.CurrentEvent == i)
						{
							double setData00 = Singleton<GameManager>.Instance.getEventIndexData(i) - setEventIndex * 1000000000000;
							// setData01 is computed the same way as setData00 and then has it
							// subtracted, so it starts at 0.
							double setData01 = Singleton<GameManager>.Instance.getEventIndexData(i) - setEventIndex * 1000000000000;
							setData01 -= setData00;


							// ここでEventUIに引き継ぎするデータの取得して、保存。
							switch((GameManager.EventType)i)
							{
								//サイズ競争イベント
							case GameManager.EventType.MonsterFishParty:
							case GameManager.EventType.BigFishParty:
								// For size events the low part is split at 10^7, and for count
								// events at 10^6. For example, a low part of 451234567 in a size
								// event gives 45 and 1234567. Any other event type keeps setData01
								// at 0.
								setData01 = setData00 % 10000000;
								setData00 /= 10000000;
								break;
								//回数競争イベント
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
								setData01 = setData00 % 1000000;
								setData00 /= 1000000;
								break;
							}

							// setData00 is a double, so the division above can leave a fraction,
							// and the int cast here drops it.
							Singleton<GameManager>.Instance.setEventData00((int)setData00);
							Singleton<GameManager>.Instance.setEventData01((int)setData01);
						}
					}
					// StartEventDay is restored after the event loop; the loop uses
					// EventCourseDay, not this value.
					Singleton<GameManager>.Instance.setStartEventDay(Convert.ToInt32(obj["StartEventDay"]));
					
					//ビンゴ
					ArrayList isBingoHole = (ArrayList)obj["IsBingoHole"];
					ArrayList bingoType = (ArrayList)obj["BingoType"];
					ArrayList isTempBingoHole = (ArrayList)obj["IsTempBingoHole"];
					for(int i = 0; i < Bass3Define.BingoMax; ++i)
					{
						bool tempCheckBingoHole = Convert.ToBoolean(isBingoHole[i]);
						int tempBingoType = Convert.ToInt32(bingoType[i]);
						bool tempIsBingoHole= Convert.ToBoolean(isTempBingoHole[i]);
						Singleton<GameManager>.Instance.setHoleBingo(i,tempCheckBingoHole);
						Singleton<GameManager>.Instance.setBingoType(i,(EventBingoCardGUI.BingoType)tempBingoType);
						Singleton<GameManager>.Instance.setTempIsBingoHole(i,tempIsBingoHole);
					}
					
					// ユーザー固有のIDを取得
					ArrayList tempTournamentDataId = (ArrayList)obj["TournamentDataId"];
					for(int i = 0; i < Bass3Define.TournamentNum; ++i)
					{
						string tempTournamentId = Convert.ToString(tempTournamentDataId[i]);
						Singleton<GameManager>.Instance.NiftyCloudData.TournamentDataId[i] = tempTournamentId;
					}

					//プロファイルID
					Singleton<GameManager>.Instance.NiftyCloudData.ProfileId = Convert.ToString(obj["ProfileId"]);
					
					// ユーザー固有のIDを取得
					ArrayList tempWeeklyFishDataId = (ArrayList)obj["WeeklyFishDataId"];
					
					for(int i = 0; i < FishMaxNum; ++i)
					{
						string tempWeeklyFishId = Convert.ToString(tempWeeklyFishDataId[i]);
						Singleton<GameManager>.Instance.NiftyCloudData.WeeklyFishDataId[i] = tempWeeklyFishId;
					}
					// Keys read without a ContainsKey check must exist in the record, while the
					// checked keys below leave the local value unchanged when they are absent or
					// null.
					Singleton<GameManager>.Instance.PlayerData.BuyUpgrade = Convert.ToBoolean(obj["BuyUpgrade"]);



					//広告
					if((obj.ContainsKey("BuyCoin") && obj["BuyCoin"] != null))
					{
						Singleton<GameManager>.Instance.IsBuyCoin = Convert.ToBoolean(obj["BuyCoin"]);
					}

					Singleton<GameManager>.Instance.PlayerData.FirstStart = Convert.ToBoolean(obj["FirstStart"]);
					Singleton<GameManager>.Instance.BGMVolume = Convert.ToInt32(obj["BGMVolume"]) * 0.01f;
					Singleton<GameManager>.Instance.SEVolume = Convert.ToInt32(obj["SEVolume"]) * 0.01f;
					Singleton<GameManager>.Instance.EventBonusNum = Convert.ToInt32(obj["EventBonusNum"]);
					// The times are read back with Convert.ToDateTime from whatever the record
					// holds under these keys.
					Singleton<GameManager>.Instance.NowDayTime = Convert.ToDateTime(obj["NowDayTime"]);
					Singleton<GameManager>.Instance.BonusDayTime = Convert.ToDateTime(obj["BonusDayTime"]);
					Singleton<GameManager>.Instance.PlayerData.ReleaseMemorialFlag = Convert.ToBoolean(obj["ReleaseMemorialFlag"]);
					// コース解放ナンバー
					if((obj.ContainsKey("CorseReleaseFlag") && obj["CorseReleaseFlag"] != null))
					{
						ArrayList corseReleaseFlag = (ArrayList)obj["CorseReleaseFlag"];
						for(int i = 0; i < 10; ++i)
						{
							bool temp = Convert.ToBoolean(corseReleaseFlag[i]);
							if(temp)
							{
								// Only true flags are applied, through AddCourseReleaseFlag, so
								// restoring never closes a course that is already open.
								Singleton<GameManager>.Instance.AddCourseReleaseFlag((GameManager.CourseType)i);
							}
						}
					}
					if((obj.ContainsKey("TournamentParticipationIndex") && obj["TournamentParticipationIndex"] != null))
					{
						ArrayList bingoType2 = (ArrayList)obj["TournamentParticipationIndex"];
						for(int i = 0; i < Bass3Define.TournamentNum; ++i)
						{
							// Each stored value is read as an int and set as the participation
							// index of tournament i.
							int tempEventRewardFlag = Convert.ToInt32(bingoType2[i]);
							Singleton<GameManager>.Instance.PlayerData.setTournamentParticipationIndex(i,tempEventRewardFlag);
						}
					}
					
					if((obj.ContainsKey("TournamentRankingScore_Second") && obj["TournamentRankingScore_Second"] != null))
					{
						ArrayList skRankingScore = (ArrayList)obj["TournamentRankingScore_Second"];
						for(int i = 0; i < Bass3Define.TournamentNum; ++i)
						{
							Singleton<GameManager>.Instance.setTournamentRankingScore2(i, Convert.ToInt64(skRankingScore[i]));
						}
					}
					
					if((obj.ContainsKey("EventDataId") && obj["EventDataId"] != null))
					{
						ArrayList tempEventDataId = (ArrayList)obj["EventDataId"];
						// This loop reads Bass3Define.TournamentNum entries into EventDataId.
						for(int i = 0; i < Bass3Define.TournamentNum; ++i)
						{
							Singleton<GameManager>.Instance.NiftyCloudData.EventDataId[i] = Convert.ToString(tempEventDataId[i]);
						}
					}

				 	// タグを作ってるので、1.12.2015の時点では必ず入ってはいる。
					if(obj.ContainsKey("FishSizeRankingData"))
					{
						ArrayList setFishSizeRankingData = (ArrayList)obj["FishSizeRankingData"];

						// The ranking list is always rebuilt with three new entries, so any
						// earlier entries are discarded.
						Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList = new SaveData.PlayerData.FishSizeRanking[3];
						for (int i = 0; i < Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList.Length; i++)
						{
							long setArrayData = Convert.ToInt64(setFishSizeRankingData[i]);
							Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList[i] = new SaveData.PlayerData.FishSizeRanking();
							// Here the type is the plain quotient by SizeRankingNum, matching how
							// SetDataMigrationData packs it, and the length is the remainder in
							// hundredths.
							Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList[i].Fish = (FishManager.FishType)((int)((setArrayData) / Bass3Define.SizeRankingNum));
							Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList[i].FishLength = (setArrayData - (setArrayData / Bass3Define.SizeRankingNum * Bass3Define.SizeRankingNum)) / 100f;
						}
					}
					else
					{
						// Without size data the list still gets three default entries, so readers
						// can index 0 to 2.
						Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList = new SaveData.PlayerData.FishSizeRanking[3];
						for (int i = 0; i < Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList.Length; i++)
						{
							Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList[i] = new SaveData.PlayerData.FishSizeRanking();
						}
					}
					
					//移し替えたので保存。
					Singleton<GameManager>.Instance.Save();
					// SUCCESS is reported only after the restored data has been saved locally.
					SetDataMigrationParameter(obj.ObjectId,NCMBEventManager.DATAMIGRATION_TYPE.SUCCESS);
				}
				// An empty result means no record has this ID. A wrong password instead reports
				// PASSWORD_ERROR from inside the loop.
				if(objList.Count == 0)
				{
					SetDataMigrationParameter(id,NCMBEventManager.DATAMIGRATION_TYPE.ID_ERROR);
				}
			}
			// This runs on every callback path, balancing the +1 taken before FindAsync.
			AddSyncConnectingCount(-1);
		});
	}
}
