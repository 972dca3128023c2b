/*
 * Syncs the player's data with NCMB tables. It restores the local profile from the ProfileData
 * table when the ProfileRecovery row asks for it, records in-app purchase receipts, and loads the
 * total and weekly experience rankings along with the player's own place in each.
 * GetProfileRecovery reads the ProfileRecovery row for the current ProfileId and creates it
 * through SetProfileRecovery when there is none. When recoveryFlag is positive it calls
 * GetOwnProfileDataOverWrite, which overwrites GameManager state and then calls EndRecovery to
 * reset the flag. Every public method checks the network first, and each request with a callback
 * adds 1 to the sync counter before it starts and subtracts 1 when it finishes. Results go into
 * the GameManager singleton, so callers read them after the callbacks have run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NCMB;
using UnityEngine;

/**
 * 大会モードマネージャー
 */
public partial class NCMBEventManager : Singleton<NCMBEventManager> {
    /// <summary>
    /// プレイヤーデータを取得します。
	/// </summary>
	public void GetOwnProfileDataOverWrite()
	{
		// ネットワークに接続されていない場合
		if (!IsReachableNetwork()) {
			// When offline, this sets the error flag and returns before the counter is raised, so
			// no callback runs and the local profile stays unchanged.
			isConnectError = true;
			return;
		}

		// 検索するテーブルを指定
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");

		// 検索件数
		query.Limit = 1;

		// 検索条件
		query.WhereEqualTo("objectId", Singleton<GameManager>.Instance.NiftyCloudData.ProfileId);

		// カウンタ加算
		AddSyncConnectingCount(1);

		// データ検索
		query.FindAsync((List<NCMBObject> objList, NCMBException e0) =>
		{
			// On a failed query only the error flag is set, and nothing local is overwritten. The
			// counter is still decremented below, and EndRecovery is skipped because e0 is
			// non-null.
			if(e0 != null)
			{
				// 取得に失敗した場合
				isConnectError = true;
			}
			else
			{
				// A successful query clears any error flag left by an earlier request before the
				// row is copied.
				isConnectError = false;

				// データの表示に成功した場合
				int PlayerLV = 0;

				// num holds each tournament's packed trophy count while the TournamentRank array
				// is decoded.
				int num = 0;

				// Limit is 1, so this loop runs at most once, and it runs not at all when no
				// ProfileData row matches. In that case the local profile stays as it was, and
				// EndRecovery is not run.
				foreach(NCMBObject obj in objList)
				{
					// This stays null unless FishSizeRankingDataSub is present, and the later copy
					// into WeeklySelectProfile is skipped while it is null.
					float[] fishsize = null;

					// ユーザ名
					if (obj.ContainsKey("PlayerName"))
					{
						// Each field falls back to a default when its key is missing, so a sparse
						// server row still fully replaces the local values rather than leaving
						// stale ones.
						Singleton<GameManager>.Instance.PlayerData.Name = Convert.ToString(obj["PlayerName"]);
					}else{
							Singleton<GameManager>.Instance.PlayerData.Name = string.Empty;
					}

					// 階級
					if (obj.ContainsKey("Rank"))
					{
						// The rank is stored on the server as an int and cast straight to the
						// enum. A missing key resets it to Beginner.
						Singleton<GameManager>.Instance.PlayerData.PlayerRank = (GameManager.PlayerRankNum)System.Convert.ToInt32(obj["Rank"]);
					}else{
							Singleton<GameManager>.Instance.PlayerData.PlayerRank = GameManager.PlayerRankNum.Beginner;
					}

                    // アバター
                    if (obj.ContainsKey("AvatarID"))
                    {
                        // setEquipFace receives the server's AvatarID, and face 0 is used when the
                        // key is absent.
                        Singleton<GameManager>.Instance.PlayerData.setEquipFace(Convert.ToInt32(obj["AvatarID"]));
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.PlayerData.setEquipFace(0); ;
                    }

                    // 衣装
                    if (obj.ContainsKey("AvatarClothesID"))
                    {
                            // The server's clothes ID is passed to setClothesPurchased, and 0 is
                            // used when the key is absent.
                            Singleton<GameManager>.Instance.PlayerData.setClothesPurchased(Convert.ToInt32(obj["AvatarClothesID"]));
                    }else{
                        Singleton<GameManager>.Instance.PlayerData.setClothesPurchased(0);
                    }

                    // Lure Match Bag/MonsterSmallBassの最大記録
                    if ( obj.ContainsKey("FishDataLMB") ) {
                        long ltmpData = Convert.ToInt64(obj["FishDataLMB"]);
                        // The packed value is monster count times MatchRankingRoundOffset plus
                        // weight in hundredths. For example, 3 * MatchRankingRoundOffset + 1234
                        // gives a max weight of 12.34 for slot 6.
                        Singleton<GameManager>.Instance.setMaxWeight(6, (ltmpData % MatchRankingRoundOffset) * 0.01f);
                        long ltmpOneAdd = ltmpData / MatchRankingRoundOffset;
                        // The quotient of the same division is the monster count, here 3, and it
                        // is cast to int for slot 6.
                        Singleton<GameManager>.Instance.setMonsterSizeFishing(6, (int)(ltmpOneAdd));
                    }
                    else { Singleton<GameManager>.Instance.setMaxWeight(6, -1.0f); Singleton<GameManager>.Instance.setMonsterSizeFishing(6, -1); }
                    // Super Match Bag/MonsterSmallBassの最大記録
                    if ( obj.ContainsKey("FishDataSMB") ) {
                        long ltmpData = Convert.ToInt64(obj["FishDataSMB"]);
                        // FishDataSMB uses the same packing as FishDataLMB but is written to slot
                        // 5. A missing key puts -1 in both weight and count, which marks the slot
                        // as having no record.
                        Singleton<GameManager>.Instance.setMaxWeight(5, (ltmpData % MatchRankingRoundOffset) * 0.01f);
                        long ltmpOneAdd = ltmpData / MatchRankingRoundOffset;
                        Singleton<GameManager>.Instance.setMonsterSizeFishing(5, (int)(ltmpOneAdd));
                    }
                    else { Singleton<GameManager>.Instance.setMaxWeight(5, -1.0f); Singleton<GameManager>.Instance.setMonsterSizeFishing(5, -1); }

                    // checkErrorMissionData runs after both fish records are written and before
                    // the trophy and level fields are loaded.
                    Singleton<GameManager>.Instance.checkErrorMissionData();

                    // トーナメントで獲得したトロフィー枚数
                    if(obj.ContainsKey("TournamentRank"))
					{
						// The TournamentRank array needs at least TournamentNum entries, because
						// every index below it is read.
						ArrayList objectList = (ArrayList)obj["TournamentRank"];

						for(int idx = 0; idx < Bass3Define.TournamentNum; idx++)
						{
							// The gold count is the quotient by GOLDNUM, and the silver count is
							// what remains after gold, divided by SILVERNUM. The bronze count is
							// taken as num modulo SILVERNUM from the whole count, not from the
							// remainder after silver.
							num = System.Convert.ToInt32(objectList[idx]);
								// GOLDNUMで割った商を金のトロフィーの枚数とする.
								int goldnum = num / Bass3Define.GOLDNUM;
								// 金の分を引いた残りをSILVERNUMで割った商を銀のトロフィーの枚数とする.
								int silversnum = (num - goldnum*Bass3Define.GOLDNUM) / Bass3Define.SILVERNUM;
								// SILVERNUMの剰余を銅のトロフィーの枚数とする.
								int bronzenum = (num % Bass3Define.SILVERNUM);
								// Each tournament index gets all three trophy counts from one
								// packed number.
								Singleton<GameManager>.Instance.setGoldTrophyNum(idx, goldnum);
								Singleton<GameManager>.Instance.setSilverTrophyNum(idx, silversnum);
								Singleton<GameManager>.Instance.setBronzeTrophyNum(idx, bronzenum);
						}
					}else{
						for(int idx = 0; idx < Bass3Define.TournamentNum; idx++)
						{
							// -1 in all three counts marks that the server row had no trophy data
							// for any tournament.
							Singleton<GameManager>.Instance.setGoldTrophyNum(idx, -1);
							Singleton<GameManager>.Instance.setSilverTrophyNum(idx, -1);
							Singleton<GameManager>.Instance.setBronzeTrophyNum(idx, -1);
						}
					}

					// 大きさ順のデータ
					if(obj.ContainsKey("FishSizeRankingDataSub"))
					{
						// ３種の魚について取り出す.
						fishsize = new float[(int)3];
						// Entries are read for each element of WeeklySelectProfile.mSizeFishList,
						// so the server array must be at least that long.
						ArrayList objectList = (ArrayList)obj["FishSizeRankingDataSub"];
						for(int iDx = 0; iDx < Singleton<GameManager>.Instance.WeeklySelectProfile.mSizeFishList.Length; iDx++)
						{
							long fishnum =  Convert.ToInt64(objectList[iDx]);

							// Weights are stored in hundredths, so a server value of 1234 becomes
							// 12.34.
							fishsize[iDx] = (float)fishnum * 0.01f;
						}
					}
					// When FishSizeRankingDataSub is missing, the weekly size list keeps its
					// current weights rather than being reset.
					if(fishsize != null)
					{
						// ３種の魚について取り出す.
						for(int iDx = 0; iDx < Singleton<GameManager>.Instance.WeeklySelectProfile.mSizeFishList.Length; iDx++)
						{
							// The decoded weights are copied index by index into the weekly
							// profile's size list.
							Singleton<GameManager>.Instance.WeeklySelectProfile.mSizeFishList[iDx].FishWeight = fishsize[iDx];
						}
					}

					// レベル
					if (obj.ContainsKey("Lv"))
					{
						// A missing Lv resets the level to 1, and a missing Exp resets experience
						// to 0.
						Singleton<GameManager>.Instance.PlayerLV = Convert.ToInt32(obj["Lv"]);
					}
					else
					{
						Singleton<GameManager>.Instance.PlayerLV = 1;
					}
					// 経験値
					if (obj.ContainsKey("Exp"))
					{
						Singleton<GameManager>.Instance.PlayerEXP = Convert.ToInt32(obj["Exp"]);
					}
					else
					{
						Singleton<GameManager>.Instance.PlayerEXP = 0;
					}

                    // 大きさ順のデータ
                    if (obj.ContainsKey("FishSizeRankingData"))
					{
						ArrayList objectList = (ArrayList)obj["FishSizeRankingData"];
						// A new three-element array replaces the local ranking list, so old
						// entries are dropped even if the server array is longer.
						Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList = new SaveData.PlayerData.FishSizeRanking[(int)3];
						for(int i = 0; i < Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList.Length;i++)
						{
							long sizedata =  Convert.ToInt64(objectList[i]);

							Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList[i] = new SaveData.PlayerData.FishSizeRanking();
							// The packed value is (fish type + 1) * SizeRankingNum + length in
							// hundredths. For example, (2 + 1) * SizeRankingNum + 3550 gives fish
							// type 2, provided 3550 is below SizeRankingNum.
							Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList[i].Fish = (FishManager.FishType)(int)(sizedata / Bass3Define.SizeRankingNum - 1);
							// The remainder after removing whole SizeRankingNum units is the
							// length in hundredths, so 3550 becomes 35.5.
							Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList[i].FishLength = (sizedata - (sizedata / Bass3Define.SizeRankingNum) * Bass3Define.SizeRankingNum) / 100.0f;
						}
					}
					else
					{
						// Without server data, the list still gets three default-constructed
						// entries so that later readers never find null elements.
						Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList = new SaveData.PlayerData.FishSizeRanking[(int)3];
						for(int i = 0; i < Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList.Length;i++)
						{
							Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList[i] = new SaveData.PlayerData.FishSizeRanking();
						}
					}

				}
			}
			
			// カウンタ減算
			AddSyncConnectingCount(-1);

			// EndRecovery runs only after a successful overwrite. It clears
			// recoveryFlag so the next GetProfileRecovery does not trigger another overwrite.
			if (e0 == null && objList.Count > 0)
			{
				EndRecovery();
			}
		});
	}

