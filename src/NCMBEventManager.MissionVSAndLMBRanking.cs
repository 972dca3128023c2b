/*
 * Fetches leaderboard data from the NCMB "ProfileData" class and copies it into GameManager state.
 * Three list methods each query up to 25 profiles in descending order of one ranking column
 * (MissionRankingData, VSRankingData or FishDataLMB). Their callbacks decode each row's packed
 * numeric fields into GameManager.SelectProfile slots and keep RankingCount equal to the number of
 * slots written. Three own-rank methods build the local player's key in packed form, count the
 * stored records above it and store count+1 in EventPlayerRank. Every method first checks
 * reachability and only sets isConnectError when offline; every query that is sent raises the
 * shared connecting count with AddSyncConnectingCount(1) and lowers it again in its callback.
 */
using UnityEngine;
using System.Collections;
using NCMB;
using System.Collections.Generic;
using System.Linq;
using System;

using System.Security.Cryptography;

public partial class NCMBEventManager : Singleton<NCMBEventManager>
{

    /// ----------------------------------------------------------------------------
    /// <summary>
    /// ミッションランキングを取得する
    /// </summary>
    /// ----------------------------------------------------------------------------
    public void GetMissionClearProfileData(){
        // 通信できる環境にあるか
        if(!IsReachableNetwork()){
            // With no reachable network, no query is sent and the connecting count is never
            // raised, so callers see only isConnectError. SelectProfile and RankingCount keep
            // whatever an earlier fetch left in them.
            isConnectError = true;
            return;
        }

        // Asks for at most 25 profiles with a positive MissionRankingData, highest first. objList
        // therefore already arrives in ranking order, and slot idx holds the entry ranked idx+1 in
        // this result.
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
        query.Limit = 25;
        query.OrderByDescending("MissionRankingData");
        query.WhereGreaterThan("MissionRankingData",0);

        // Raised before FindAsync and lowered at the end of the callback on both the error and the
        // success branch, so the pending count stays up until the reply has been processed.
        AddSyncConnectingCount(1);
        query.FindAsync ((List<NCMBObject> objList, NCMBException e0) =>
                         {
            // Reset before anything else, so a failed query reports zero rows and a successful one
            // counts up only as slots are actually written.
            Singleton<GameManager>.Instance.RankingCount = 0;		// ランキング件数の初期化
            if(e0 != null){
                // エラー処理
                isConnectError = true;
                // The error window is opened with code 15. SelectProfile is not touched on
                // failure, so its old contents remain, but RankingCount is already 0.
                OpenErrorWindow(15, null);
            } else {
                isConnectError=false;
                int idx = 0;//配列添字
                // Holds the optional per-fish weights of the current row. It is reset to null at
                // the top of every pass so that a row lacking FishSizeRankingDataSub never
                // receives the previous row's weights.
                float[] sizeWeight = null;
                foreach(NCMBObject obj in objList) {
                    sizeWeight = null;
                    // Keeps idx inside the 25 slots the query limit allows. SelectProfile must
                    // already hold at least 25 entries, because each slot is written in place here
                    // rather than created.
                    if(idx < 25)
                    {
                        // Each missing key gets a fixed fallback: a null name, -1 for ranks and
                        // counters to mean no record, 0 for avatar parts, level 1 and 0
                        // experience.
                        if(obj.ContainsKey("PlayerName"))
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mName=Convert.ToString(obj["PlayerName"]);//プレイヤー名セット
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mName=null;
                        }
                        if(obj.ContainsKey("Rank"))
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mRank=Convert.ToInt32(obj["Rank"]);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mRank=-1;
                        }
                        if(obj.ContainsKey("AvatarID"))
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mAvatarID=Convert.ToInt32(obj["AvatarID"]);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mAvatarID=0;
                        }
                        if(obj.ContainsKey("AvatarClothesID"))
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mAvatarClothes=Convert.ToInt32(obj["AvatarClothesID"]);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mAvatarClothes=0;
                        }
                        //ランキングがデフォルトのままだったら-1
                        if(obj.ContainsKey("FishDataLMB"))
                        {
                            // FishDataLMB packs two values. The quotient by
                            // MatchRankingRoundOffset is the monster count and the remainder is
                            // the max weight in hundredths. For example, n*MatchRankingRoundOffset
                            // + 1234 gives monster count n and weight 12.34.
                            long tmp=Convert.ToInt64(obj["FishDataLMB"]);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mLMBmaxWeight=(tmp%MatchRankingRoundOffset)*0.01f;
                            long tmp2=(tmp/MatchRankingRoundOffset);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mLMBmonsterNum=(int)tmp2;
                        }
                        else
                        {
                            // Weight and count are both set to -1 together, so the pair stays
                            // consistent for a player with no LMB record.
                            Singleton<GameManager>.Instance.SelectProfile[idx].mLMBmaxWeight=-1;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mLMBmonsterNum=-1;
                        }

                        if(obj.ContainsKey("FishDataSMB"))
                        {
                            // Uses the same quotient/remainder packing as FishDataLMB, decoded
                            // here into the SMB fields.
                            long tmp=Convert.ToInt64(obj["FishDataSMB"]);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSMBmaxWeight=(tmp%MatchRankingRoundOffset)*0.01f;
                            long tmp2=(tmp/MatchRankingRoundOffset);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSMBmonsterNum=(int)tmp2;
                        }
                        else
                        {   
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSMBmaxWeight=-1;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSMBmonsterNum=-1;
                        }

                        if(obj.ContainsKey("MissionClearStarNum"))
                        {
                            // Packs clears above stars in base 1000: 12045 gives 45 stars and 12
                            // clears. A star total of 1000 or more would spill into the clear
                            // count.
                            int tmp=Convert.ToInt32(obj["MissionClearStarNum"]);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionStarNum=tmp%1000;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionClearNum=tmp/1000;
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionStarNum=-1;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionClearNum=-1;
                        }

                        if(obj.ContainsKey("VSClearStarNum"))
                        {
                            // Uses the same base-1000 split for VS: 3999 gives 999 stars and 3
                            // clears.
                            int tmp=Convert.ToInt32(obj["VSClearStarNum"]);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSStarNum=tmp%1000;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSClearNum=tmp/1000;
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSStarNum=-1;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSClearNum=-1;
                        }

                        if(obj.ContainsKey("TournamentRank"))
                        {
                            // Reads exactly ten entries from the TournamentRank array, so it must
                            // contain at least ten items. Each is converted to int and written
                            // into the existing mTournamentTrophyNum array, which also needs ten
                            // slots.
                            ArrayList trophy = (System.Collections.ArrayList)obj["TournamentRank"];
                            for(int i=0;i<10;++i)
                            {
                                Singleton<GameManager>.Instance.SelectProfile[idx].mTournamentTrophyNum[i]=Convert.ToInt32(trophy[i]);
                            }
                        }
                        else
                        {
                            // Without tournament data, all ten counts become -1, so absence is
                            // distinguishable from a real count of zero.
                            for(int i=0;i<10;++i)
                            {
                                Singleton<GameManager>.Instance.SelectProfile[idx].mTournamentTrophyNum[i]=-1;
                            }
                        }

                        // Copies ObjectId as the profile id; an empty ObjectId leaves the id
                        // empty.
                        if(obj.ObjectId!=string.Empty)
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mProfileId=obj.ObjectId;
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mProfileId=string.Empty;
                        }
                        
                        if(obj.ContainsKey("OnlineAchievement"))
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mTournamentAllTrophyNum=Convert.ToInt32(obj["OnlineAchievement"]);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mTournamentAllTrophyNum=-1;
                        }