	/// <summary>
	/// ProfileRecoveryにデータがない時作成、データがあれば取得する.
	/// </summary>
    public void GetProfileRecovery()
	{
		// ネットワークに接続されていない場合
		if (!IsReachableNetwork()) {
			// When offline, this sets the error flag and returns before the counter changes, and
			// no recovery check happens.
			isConnectError = true;
			return;
		}
		// A ProfileId that is null or equal to "0" is treated as having no server profile, and the
		// method returns without setting the error flag.
		if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null || 0 == string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId,"0"))
		{
			return;
		}

		// 検索するテーブルを指定
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileRecovery");

		// 検索条件
		query.WhereEqualTo("profileId", Singleton<GameManager>.Instance.NiftyCloudData.ProfileId);

		// カウンタ加算
		AddSyncConnectingCount(1);

		// データ検索
		query.FindAsync((List<NCMBObject> objList, NCMBException e0) =>
		{
			// The coin gift is read only from the single row taken from objList, and any further
			// rows are ignored.
			int coinGift = 0;
			if(e0 != null)
			{
				// 取得に失敗した場合
				isConnectError = true;
			}
			else if(objList.Count == 0)    // クエリの結果が０件なら新規作成
			{
				// With no ProfileRecovery row yet, one is created. This runs before this
				// callback's decrement, so the counter is raised for the save before this query's
				// count is released.
				SetProfileRecovery();
			}
			else
			{
				// データの表示に成功した場合
				NCMBObject obj = objList[0];

				// コインプレゼント
				if (obj.ContainsKey("coinPresent"))
				{
					// A coinPresent value is a gift amount pushed from the server side.
					coinGift = System.Convert.ToInt32(obj["coinPresent"]);

					// A gift is taken only when it is nonzero and differs from the value already
					// stored locally. For example, a server value of 500 with a local value of 500
					// does nothing, so the same gift sets PersonCoinPresentFlag once.
					if (coinGift != 0 && coinGift != Singleton<GameManager>.Instance.PlayerData.PersonCoinPresent)
					{
						Singleton<GameManager>.Instance.PlayerData.PersonCoinPresent = coinGift;
						Singleton<GameManager>.Instance.PersonCoinPresentFlag = true;
					}
				}

				// 明示的な復帰フラグ
				if (obj.ContainsKey("recoveryFlag"))
				{
					// A recoveryFlag of 0 or below leaves the local profile as it is.
					int resumeflag = System.Convert.ToInt32(obj["recoveryFlag"]);

					if (resumeflag > 0)
					{
						// A positive recoveryFlag replaces the local profile with the server copy.
						// GetOwnProfileDataOverWrite then calls EndRecovery once it has read the
						// server copy, which resets the flag to 0.
						GetOwnProfileDataOverWrite();
					}
				}
			}

			// カウンタ減算
			AddSyncConnectingCount(-1);
		});
	}

    /// <summary>
    /// プロファイル復帰用のデータを新規作成します
    /// </summary>
    private void SetProfileRecovery()
	{
		// This has the same null-or-"0" ProfileId guard as GetProfileRecovery, because the new row
		// is keyed by that id.
		if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null || 0 == string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId,"0"))
		{
			return;
		}

		// プロファイルデータを保存する
		NCMBObject obj = new NCMBObject("ProfileRecovery");
		
		// プレイヤー名
		obj["playerName"] = Singleton<GameManager>.Instance.PlayerName;
		
		// ユーザID
		obj["profileId"] = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
		
		// Playerステータスの復帰フラグ.
		obj["recoveryFlag"] = (int)0;
		
		// コインプレゼント
		obj["coinPresent"] = (int)0;
		
		// カウンタ加算
		AddSyncConnectingCount(1);
		
		// データ保存
		obj.SaveAsync((NCMBException e1) =>
		{
			// The save result only updates the error flag, and the counter is always decremented
			// afterward.
			if(e1 != null)
			{
				// 保存に失敗した場合
				isConnectError = true;
			}
			else
			{
				// 成功した場合
				isConnectError = false;
			}
			
			// カウンタ減少
			AddSyncConnectingCount(-1);
		});
	}
		
	/// <summary>
	/// プロファイル復帰用のデータを終了します
	/// </summary>
	private void EndRecovery()
	{
		// 検索するテーブルを指定
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileRecovery");
		
		// 検索条件
		query.WhereEqualTo("profileId", Singleton<GameManager>.Instance.NiftyCloudData.ProfileId);
		
		// カウンタ加算
		AddSyncConnectingCount(1);
		
		// データ検索
		query.FindAsync((List<NCMBObject> objList, NCMBException e0) =>
		{
			// A failed lookup leaves the server flag as it was, so the next GetProfileRecovery
			// will trigger the overwrite again.
			if(e0 != null)
			{
				// 取得に失敗した場合
				isConnectError = true;
			}
			else
			{
				// データの表示に成功した場合
				if(objList.Count == 0)
				{
					// 新規作成の場合
					// ここに入ることはないはず	
				}
				else
				{
					// データ編集の場合
					NCMBObject obj = objList[0];
					
					//明示的な復帰フラグ
					if (obj.ContainsKey("recoveryFlag"))
					{
						// The flag is reset only on the first matching row and only when the key
						// exists. SaveAsync is called without a callback, so its outcome is not
						// checked and the counter is not raised for it.
						obj["recoveryFlag"] = (int)0;
					}
					
					// データ保存
					obj.SaveAsync();
				}
			}

			// カウンタ減算
			AddSyncConnectingCount(-1);
		});
	}

	/// <summary>
	/// コインの決済情報を保存
	/// </summary>
	/// <param name="coinType">Coin type.</param>
	/// <param name="googleReceipt">Google receipt.</param>
	/// <param name="iosReceipt">iOS receipt.</param>
	public void SetPurchaseRecord(int coinType, UnityEngine.Purchasing.Security.GooglePlayReceipt googleReceipt = null, UnityEngine.Purchasing.Security.AppleInAppPurchaseReceipt iosReceipt = null)
	{
		// ネットワークに接続されていない場合
		if (!IsReachableNetwork()) {
			// When offline, this sets the error flag and returns, and no purchase row is written.
			isConnectError = true;
			return;
		}
		NCMBObject obj = new NCMBObject("PurchaseData_Google");
		
		// プレイヤー名
		obj["PlayerName"] = Singleton<GameManager>.Instance.PlayerData.Name;
		
		// アプリのバージョン
		obj["Version"]	= Application.version;
		
		// 購入内容に使われているバッグ名
		string bag = string.Empty;
		// A coinType below 6 indexes BayCoinList for the bag name, 6 stores "Upgrade", and
		// anything above 6 stores the error label.
		if(coinType != 6 && 6 > coinType)
		{
			bag = Bass3Define.BayCoinList[coinType].ToString();
		}
		else if(coinType == 6)
		{
			bag = "Upgrade";
		}
		else
		{
			bag = "Error Or InjusticeReceipt";
		}
		obj["Coin"]	= bag;
		
		// ストレージID
		if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null || 0 == string.Compare(Singleton<GameManager>.Instance.NiftyCloudData.ProfileId, "0"))
		{
			// ストレージID取得失敗なので入れられない。
		}else{
				// ProfileId is written only when it is a real id, that is, neither null nor "0".
				obj["ProfileId"] = Singleton<GameManager>.Instance.NiftyCloudData.ProfileId;
		}
		
		// ローカルID
		if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId != null)
		{
			obj["LocalId"] = Singleton<GameManager>.Instance.NiftyCloudData.UserId;
		}
		
		// Either receipt may be null. Google fields are written first, so when both receipts are
		// given the iOS ProductID and TransactionID overwrite them.
		if (googleReceipt != null)
		{
			// googleの保存内容
			if ( googleReceipt.productID != null )
				obj["ProductID"] = googleReceipt.productID;
			// The purchase state is stored as its string form instead of a number.
			obj["PurchaseState"] = googleReceipt.purchaseState.ToString();
			if (googleReceipt.purchaseToken != null)
				obj["PurchaseToken"] = googleReceipt.purchaseToken;
			if (googleReceipt.transactionID != null)
				obj["TransactionID"] = googleReceipt.transactionID;
		}
		if (iosReceipt != null)
		{
			if (iosReceipt.productID != null)
				obj["ProductID"] = iosReceipt.productID;
			if (iosReceipt.transactionID != null)
				obj["TransactionID"] = iosReceipt.transactionID;
			if (iosReceipt.originalTransactionIdentifier != null)
				obj["OriginalTransactionIdentifier"] = iosReceipt.originalTransactionIdentifier;
			// Both dates are stored as strings through ToString, whatever their value.
			obj["SubscriptionExpirationDate"] = iosReceipt.subscriptionExpirationDate.ToString();
			obj["CancellationDate"] = iosReceipt.cancellationDate.ToString();
			// Quantity is stored as the receipt's own value, with no string conversion.
			obj["Quantity"] = iosReceipt.quantity;
		}


		// カウンタ加算
		AddSyncConnectingCount(1);

		// データ保存
		obj.SaveAsync((NCMBException e) =>
		{
			if(e != null)
			{
				// 保存に失敗した場合
				isConnectError = true;
			}
			else
			{
				// 成功した場合
				Singleton<GameManager>.Instance.NiftyCloudData.AccountingObjectId = obj.ObjectId;
				// On success the new row's ObjectId is kept as AccountingObjectId and persisted
				// locally with GameManager.Save.
				Singleton<GameManager>.Instance.Save();

			}
			
			// カウンタ減算
			AddSyncConnectingCount(-1);
		});

	}

	/// <summary>
	/// exp全体ランキング取得
	/// </summary>
	public void GetExpRanking()
	{
		// ネットワークに接続されていない場合
		if (!IsReachableNetwork()) {
			// When offline, this sets the error flag and returns, and RankingCount is not reset.
			isConnectError = true;
			return;
		}
		// 検索するテーブルを指定
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");

		// 検索件数
        query.Limit = 25;

		// 検索条件
		query.OrderByDescending("Exp");

		// カウンタ加算
		AddSyncConnectingCount(1);

		// データ検索
		query.FindAsync((List<NCMBObject> objList, NCMBException e0) =>
		{
			// RankingCount is reset before the result is checked, so after a failure or an empty
			// result it reads 0, even though earlier SelectProfile entries are not cleared.
			Singleton<GameManager>.Instance.RankingCount = 0;

			if(e0 != null)
			{
				isConnectError = true;
				// Unlike the own-rank queries, a failed ranking fetch opens an error window as
				// well as setting the flag.
				OpenErrorWindow(15, null);
			}
			else
			{
				isConnectError = false;
				// データの表示に成功した場合
                int num = 0;

				foreach(NCMBObject obj in objList)
				{
					// The day within the week picks the WeeklySortNN column. For example,
					// EventCourseDay 15 gives 15 % 7 = 1, which reads "WeeklySort01".
					int getWeek = this.EventCourseDay % 7;
					// The guard keeps writes within the top 25 slots to match query.Limit, even if
					// more rows come back.
					if(num < 25)
					{
						if (obj.ContainsKey("PlayerName"))
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mName = Convert.ToString(obj["PlayerName"]);
						}else{
								Singleton<GameManager>.Instance.SelectProfile[num].mName = null;
						}
	
						if (obj.ContainsKey("Rank"))
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mRank = System.Convert.ToInt32(obj["Rank"]);
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mRank = -1;
						}

						if (obj.ContainsKey("AvatarID"))
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mAvatarID = Convert.ToInt32(obj["AvatarID"]);
						}else{
								Singleton<GameManager>.Instance.SelectProfile[num].mAvatarID = 0;
						}

						if (obj.ContainsKey("AvatarClothesID"))
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mAvatarClothes = System.Convert.ToInt32(obj["AvatarClothesID"]);
						}else{
								Singleton<GameManager>.Instance.SelectProfile[num].mAvatarClothes = 0;
						}

                        // LMB/MonsterSmallBass
                        if (obj.ContainsKey("FishDataLMB"))
                        {
                            long ltmpData = Convert.ToInt64(obj["FishDataLMB"]);
                            // The LMB weight comes from the value modulo MatchRankingRoundOffset,
                            // in hundredths, as in GetOwnProfileDataOverWrite.
                            Singleton<GameManager>.Instance.SelectProfile[num].mLMBmaxWeight = (ltmpData % MatchRankingRoundOffset) * 0.01f;
                            long ltmpOneAdd = ltmpData / 10000000;
                            Singleton<GameManager>.Instance.SelectProfile[num].mLMBmonsterNum = (int)(ltmpOneAdd);
                        }
                        else { Singleton<GameManager>.Instance.SelectProfile[num].mLMBmaxWeight = -1.0f; Singleton<GameManager>.Instance.SelectProfile[num].mLMBmonsterNum = -1; }

                        // SMB/MonsterSmallBass
                        if (obj.ContainsKey("FishDataSMB"))
                        {
                            long ltmpData = Convert.ToInt64(obj["FishDataSMB"]);
                            Singleton<GameManager>.Instance.SelectProfile[num].mSMBmaxWeight = (ltmpData % MatchRankingRoundOffset) * 0.01f;
                            long ltmpOneAdd = ltmpData / MatchRankingRoundOffset;
                            Singleton<GameManager>.Instance.SelectProfile[num].mSMBmonsterNum = (int)(ltmpOneAdd);
                        }
                        else { Singleton<GameManager>.Instance.SelectProfile[num].mSMBmaxWeight = -1.0f; Singleton<GameManager>.Instance.SelectProfile[num].mSMBmonsterNum = -1; }

                        if (obj.ContainsKey("MissionClearStarNum"))
						{
							int missiondata = System.Convert.ToInt32(obj["MissionClearStarNum"]);
							// The packing is clears * 1000 + stars. For example, 12045 gives 45
							// stars and 12 clears.
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionStarNum = missiondata % 1000;
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionClearNum = missiondata / 1000;
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionStarNum = -1;
							Singleton<GameManager>.Instance.SelectProfile[num].mMissionClearNum = -1;
						}

						if(obj.ContainsKey("TournamentRank"))
						{
							// Here the ten TournamentRank entries are copied as raw packed counts,
							// not split into gold, silver and bronze.
							ArrayList objectList = (ArrayList)obj["TournamentRank"];
							
							for(int i = 0; i < 10; i++)
							{
								Singleton<GameManager>.Instance.SelectProfile[num].mTournamentTrophyNum[i] = System.Convert.ToInt32(objectList[i]);
							}
						}else{
							for(int i = 0; i < 10; i++){
								Singleton<GameManager>.Instance.SelectProfile[num].mTournamentTrophyNum[i] = -1;
							}
						}

                        // The profile id comes from the row's own ObjectId, not from a stored
                        // field.
                        if (obj.ObjectId != string.Empty)
                        {
                            Singleton<GameManager>.Instance.SelectProfile[num].mProfileId = obj.ObjectId;
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[num].mProfileId = string.Empty;
                        }

						if(obj.ContainsKey("OnlineAchievement"))
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mTournamentAllTrophyNum = System.Convert.ToInt32(obj["OnlineAchievement"]);
						}else{
							Singleton<GameManager>.Instance.SelectProfile[num].mTournamentAllTrophyNum = -1;
						}

						// レベル
						if (obj.ContainsKey("Lv"))
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mLv = System.Convert.ToInt32(obj["Lv"]);
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mLv = 1;
						}
						// 経験値
						if (obj.ContainsKey("Exp"))
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mExp = System.Convert.ToInt32(obj["Exp"]);
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfile[num].mExp = 0;
						}
                        //取得した経験値の曜日を見る.
                        if (obj.ContainsKey("WeeklySort" + getWeek.ToString("D2")))
                        {
                            // The weekly value shown is the raw WeeklySortNN number, which can
                            // include the week offset that the weekly queries filter on.
                            Singleton<GameManager>.Instance.SelectProfile[num].mWeeklyExp = System.Convert.ToInt32(obj["WeeklySort" + getWeek.ToString("D2")]);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[num].mWeeklyExp = 0;
                        }
						num++;
						// RankingCount is updated after every row, so it ends equal to the number
						// of rows copied.
						Singleton<GameManager>.Instance.RankingCount = num;
					}
				}
			}
			
			// カウンタ減算
			AddSyncConnectingCount(-1);
		});	
	}


	/// <summary>
	/// 経験値ランキングの自分の順位を取得します。
	/// </summary>
	public void GetExpOwnRank()
	{
		// ネットワークに接続されていない場合
		if (!IsReachableNetwork()) {
			// When offline, this sets the error flag and returns, and EventPlayerRank keeps its
			// previous value.
			isConnectError = true;
			return;
		}
		int getWeek = this.EventCourseDay/7;
		// The player's own total is taken from local state, so a rank fetched before a sync
		// compares against the local value.
		long exp = Singleton<GameManager>.Instance.PlayerEXP;

		// 検索するテーブルを指定
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");

		// 検索件数
		query.Limit = 1;

		// 検索条件
		query.OrderByDescending("Exp");
		// Only strictly greater Exp values are counted, so players tied with the player share a
		// rank. For example, 3 players above gives rank 4.
		query.WhereGreaterThan("Exp", exp);

		// カウンタ加算
		AddSyncConnectingCount(1);

		// データ検索
		query.CountAsync((int count, NCMBException e) =>
		{
			// A failed count sets the rank to -1 but does not set isConnectError.
			if ( e != null ) {
                // 取得に失敗した場合は順位を-1とする.
                Singleton<GameManager>.Instance.EventPlayerRank = -1;
			}
			else {
                // 自分より上の件数+1を順位とする.
				Singleton<GameManager>.Instance.EventPlayerRank = count+1;
			}

			// カウンタ減算
			AddSyncConnectingCount(-1);
		});
	}

	/// <summary>
	/// EXP週次 ランキング取得
	/// </summary>
	public void GetExpRankingWeekly()
	{
		// ネットワークに接続されていない場合
		if (!IsReachableNetwork()) {
			// When offline, this sets the error flag and returns, and WeeklyRankingCount keeps its
			// previous value.
			isConnectError = true;
			return;
		}
		// The day within the week chooses the column, and EventCourseDay / 7 chooses the band of
		// values below.
		int getWeek = this.EventCourseDay % 7;
		// 検索するテーブルを指定
		long startsortday = (this.EventCourseDay/7)* Bass3Define.offsetWeeklyExp;
		// The band runs from week * offsetWeeklyExp to (week + 1) * offsetWeeklyExp. For example,
		// EventCourseDay 15 gives week 2, so only values strictly between 2 and 3 times
		// offsetWeeklyExp are returned.
		long endsortday = ((this.EventCourseDay/7)+1)* Bass3Define.offsetWeeklyExp;
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
		query.OrderByDescending("WeeklySort" + getWeek.ToString("D2"));
		// Both bounds are strict, so a value exactly on a band edge is excluded.
		query.WhereGreaterThan("WeeklySort" + getWeek.ToString("D2"), startsortday);
		query.WhereLessThan("WeeklySort" + getWeek.ToString("D2"), endsortday);
		// 検索件数
		query.Limit = 25;


		// カウンタ加算
		AddSyncConnectingCount(1);

		// データ検索
		query.FindAsync((List<NCMBObject> objList, NCMBException e0) =>
		{
			// The count is reset before the result is checked, as in GetExpRanking, so a failure
			// leaves it at 0.
			Singleton<GameManager>.Instance.WeeklyRankingCount = 0;

			if(e0 != null)
			{
				isConnectError = true;
				OpenErrorWindow(15, null);
			}
			else
			{
				isConnectError = false;
				// データの表示に成功した場合
				int num = 0;
				foreach(NCMBObject obj in objList)
				{
					// This recomputes the same column index as getWeek above, so the displayed
					// value comes from the column the query sorted on.
					int getweek = this.EventCourseDay%7;
					if(num < 25)
					{
						if (obj.ContainsKey("PlayerName"))
						{
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mName = Convert.ToString(obj["PlayerName"]);
						}else{
								Singleton<GameManager>.Instance.SelectProfileWeekly[num].mName = null;
						}
						
						if (obj.ContainsKey("Rank"))
						{
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mRank = System.Convert.ToInt32(obj["Rank"]);
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mRank = -1;
						}
						
						if (obj.ContainsKey("AvatarID"))
						{
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mAvatarID = Convert.ToInt32(obj["AvatarID"]);
						}else{
								Singleton<GameManager>.Instance.SelectProfileWeekly[num].mAvatarID = 0;
						}
						
						if (obj.ContainsKey("AvatarClothesID"))
						{
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mAvatarClothes = System.Convert.ToInt32(obj["AvatarClothesID"]);
						}else{
								Singleton<GameManager>.Instance.SelectProfileWeekly[num].mAvatarClothes = 0;
						}

                        // LMB/MonsterSmallBass
                        if (obj.ContainsKey("FishDataLMB"))
                        {
                            long ltmpData = Convert.ToInt64(obj["FishDataLMB"]);
                            Singleton<GameManager>.Instance.SelectProfileWeekly[num].mLMBmaxWeight = (ltmpData % MatchRankingRoundOffset) * 0.01f;
                            long ltmpOneAdd = ltmpData / MatchRankingRoundOffset;
                            Singleton<GameManager>.Instance.SelectProfileWeekly[num].mLMBmonsterNum = (int)(ltmpOneAdd);
                        }
                        else { Singleton<GameManager>.Instance.SelectProfileWeekly[num].mLMBmaxWeight = -1.0f; Singleton<GameManager>.Instance.SelectProfileWeekly[num].mLMBmonsterNum = -1; }

                        // SMB/MonsterSmallBass
                        if (obj.ContainsKey("FishDataSMB"))
                        {
                            long ltmpData = Convert.ToInt64(obj["FishDataSMB"]);
                            Singleton<GameManager>.Instance.SelectProfileWeekly[num].mSMBmaxWeight = (ltmpData % MatchRankingRoundOffset) * 0.01f;
                            long ltmpOneAdd = ltmpData / MatchRankingRoundOffset;
                            Singleton<GameManager>.Instance.SelectProfileWeekly[num].mSMBmonsterNum = (int)(ltmpOneAdd);
                        }
                        else { Singleton<GameManager>.Instance.SelectProfileWeekly[num].mSMBmaxWeight = -1.0f; Singleton<GameManager>.Instance.SelectProfileWeekly[num].mSMBmonsterNum = -1; }

                        if (obj.ContainsKey("MissionClearStarNum"))
						{
							int missiondata = System.Convert.ToInt32(obj["MissionClearStarNum"]);
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mMissionStarNum = missiondata % 1000;
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mMissionClearNum = missiondata / 1000;
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mMissionStarNum = -1;
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mMissionClearNum = -1;
						}
						
						if(obj.ContainsKey("TournamentRank"))
						{
							ArrayList objectList = (ArrayList)obj["TournamentRank"];
							
							for(int i = 0; i < 10; i++)
							{
								Singleton<GameManager>.Instance.SelectProfileWeekly[num].mTournamentTrophyNum[i] = System.Convert.ToInt32(objectList[i]);
							}
						}else{
							for(int i = 0; i < 10; i++){
								Singleton<GameManager>.Instance.SelectProfileWeekly[num].mTournamentTrophyNum[i] = -1;
							}
						}

                        if (obj.ObjectId != string.Empty)
                        {
                            Singleton<GameManager>.Instance.SelectProfileWeekly[num].mProfileId = obj.ObjectId;
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfileWeekly[num].mProfileId = string.Empty;
                        }

						if(obj.ContainsKey("OnlineAchievement"))
						{
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mTournamentAllTrophyNum = System.Convert.ToInt32(obj["OnlineAchievement"]);
						}else{
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mTournamentAllTrophyNum = -1;
						}
						
						// レベル
						if (obj.ContainsKey("Lv"))
						{
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mLv = System.Convert.ToInt32(obj["Lv"]);
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mLv = 1;
						}
						// 経験値
						if (obj.ContainsKey("Exp"))
						{
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mExp = System.Convert.ToInt32(obj["Exp"]);
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mExp = 0;
						}
						//取得した経験値の曜日を見る.
						if (obj.ContainsKey("WeeklySort" + getweek.ToString("D2")))
						{
							// A missing column shows 0 weekly experience for that entry.
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mWeeklyExp = System.Convert.ToInt32(obj["WeeklySort" + getweek.ToString("D2")]);
						}
						else
						{
							Singleton<GameManager>.Instance.SelectProfileWeekly[num].mWeeklyExp = 0;
						}
						num++;
						// WeeklyRankingCount ends equal to the number of rows copied, with at most
						// 25.
						Singleton<GameManager>.Instance.WeeklyRankingCount = num;
					}
				}
			}

			// カウンタ減算
			AddSyncConnectingCount(-1);
		});
	}

	/// <summary>
	/// 自分の順位を取得します。EXP週次
	/// </summary>
	public void GetExpOwnRankWeekly()
	{
		// ネットワークに接続されていない場合
		if (!IsReachableNetwork()) {
			// When offline, this sets the error flag and returns, and WeeklyPlayerRank keeps its
			// previous value.
			isConnectError = true;
			return;
		}
		int getweek = this.EventCourseDay%7;
		// The player's weekly value comes from the same day-within-week index that selects the
		// column.
		long exp = Singleton<GameManager>.Instance.PlayerData.getWeeklyExp(getweek);
		
		// 検索するテーブルを指定
		long endsortday = ((this.EventCourseDay/7)+1)* Bass3Define.offsetWeeklyExp;
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
		
		// 検索件数
		query.Limit = 1;
		
		// 検索条件
		query.OrderByDescending("WeeklySort" + getweek.ToString("D2"));
		// Rows with a strictly greater value are counted, so ties share a rank.
		query.WhereGreaterThan("WeeklySort" + getweek.ToString("D2"), exp);
		// Only the upper band bound is applied here, unlike GetExpRankingWeekly, which also
		// applies a lower bound.
		query.WhereLessThan("WeeklySort" + getweek.ToString("D2"), endsortday);
		
		// カウンタ加算
		AddSyncConnectingCount(1);
		
		// データ検索
		query.CountAsync((int count, NCMBException e) =>
		{
			// A failed count sets the weekly rank to -1 and leaves isConnectError untouched, while
			// success sets it to the count plus 1.
			if ( e != null ) {
                // 取得に失敗した場合は順位を-1とする.
                Singleton<GameManager>.Instance.WeeklyPlayerRank = -1;
			}
			else {
                // 自分より上の件数+1を順位とする.
				Singleton<GameManager>.Instance.WeeklyPlayerRank = count+1;
			}
			// カウンタ減算
			AddSyncConnectingCount(-1);
		});
	}

}