                        if(obj.ContainsKey("Lv"))
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mLv=Convert.ToInt32(obj["Lv"]);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mLv=1;
                        }

                        if(obj.ContainsKey("Exp"))
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mExp=Convert.ToInt32(obj["Exp"]);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mExp=0;
                        }

                        long tmpVal=0;//一時変数

                        if(obj.ContainsKey("MissionRankingData"))
                        {
                            // MissionRankingData is total points times MissionRankingSortNum plus
                            // the clear count, the same form GetMissionClearOwnRank builds for its
                            // key. Dividing recovers the points and the remainder recovers the
                            // clears: with sort number S, 7*S + 3 gives 7 points and 3 clears.
                            tmpVal=Convert.ToInt64(obj["MissionRankingData"]);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionTotalPoint=(int)(tmpVal/Bass3Define.MissionRankingSortNum);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionTotalClearNum=(int)(tmpVal%Bass3Define.MissionRankingSortNum);
                        }
                        else
                        {
                            // Missing totals are 0 here, not -1, so an absent value reads as no
                            // points and no clears.
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionTotalPoint=0;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionTotalClearNum=0;
                        }
                        tmpVal=0;

                        if(obj.ContainsKey("VSRankingData"))
                        {
                            // VSRankingData uses the same MissionRankingSortNum packing as the
                            // mission value, so one divisor serves both totals.
                            tmpVal=Convert.ToInt64(obj["VSRankingData"]);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSTotalPoint=(int)(tmpVal/Bass3Define.MissionRankingSortNum);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSTotalClearNum=(int)(tmpVal%Bass3Define.MissionRankingSortNum);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSTotalPoint=0;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSTotalClearNum=0;
                        }


                        if(obj.ContainsKey("FishSizeRankingData"))
                        {
                            ArrayList fishSizeTmp = (System.Collections.ArrayList)obj["FishSizeRankingData"];
                            // Allocates a new three-entry array for every row, so no row shares
                            // FishSizeRanking objects with an earlier fill of the same slot.
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList=new SaveData.PlayerData.FishSizeRanking[3];
                            for(int i=0;i<Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList.Length;++i)
                            {
                                Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i]=new SaveData.PlayerData.FishSizeRanking();
                                // Each entry packs fish type and length. The quotient by
                                // SizeRankingNum minus one is the FishType, and what remains after
                                // removing whole multiples of SizeRankingNum is the length in
                                // hundredths. For 2*SizeRankingNum + 4550, the fish is type 1 and
                                // the length is 45.5. fishSizeTmp must hold at least three items.
                                long num=Convert.ToInt64(fishSizeTmp[i]);
                                Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i].Fish=(FishManager.FishType)((int)(num/Bass3Define.SizeRankingNum)-1);//小数点以下が書かれていたらそれは切り捨てられる
                                Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i].FishLength=(num-((num/Bass3Define.SizeRankingNum)*Bass3Define.SizeRankingNum))/100f;
                            }
                        }
                        else
                        {
                            // Without size data, the three entries are still created with default
                            // values, so every slot ends up with three non-null entries.
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList=new SaveData.PlayerData.FishSizeRanking[3];
                            for(int i=0;i<Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList.Length;++i)
                            {
                                Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i]=new SaveData.PlayerData.FishSizeRanking();
                            }
                        }

                        if(obj.ContainsKey("FishSizeRankingDataSub"))
                        {
                            // The sub array carries one weight per size entry, in hundredths: 1520
                            // becomes 15.2. It needs at least three items, because the loop runs
                            // over all three size entries.
                            sizeWeight = new float[3]; 
                            ArrayList fishSizeTmp = (System.Collections.ArrayList)obj["FishSizeRankingDataSub"];
                            for(int i=0;i<Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList.Length;++i)
                            {
                                long num=Convert.ToInt64(fishSizeTmp[i]);
                                sizeWeight[i]=num*0.01f;
                            }
                        }

                        // Weights are applied only after mSizeFishList has been rebuilt above. The
                        // rebuild replaces every entry, so a weight set earlier would be lost.
                        if(sizeWeight!=null)
                        {
                            for(int i=0;i<Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList.Length;++i)
                            {
                                Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i].FishWeight=sizeWeight[i];
                            }
                        }

                        // RankingCount is updated after each completed slot, so it matches the
                        // number of rows written so far in this callback.
                        idx++;
                        Singleton<GameManager>.Instance.RankingCount=idx;		//ランキング件数の加算
                    }
                }
            }
            // Lowered here, after both branches, to balance the increment made before FindAsync.
            AddSyncConnectingCount(-1);
        });
    }
    /// ----------------------------------------------------------------------------
    /// <summary>
    /// VSランキングを取得する
    /// </summary>
    /// ----------------------------------------------------------------------------
    public void GetVSClearProfileData(){
        // 通信できる環境にあるか
        if(!IsReachableNetwork()){
            // When offline, the VS fetch returns before sending any query and leaves the previous
            // ranking data in place.
            isConnectError = true;
            return;
        }

        // Decodes rows exactly like the mission fetch but orders by VSRankingData. Both fetches
        // write the same shared SelectProfile slots and RankingCount, so whichever callback
        // finishes last decides what the slots hold.
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
        query.Limit = 25;
        query.OrderByDescending("VSRankingData");
        query.WhereGreaterThan("VSRankingData",0);

        AddSyncConnectingCount(1);
        query.FindAsync ((List<NCMBObject> objList, NCMBException e0) =>
                         {
            // Zeroed first, so a failed VS query reports no rows.
            Singleton<GameManager>.Instance.RankingCount = 0;		// ランキング件数の初期化
            if(e0 != null){
                // エラー処理
                isConnectError = true;
                // Opens the same error window code as the mission fetch; the slots are left as
                // they were.
                OpenErrorWindow(15, null);
            } else {
                isConnectError=false;
                int idx = 0;//配列添字
                float[] sizeWeight=null;
                foreach(NCMBObject obj in objList) {
                    // Cleared for every row, so a row without FishSizeRankingDataSub cannot reuse
                    // the previous row's weights.
                    sizeWeight = null;
                    // At most 25 slots are written, matching the query limit.
                    if(idx < 25)
                    {
                        // Missing fields fall back to the same values as in the mission fetch: a
                        // null name, -1 markers, 0 avatar parts, level 1 and experience 0.
                        if(obj.ContainsKey("PlayerName"))
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mName=Convert.ToString(obj["PlayerName"]);//プレイヤー名セット
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mName=null;
                        }
                        if(obj.ContainsKey("Rank"))
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mRank=Convert.ToInt32(obj["Rank"]);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mRank=-1;
                        }
                        if(obj.ContainsKey("AvatarID"))
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mAvatarID=Convert.ToInt32(obj["AvatarID"]);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mAvatarID=0;
                        }
                        if(obj.ContainsKey("AvatarClothesID"))
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mAvatarClothes=Convert.ToInt32(obj["AvatarClothesID"]);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mAvatarClothes=0;
                        }
                        //ランキングがデフォルトのままだったら-1
                        if(obj.ContainsKey("FishDataLMB"))
                        {
                            // The monster count is the quotient by MatchRankingRoundOffset, and
                            // the weight is the remainder divided by 100.
                            long tmp=Convert.ToInt64(obj["FishDataLMB"]);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mLMBmaxWeight=(tmp%MatchRankingRoundOffset)*0.01f;
                            long tmp2=(tmp/MatchRankingRoundOffset);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mLMBmonsterNum=(int)tmp2;
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mLMBmaxWeight=-1;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mLMBmonsterNum=-1;
                        }

                        if(obj.ContainsKey("FishDataSMB"))
                        {
                            long tmp=Convert.ToInt64(obj["FishDataSMB"]);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSMBmaxWeight=(tmp%MatchRankingRoundOffset)*0.01f;
                            long tmp2=(tmp/MatchRankingRoundOffset);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSMBmonsterNum=(int)tmp2;
                        }
                        else
                        {   
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSMBmaxWeight=-1;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSMBmonsterNum=-1;
                        }


                        if(obj.ContainsKey("MissionClearStarNum"))
                        {
                            // Clears are the thousands and stars the rest: 5020 yields 5 clears
                            // and 20 stars.
                            int tmp=Convert.ToInt32(obj["MissionClearStarNum"]);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionStarNum=tmp%1000;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionClearNum=tmp/1000;
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionStarNum=-1;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionClearNum=-1;
                        }

                        if(obj.ContainsKey("VSClearStarNum"))
                        {
                            int tmp=Convert.ToInt32(obj["VSClearStarNum"]);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSStarNum=tmp%1000;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSClearNum=tmp/1000;
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSStarNum=-1;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSClearNum=-1;
                        }

                        if(obj.ContainsKey("TournamentRank"))
                        {
                            // Ten trophy counts are read by index, so the array needs ten items;
                            // the ArrayList indexer throws on a shorter one.
                            ArrayList trophy = (System.Collections.ArrayList)obj["TournamentRank"];
                            for(int i=0;i<10;++i)
                            {
                                Singleton<GameManager>.Instance.SelectProfile[idx].mTournamentTrophyNum[i]=Convert.ToInt32(trophy[i]);
                            }
                        }
                        else
                        {
                            for(int i=0;i<10;++i)
                            {
                                Singleton<GameManager>.Instance.SelectProfile[idx].mTournamentTrophyNum[i]=-1;
                            }
                        }

                        if(obj.ObjectId!=string.Empty)
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mProfileId=obj.ObjectId;
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mProfileId=string.Empty;
                        }
                        
                        if(obj.ContainsKey("OnlineAchievement"))
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mTournamentAllTrophyNum=Convert.ToInt32(obj["OnlineAchievement"]);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mTournamentAllTrophyNum=-1;
                        }

                        if(obj.ContainsKey("Lv"))
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mLv=Convert.ToInt32(obj["Lv"]);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mLv=1;
                        }

                        if(obj.ContainsKey("Exp"))
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mExp=Convert.ToInt32(obj["Exp"]);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mExp=0;
                        }

                        long tmpVal=0;//一時変数

                        if(obj.ContainsKey("MissionRankingData"))
                        {
                            // Points and clears are also recovered from MissionRankingData in the
                            // VS list, so each row carries both totals.
                            tmpVal=Convert.ToInt64(obj["MissionRankingData"]);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionTotalPoint=(int)(tmpVal/Bass3Define.MissionRankingSortNum);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionTotalClearNum=(int)(tmpVal%Bass3Define.MissionRankingSortNum);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionTotalPoint=0;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mMissionTotalClearNum=0;
                        }

                        tmpVal=0;

                        if(obj.ContainsKey("VSRankingData"))
                        {
                            // VS points are the quotient by MissionRankingSortNum and VS clears
                            // the remainder, matching the key GetVSClearOwnRank builds.
                            tmpVal=Convert.ToInt64(obj["VSRankingData"]);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSTotalPoint=(int)(tmpVal/Bass3Define.MissionRankingSortNum);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSTotalClearNum=(int)(tmpVal%Bass3Define.MissionRankingSortNum);
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSTotalPoint=0;
                            Singleton<GameManager>.Instance.SelectProfile[idx].mVSTotalClearNum=0;
                        }                        

                        if(obj.ContainsKey("FishSizeRankingData"))
                        {
                            ArrayList fishSizeTmp = (System.Collections.ArrayList)obj["FishSizeRankingData"];
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList=new SaveData.PlayerData.FishSizeRanking[3];
                            for(int i=0;i<Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList.Length;++i)
                            {
                                Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i]=new SaveData.PlayerData.FishSizeRanking();
                                // The fish type is the quotient by SizeRankingNum minus one, so a
                                // quotient of 1 maps to FishType value 0; the length is the
                                // remainder in hundredths.
                                long num=Convert.ToInt64(fishSizeTmp[i]);
                                Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i].Fish=(FishManager.FishType)((int)(num/Bass3Define.SizeRankingNum)-1);//小数点以下が書かれていたらそれは切り捨てられる
                                Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i].FishLength=(num-((num/Bass3Define.SizeRankingNum)*Bass3Define.SizeRankingNum))/100f;
                            }
                        }
                        else
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList=new SaveData.PlayerData.FishSizeRanking[3];
                            for(int i=0;i<Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList.Length;++i)
                            {
                                Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i]=new SaveData.PlayerData.FishSizeRanking();
                            }
                        }

                        if(obj.ContainsKey("FishSizeRankingDataSub"))
                        {
                            // One weight per size entry, stored in hundredths.
                            sizeWeight = new float[3]; 
                            ArrayList fishSizeTmp = (System.Collections.ArrayList)obj["FishSizeRankingDataSub"];
                            for(int i=0;i<Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList.Length;++i)
                            {
                                long num=Convert.ToInt64(fishSizeTmp[i]);
                                sizeWeight[i]=num*0.01f;
                            }
                        }

                        // Applied after the size list is rebuilt, so the fresh entries receive the
                        // weights.
                        if(sizeWeight!=null)
                        {
                            for(int i=0;i<Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList.Length;++i)
                            {
                                Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i].FishWeight=sizeWeight[i];
                            }
                        }

                        // The count advances once per written slot.
                        idx++;
                        Singleton<GameManager>.Instance.RankingCount=idx;		//ランキング件数の加算
                    }
                }
            }
            // Balances the increment made before the query.
            AddSyncConnectingCount(-1);
        });
    }	
 


    /// ----------------------------------------------------------------------------
    /// <summary>ミッションクリアランキングにおける自分の順位を取得する</summary>
    /// ----------------------------------------------------------------------------
    public void GetMissionClearOwnRank()
    {
        // 通信できる環境にあるか
        if(!IsReachableNetwork()){
            // When offline, EventPlayerRank is left unchanged and only isConnectError is set.
            isConnectError = true;
            return;
        }

        // The key is built as the profile sends MissionRankingData: total points times
        // MissionRankingSortNum plus clears.
        long tmpMissionKey = Singleton<GameManager>.Instance.GetMissionTotalPoint() * Bass3Define.MissionRankingSortNum + Singleton<GameManager>.Instance.GetMissionTotalClear();


        // No limit is set because only a count is needed. Every profile whose MissionRankingData
        // is strictly greater than the player's key is counted; equal keys are not, so tied
        // players share one rank.
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
        query.OrderByDescending("MissionRankingData");
        query.WhereGreaterThan("MissionRankingData",0);
        query.WhereGreaterThan("MissionRankingData", tmpMissionKey);

        // The callback stores count+1 in EventPlayerRank: four higher records give rank 5. On
        // failure the rank is -1, and, unlike the list fetches, no error window opens and
        // isConnectError is not set.
        AddSyncConnectingCount(1);
        query.CountAsync( (int count, NCMBException e) =>
                         {
            if(e!=null){
                Singleton<GameManager>.Instance.EventPlayerRank=-1;
            } else {
                Singleton<GameManager>.Instance.EventPlayerRank=(count+1);
            }
            AddSyncConnectingCount(-1);
        });
    }
    /// ----------------------------------------------------------------------------
    /// <summary>VSクリアランキングにおける自分の順位を取得する</summary>
    /// ----------------------------------------------------------------------------
    public void GetVSClearOwnRank()
    {
        // 通信できる環境にあるか
        if(!IsReachableNetwork()){
            isConnectError = true;
            return;
        }

        // The key is built as the profile sends VSRankingData, from the VS totals.
        long tmpVSKey = Singleton<GameManager>.Instance.GetVSTotalPoint() * Bass3Define.MissionRankingSortNum + Singleton<GameManager>.Instance.GetVSTotalClear();
        // Counts only strictly greater VSRankingData values, so the rank is one more than the
        // number of better records, and ties share a rank.
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
        query.OrderByDescending("VSRankingData");
        query.WhereGreaterThan("VSRankingData",0);
        query.WhereGreaterThan("VSRankingData", tmpVSKey);

        AddSyncConnectingCount(1);
        // -1 signals a failed count. EventPlayerRank is shared with the other own-rank methods, so
        // the last callback to finish sets it.
        query.CountAsync( (int count, NCMBException e) =>
                         {
            if(e!=null){
                Singleton<GameManager>.Instance.EventPlayerRank=-1;
            } else {
                Singleton<GameManager>.Instance.EventPlayerRank=(count+1);
            }
            AddSyncConnectingCount(-1);
        });
    }


    /// ----------------------------------------------------------------------------
    /// <summary>
    /// LMBモンスターサイズランキングを取得する
    /// </summary>
    /// ----------------------------------------------------------------------------
    public void GetLMBMonsterData(){
        // 通信できる環境にあるか
        if(!IsReachableNetwork()){
            // Offline handling matches the other fetches: only the flag is set.
            isConnectError = true;
            return;
        }

        // Unlike the mission and VS lists, no lower bound is placed on FishDataLMB; the query asks
        // for the 25 highest values with no minimum.
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
        query.Limit = 25;
        query.OrderByDescending("FishDataLMB");
        AddSyncConnectingCount(1);

        query.FindAsync ((List<NCMBObject> objList, NCMBException e0) =>
                         {
            // Reset before the error check, so a failure leaves zero rows.
            Singleton<GameManager>.Instance.RankingCount = 0;		// ランキング件数の初期化
            if(e0 != null){
                // エラー処理
                isConnectError = true;
                OpenErrorWindow(15, null);
            } else {
                isConnectError=false;
                int idx = 0;
                float[] sizeWeight=null;
                foreach(NCMBObject obj in objList) {
                    // Cleared each row, so weights come only from the current row's sub array.
                    sizeWeight = null;
            if(idx < 25)
            {
                        
                    // A missing name becomes an empty string here, whereas the mission and VS
                    // lists use null.
                    if(obj.ContainsKey("PlayerName")){
                         Singleton<GameManager>.Instance.SelectProfile[idx].mName=Convert.ToString(obj["PlayerName"]);
                    }else{
                         Singleton<GameManager>.Instance.SelectProfile[idx].mName=string.Empty;
                    }

                    if(obj.ContainsKey("Rank"))
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mRank=Convert.ToInt32(obj["Rank"]);
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mRank=-1;
                    }
                    if(obj.ContainsKey("AvatarID"))
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mAvatarID=Convert.ToInt32(obj["AvatarID"]);
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mAvatarID=0;
                    }
                    if(obj.ContainsKey("AvatarClothesID"))
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mAvatarClothes=Convert.ToInt32(obj["AvatarClothesID"]);
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mAvatarClothes=0;
                    }
                    //ランキングがデフォルトのままだったら-1
                    if(obj.ContainsKey("FishDataLMB"))
                    {
                        // Decodes the ordering column: the quotient by MatchRankingRoundOffset is
                        // the monster count and the remainder in hundredths is the max weight. As
                        // long as the weight part stays below MatchRankingRoundOffset, a higher
                        // monster count outranks any weight.
                        long tmp=Convert.ToInt64(obj["FishDataLMB"]);
                        Singleton<GameManager>.Instance.SelectProfile[idx].mLMBmaxWeight=(tmp%MatchRankingRoundOffset)*0.01f;
                        long tmp2=(tmp/MatchRankingRoundOffset);
                        Singleton<GameManager>.Instance.SelectProfile[idx].mLMBmonsterNum=(int)tmp2;
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mLMBmaxWeight=-1;
                        Singleton<GameManager>.Instance.SelectProfile[idx].mLMBmonsterNum=-1;
                    }

                    if(obj.ContainsKey("FishDataSMB"))
                    {
                        long tmp=Convert.ToInt64(obj["FishDataSMB"]);
                        Singleton<GameManager>.Instance.SelectProfile[idx].mSMBmaxWeight=(tmp%MatchRankingRoundOffset)*0.01f;
                        long tmp2=(tmp/MatchRankingRoundOffset);
                        Singleton<GameManager>.Instance.SelectProfile[idx].mSMBmonsterNum=(int)tmp2;
                    }
                    else
                    {   
                        Singleton<GameManager>.Instance.SelectProfile[idx].mSMBmaxWeight=-1;
                        Singleton<GameManager>.Instance.SelectProfile[idx].mSMBmonsterNum=-1;
                    }

                    if(obj.ContainsKey("MissionClearStarNum"))
                    {
                        // Base-1000 split, with stars below 1000 and clears above.
                        int tmp=Convert.ToInt32(obj["MissionClearStarNum"]);
                        Singleton<GameManager>.Instance.SelectProfile[idx].mMissionStarNum=tmp%1000;
                        Singleton<GameManager>.Instance.SelectProfile[idx].mMissionClearNum=tmp/1000;
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mMissionStarNum=-1;
                        Singleton<GameManager>.Instance.SelectProfile[idx].mMissionClearNum=-1;
                    }

                    if(obj.ContainsKey("VSClearStarNum"))
                    {
                        int tmp=Convert.ToInt32(obj["VSClearStarNum"]);
                        Singleton<GameManager>.Instance.SelectProfile[idx].mVSStarNum=tmp%1000;
                        Singleton<GameManager>.Instance.SelectProfile[idx].mVSClearNum=tmp/1000;
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mVSStarNum=-1;
                        Singleton<GameManager>.Instance.SelectProfile[idx].mVSClearNum=-1;
                    }

                    if(obj.ContainsKey("TournamentRank"))
                    {
                        // Ten tournament entries are required here as well.
                        ArrayList trophy = (System.Collections.ArrayList)obj["TournamentRank"];
                        for(int i=0;i<10;++i)
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mTournamentTrophyNum[i]=Convert.ToInt32(trophy[i]);
                        }
                    }
                    else
                    {
                        for(int i=0;i<10;++i)
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mTournamentTrophyNum[i]=-1;
                        }
                    }

                    // Copies the profile id only when ObjectId is not empty.
                    if(obj.ObjectId!=string.Empty)
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mProfileId=obj.ObjectId;
                    }
                    else
                    {
                        obj.ObjectId=string.Empty;
                    }
                    
                    if(obj.ContainsKey("OnlineAchievement"))
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mTournamentAllTrophyNum=Convert.ToInt32(obj["OnlineAchievement"]);
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mTournamentAllTrophyNum=-1;
                    }

                    if(obj.ContainsKey("Lv"))
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mLv=Convert.ToInt32(obj["Lv"]);
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mLv=1;
                    }

                    if(obj.ContainsKey("Exp"))
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mExp=Convert.ToInt32(obj["Exp"]);
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mExp=0;
                    }

                    // Fills the size records with the same quotient/remainder layout. This method
                    // does not read MissionRankingData or VSRankingData, so those totals in the
                    // slot keep whatever an earlier fetch wrote.
                    if(obj.ContainsKey("FishSizeRankingData"))
                    {
                        ArrayList fishSizeTmp = (System.Collections.ArrayList)obj["FishSizeRankingData"];
                        Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList=new SaveData.PlayerData.FishSizeRanking[3];
                        for(int i=0;i<Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList.Length;++i)
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i]=new SaveData.PlayerData.FishSizeRanking();
                            long num=Convert.ToInt64(fishSizeTmp[i]);
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i].Fish=(FishManager.FishType)((int)(num/Bass3Define.SizeRankingNum)-1);//小数点以下が書かれていたらそれは切り捨てられる
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i].FishLength=(num-((num/Bass3Define.SizeRankingNum)*Bass3Define.SizeRankingNum))/100f;
                        }
                    }
                    else
                    {
                        Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList=new SaveData.PlayerData.FishSizeRanking[3];
                        for(int i=0;i<Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList.Length;++i)
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i]=new SaveData.PlayerData.FishSizeRanking();
                        }
                    }	

                    // Weights for the three size entries, in hundredths.
                    if(obj.ContainsKey("FishSizeRankingDataSub"))
                    {
                        sizeWeight = new float[3]; 
                        ArrayList fishSizeTmp = (System.Collections.ArrayList)obj["FishSizeRankingDataSub"];
                        for(int i=0;i<Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList.Length;++i)
                        {
                            long num=Convert.ToInt64(fishSizeTmp[i]);
                            sizeWeight[i]=num*0.01f;
                        }
                    }

                    // Applied last, once the new size entries exist.
                    if(sizeWeight!=null)
                    {
                        for(int i=0;i<Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList.Length;++i)
                        {
                            Singleton<GameManager>.Instance.SelectProfile[idx].mSizeFishList[i].FishWeight=sizeWeight[i];
                        }
                    }
                    
                    
                    

                    // RankingCount tracks the slots filled so far.
                    idx++;
                    Singleton<GameManager>.Instance.RankingCount=idx;		//ランキング件数の加算
}
                }
            }
            // Balances the increment made before FindAsync.
            AddSyncConnectingCount(-1);
        });
    }

    /// ----------------------------------------------------------------------------
    /// <summary>
    /// LMBモンスターのランキングにおける自分の順位を取得する
    /// </summary>
    /// ----------------------------------------------------------------------------
    public void GetLMBMonsterOwnRank(){
        // 通信できる環境にあるか
        if(!IsReachableNetwork()){
            // When offline, returns before any count is requested.
            isConnectError = true;
            return;
        }
        //一時変数（記録魚＊１０のマンＫ＋記録体重＊１００）
        float tmpFishRekeyTotal = Singleton<GameManager>.Instance.monsterSizeFishing(6)*FISHDATASOAT + Singleton<GameManager>.Instance.getMaxWeight(6)*100;

        //自分の記録よりも、大きい記録は何番目にいるか？を数えます
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ProfileData");
        // Counts profiles whose FishDataLMB is strictly above the player's key, so ties are not
        // counted. In the key, a max weight of 12.34 contributes 1234, added to the monster count
        // scaled by FISHDATASOAT.
        query.OrderByDescending("FishDataLMB");
        query.WhereGreaterThan("FishDataLMB",tmpFishRekeyTotal);


        // Stores the rank as count+1, or -1 on failure, in the shared EventPlayerRank.
        AddSyncConnectingCount(1);
        query.CountAsync( (int count, NCMBException e) =>
                         {
            if(e!=null){
                Singleton<GameManager>.Instance.EventPlayerRank=-1;
            } else {
                        Singleton<GameManager>.Instance.EventPlayerRank=(count+1);
            }
            AddSyncConnectingCount(-1);
        });
    }




}
