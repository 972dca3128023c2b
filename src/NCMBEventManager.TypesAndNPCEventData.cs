/*
 * Declares the shared enums and sort struct of the NCMB event manager, plus two methods that talk
 * to the NCMB backend. UpdateNPCEventData queries the ten NPC rows of a tournament table chosen
 * from EventCourseDay plus an offset. It rebuilds each row whose stored round is not the current
 * one: it simulates a catch from the course's NPC table, scores it by the tournament condition,
 * and writes the row back. CheckConnectNifty sends a one-row query to set or clear isConnectError.
 * Both methods raise the shared sync-connection counter before each async call and lower it in
 * that call's callback, so the counter settles only after every query and save has answered.
 */
#region 参照名前空間
using System;
using System.Collections.Generic;
using UnityEngine;
using NCMB;
#endregion//参照名前空間

//============================================================================
//
// NiftyCloudMobileBackend設定  Ver1.2
//
//============================================================================

//============================================================================
// クラス
//============================================================================
public partial class NCMBEventManager : Singleton<NCMBEventManager>
{
    #region Enum宣言
    // このスクリプトで扱うEnum宣言

    /// <summary>
    /// データ移行タイプ
    /// </summary>
    public enum DATAMIGRATION_TYPE
    {
        FAST,			//未実行の状態
        SUCCESS,		//データ移行に成功したかどうか
        ERROR,		    //データ移行エラー
        PASSWORD_ERROR, //データ移行 検索キー間違い
        ID_ERROR,	    //データ移行 ID間違い
        CONNECT_ERROR,  //データ移行 通信エラー不明な通信エラー
    };
    /// <summary>
    /// サーバー環境選択タイプ
    /// </summary>
    public enum AccessPointServer
    {
        Developer,		//DevTest       検証
        Debug,		    //Debug
        Release,		//本番
    };
    /// <summary>
    /// 送信チェック
    /// </summary>
    public enum SEND_CHECK_NUM
    {
        PROFILE,		// プロファイルの送信
        EVENT,		    // イベントランキングの送信
        TOURNAMENT,     // トーナメントランキングの送信
        FISH_DATA,	    // 魚情報の送信
        /// <summary>
        /// num is 4, the count of the members above it, since PROFILE starts at 0.
        /// </summary>
        num,		// 項目数
    }
    //受信エラー
    public enum RECEIVE_ERROR
    {
        RECEIVE_ERROR_TOURNAMENT,
        RECEIVE_ERROR_TOURNAMENT_GAME_END_RANKING,
        RECEIVE_ERROR_TOURNAMENT_RANKING,
    }
    /// <summary>
    /// 取得用ニフティ時刻の変数
    /// </summary>
    public enum GET_NIFTY_STATE
    {
        NON,        // 取得なし
        GET_NOW,    // 取得中
        SUCCESS_TIME,// 取得成功
        FAILURE_TIME,// 取得失敗
        NOT_CONNECTED_NETWORK,// ネットワークにつながっていない
    }
    /// <summary>
    /// エラー時の処理タイプ番号　※マルチ（ユーザーにどのエラーなのかを表示するため。）
    /// </summary>
    public enum ERROR_TYPE
    {
        CONNECT,            // 接続状況が悪いので、タイトル画面に戻ってからやり直してください。
        DAYS_UPDATE,        // 受信：通知
        EVENT_END,          // 受信：プロフィール送信強制開始(イベント)
        CONNECT_RETRY,      // やり直し
        CONNECT_RETRY2,     // やり直し
        UPDATE1,            // 受信：通知
        UPDATE2,            // 受信：通知
        CONNECT_RETRY_FINAL_GET_TIME,// 送信：ニフティ鯖から時間取得時に失敗しました。
        CONNECT_RETRY_FINAL_SEND,// 送信：プロフィール
        TOURNAMENT_END_FINAL,// 送信：プロフィール送信強制開始(トーナメント)
        MAINTENANCE,// 受信：メンテ
        CONNECT_RERTY_FINAL_RANK,
        TOURNAMENT_SEND_RETRY,
        /// <summary>
        /// Values are fixed from here on. TOURNAMENT_SEND_RETRY is 12, so 13 and 15 have no member,
        /// and the members after OFFLINE_UPGREAD run from 17 to 24. Casting 13 or 15 to this enum
        /// gives an unnamed value.
        /// </summary>
        EVENT_END_FINAL = 14,
        OFFLINE_UPGREAD = 16,            // オフラインサーバー アップグレード
        OFFLINE_UPGREAD_NO_NETWORK, // オフラインサーバー アップグレード 　ネットがない時
        OFFLINE_NETWORK_ERROR,      // オフラインサーバー 　送信：ネットワークがない時エラー表示
        ABSENT_PROFILE_DATA,       // プロファイルデータが欠損
        /// <summary>
        /// These three share names with the RECEIVE_ERROR members but have the values 20 to 22
        /// instead of 0 to 2. An int cast between the two enums therefore does not carry a name
        /// across.
        /// </summary>
        RECEIVE_ERROR_TOURNAMENT, // 受信中にエラー発生 
        RECEIVE_ERROR_TOURNAMENT_GAME_END_RANKING, // 受信中にエラー発生  
        RECEIVE_ERROR_TOURNAMENT_RANKING, // 受信中にエラー発生
        END_GAME,                   // 強制終了 ※エラー時以外で使う
        RECEIVE_ERROR_EVENT, // 受信中にエラー発生
    }
    #endregion //Enum宣言

    #region 構造体
    /// <summary>
    /// トーナメントのソート用データ
    /// </summary>
    public struct TournamentSortData
    {
        /// <summary>
        /// Weight and length hold the values scaled by 100 that UpdateNPCEventData builds, or -1
        /// for a slot with no catch. sortFishKind is the fish kind cast to int.
        /// </summary>
        public int sortWeight;
        public int sortLength;
        public int sortFishKind;
    }
    #endregion //構造体

    /// <summary>
    /// Sends one query per NPC number, 1 to 10, and returns before any reply arrives; all the work
    /// happens in the callbacks. A found row is regenerated only when its stored round differs from
    /// the current tournament's round. Every found row is saved back either way. Failures only set
    /// isConnectError; nothing here clears it.
    /// </summary>
    public void UpdateNPCEventData(int index)
    {

        //******************************************************
        // 通信関連
        //******************************************************
        // ネットワーク接続チェック
        if (!IsReachableNetwork())
        {
            // The error flag is set with no request counted, so a caller that waits on the sync
            // counter sees no pending work and an error.
            isConnectError = true;
            return;
        }

        //コースインデックス
        int courseIndex = (EventCourseDay + index) % Bass3Define.TournamentNum;

        //コース周回数
        int round = (EventCourseDay + index) / Bass3Define.TournamentNum;

        //テーブル番号
        int number = (EventCourseDay + index) % Bass3Define.TournamentNum;

        // The NPC catch data comes from the course at courseIndex, which follows index. The
        // scoring below uses lastEventCourseDay, which follows TournamentIndex instead.
        TournamentNpcDataTbl npcData = Singleton<GameManager>.Instance.GetTournamentNpcDataTbl(courseIndex);

        // Each NPC gets its own query, so up to ten requests can be in flight at once, each
        // matching one NPCNum.
        for (int i = 0; i < 10; i++)
        {
            string tableName = "TournamentData" + number;//テーブル名
            NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(tableName);

            query.WhereEqualTo("NPCNum", i + 1);

            // Raised before FindAsync and lowered at the end of its callback, whether the query
            // failed or not.
            AddSyncConnectingCount(1);
            query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
            {
                if (e != null)
                {
                    //取得失敗
                    isConnectError = true;
                }
                else
                {
                    foreach (NCMBObject obj1 in objList)
                    {
                        //順位
                        long sort = Convert.ToInt64(obj1["sort"]);
                        // NPC番号
                        int npcNum = Convert.ToInt32(obj1["NPCNum"]);
                        // 配列番号
                        int npcNumArry = npcNum - 1;

                        //コース周回
                        int oldRound = (int)(sort / Bass3Define.FishNumIndexSort);
                        // The stored sort packs a round and a score: the quotient by
                        // FishNumIndexSort is the round and the remainder is the score. For
                        // example, with FishNumIndexSort 1000000 and sort 2000345, oldRound is 2
                        // and the score is 345.
                        sort = sort % Bass3Define.FishNumIndexSort;
                        sort = sort + round * Bass3Define.FishNumIndexSort;

                        long playSort = 0;//順位

                        int lastEventCourseDay = (EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex) % Bass3Define.TournamentNum;
                        // This round comes from EventCourseDay + TournamentIndex, not + index. A
                        // row already tagged with this round keeps its data and is only saved
                        // again.
                        int lastEventCourseRound = (EventCourseDay + Singleton<GameManager>.Instance.TournamentIndex) / Bass3Define.TournamentNum;

                        // 周回目の初回ならデータを送信できる。
                        if (oldRound != lastEventCourseRound)
                        {
                            // 釣りをする時間
                            int[] playDataTime = new int[Bass3Define.ReplayDataNum];
                            //釣った魚の種類
                            int[] playDataFishKind = new int[Bass3Define.ReplayDataNum];
                            //釣った魚の重さ 
                            int[] playDataWeight = new int[Bass3Define.ReplayDataNum];
                            //釣った魚の大きさ 
                            int[] playDataLength = new int[Bass3Define.ReplayDataNum];
                            //デバック用 
                            int[] DebugRangeWeight = new int[Bass3Define.ReplayDataNum];
                            //デバック用
                            int[] DebugRangeLength = new int[Bass3Define.ReplayDataNum];
                            //上位の重さ格納用
                            int[] keeperSizeArray = new int[3];
                            //シャッフル用の配列
                            int[] m_TimeIndexRead_Random = new int[20];

                            // シャッフル用配列の初期値
                            for (int time = 0; time < Bass3Define.ReplayDataNum; time++)
                            {
                                // Starts as the identity order. The shuffle below mixes only its
                                // first activeCount entries, and the catch slots later read the
                                // NPC fish data through it.
                                m_TimeIndexRead_Random[time] = time;
                            }

                            //空データ（魚の重さが-1）チェック
                            int activeCount = 0;

                            for (int time = 0; time < Bass3Define.ReplayDataNum; time++)
                            {

                                // Counts the NPC fish entries whose weight is not -1. The break
                                // comes before the increment, so activeCount stops at exactly
                                // NpcFishingTimeIndexMaxX. That cap keeps the count within the
                                // number of fishing-time slots copied below.
                                if (npcData.getTournamentNpcData(npcNumArry).mTournamentNpcFishData[time].playDataWeight != -1)
                                {
                                    // ループ数を超えない限り繰り返し
                                    if (activeCount >= Bass3Define.NpcFishingTimeIndexMaxX) { break; }
                                    activeCount++;
                                }
                            }
                            //減算フラグがあれば半々の確率で一匹減らす
                            if (npcData.getTournamentNpcData(npcNumArry).mSubFishNumFlag)
                            {
                                // The int Range(0, 100) returns 0 to 99, so per < 50 is a 50%
                                // chance.
                                int per = UnityEngine.Random.Range(0, 100);
                                if (per < 50)
                                {
                                    // This can take a count of 0 down to -1, which the clamp below
                                    // puts back to 0.
                                    activeCount--;
                                }
                            }
                            //数がマイナスならゼロとする
                            if (activeCount <= 0) { activeCount = 0; }
                            //シャッフル
                            if (activeCount > 1)
                            {
                                // Swaps each of the first activeCount entries with a random one
                                // from the same range, so only those indices are reordered. For
                                // example, activeCount 3 permutes {0,1,2} and leaves index 3
                                // onward in place.
                                for (int time = 0; time < activeCount; time++)
                                {
                                    int temp = m_TimeIndexRead_Random[time];
                                    int randId = UnityEngine.Random.Range(0, activeCount);
                                    m_TimeIndexRead_Random[time] = m_TimeIndexRead_Random[randId];
                                    m_TimeIndexRead_Random[randId] = temp;
                                }
                            }

                            //ソート用データ
                            List<TournamentSortData> replayData = new List<TournamentSortData>();
                            // A value-type buffer reused in every pass; each Add copies its
                            // current fields into the list.
                            TournamentSortData temp1;
                            //魚の重さ管理用
                            List<int> tempWeight = new List<int>();

                            int addTime = 0;
                            int addLength = 0;
                            int addWeight = 0;
                            for (int time = 0; time < Bass3Define.ReplayDataNum; time++)
                            {
                                // -1 marks a slot with no catch. Slots from activeCount on keep
                                // it, and the slots below activeCount receive fishing times.
                                playDataTime[time] = -1;
                            }

                            //魚の判定時間順を選出
                            if (activeCount != 0)
                            {
                                int[] npcRandom = new int[activeCount];
                                int[] npcFishingTime = new int[Bass3Define.NpcFishingTimeIndexMaxX];
                                //仮で作る
                                for (int time = 0; time < Bass3Define.NpcFishingTimeIndexMaxX; time++)
                                {
                                    // Copies this NPC's row of candidate fishing times from
                                    // NpcFishingTime, with the row chosen by GameManager for this
                                    // NPC index.
                                    npcFishingTime[time] = Bass3Define.NpcFishingTime[Singleton<GameManager>.Instance.NpcFishingTimeIndex(npcNumArry), time];
                                }
                                //シャッフル
                                for (int time = 0; time < Bass3Define.NpcFishingTimeIndexMaxX; time++)
                                {
                                    int temp = npcFishingTime[time];
                                    // Swap-shuffles the whole row. The first activeCount values
                                    // are then taken, giving activeCount randomly picked
                                    // positions.
                                    int randId = UnityEngine.Random.Range(0, npcFishingTime.Length);
                                    npcFishingTime[time] = npcFishingTime[randId];
                                    npcFishingTime[randId] = temp;
                                }
                                //必要分を抽出
                                for (int time = 0; time < activeCount; time++)
                                {
                                    npcRandom[time] = npcFishingTime[time];

                                }
                                //釣り時間順にソート
                                if (activeCount != 1)
                                {
                                    // An ascending sort makes catch times rise with the slot
                                    // index. For example, picked times {40, 12, 25} become {12,
                                    // 25, 40}.
                                    Array.Sort(npcRandom);
                                }

                                //データにセット
                                for (int time = 0; time < activeCount; time++)
                                {
                                    playDataTime[time] = npcRandom[time];

                                }
                            }
                            //誤差計算用の乱数
                            float baseRate = 0.0f;
                            float weightRate = 0.0f;
                            float lengthRate = 0.0f;
                            //釣れた時間分抽出したデータをセットする
                            for (int time = 0; time < Bass3Define.ReplayDataNum; time++)
                            {
                                //変数初期化
                                addTime = playDataTime[time];
                                // Slots without a catch (time -1) keep both offsets at 0.
                                addLength = 0;
                                addWeight = 0;
                                // baseRate is uniform in 0 to 1. weightRate and lengthRate stay
                                // within ±0.1 of it, so the weight and length offsets move
                                // together. For example, baseRate = 0.5 gives weightRate between
                                // 0.4 and 0.6. The results can fall as low as -0.1 or as high as 1.1.
                                baseRate = UnityEngine.Random.Range(0.0f, 1.0f);
                                weightRate = baseRate + ((0.2f * UnityEngine.Random.Range(0.0f, 1.0f)) - 0.1f);
                                lengthRate = baseRate + ((0.2f * UnityEngine.Random.Range(0.0f, 1.0f)) - 0.1f);
                                //魚分の誤差をランダム
                                if (addTime > 0)
                                {
                                    // Fish data is read through the shuffled index, so slot time
                                    // uses NPC entry m_TimeIndexRead_Random[time], not entry time.
                                    // A zero range leaves the stored value exact.
                                    if (npcData.getTournamentNpcData(npcNumArry).mTournamentNpcFishData[m_TimeIndexRead_Random[time]].weightRange != 0)
                                    {
                                        // The offset is scaled by 100 to match the stored ×100
                                        // values. For example, weightRange 2 with weightRate 0.55
                                        // gives 110, and a base weight of 15 then becomes 1610.
                                        addWeight = (int)(npcData.getTournamentNpcData(npcNumArry).mTournamentNpcFishData[m_TimeIndexRead_Random[time]].weightRange * 100 * weightRate);
                                    }
                                    else
                                    {
                                        addWeight = 0;
                                    }

                                    if (npcData.getTournamentNpcData(npcNumArry).mTournamentNpcFishData[m_TimeIndexRead_Random[time]].lengthRange != 0)
                                    {
                                        // Uses the same scaling as the weight offset, but with its
                                        // own lengthRate.
                                        addLength = (int)(npcData.getTournamentNpcData(npcNumArry).mTournamentNpcFishData[m_TimeIndexRead_Random[time]].lengthRange * 100 * lengthRate);
                                    }
                                    else
                                    {
                                        addLength = 0;
                                    }
                                }
                                //魚の種類を代入
                                playDataFishKind[time] = (int)npcData.getTournamentNpcData(npcNumArry).mTournamentNpcFishData[m_TimeIndexRead_Random[time]].playDataFishKind;
                                //魚を釣れていたら
                                if (addTime > 0)
                                {
                                    //魚の重さに幅を代入
                                    playDataWeight[time] = npcData.getTournamentNpcData(npcNumArry).mTournamentNpcFishData[m_TimeIndexRead_Random[time]].playDataWeight * 100 + addWeight;
                                    playDataLength[time] = npcData.getTournamentNpcData(npcNumArry).mTournamentNpcFishData[m_TimeIndexRead_Random[time]].playDataLength * 100 + addLength;
                                }
                                else
                                {
                                    // A weight and length of -1 mark no catch, matching the -1
                                    // time. An empty slot can therefore never meet a positive
                                    // keeper size below.
                                    playDataWeight[time] = -1;
                                    playDataLength[time] = -1;
                                }
                                // Keeps the random offsets on their own; they are also written to
                                // the server row below.
                                DebugRangeWeight[time] = addWeight;
                                DebugRangeLength[time] = addLength;

                                if (addTime > 0)
                                {
                                    // These equal this slot's playDataWeight and playDataLength.
                                    // They are kept with the kind in one struct so the MaxLength
                                    // case can reorder all three together.
                                    temp1.sortWeight = npcData.getTournamentNpcData(npcNumArry).mTournamentNpcFishData[m_TimeIndexRead_Random[time]].playDataWeight * 100 + addWeight;
                                    temp1.sortLength = npcData.getTournamentNpcData(npcNumArry).mTournamentNpcFishData[m_TimeIndexRead_Random[time]].playDataLength * 100 + addLength;
                                }
                                else
                                {
                                    temp1.sortWeight = -1;
                                    temp1.sortLength = -1;
                                }
                                temp1.sortFishKind = (int)npcData.getTournamentNpcData(npcNumArry).mTournamentNpcFishData[m_TimeIndexRead_Random[time]].playDataFishKind;
                                replayData.Add(temp1);
                            }

                            // The current tournament's course sets the scoring condition, the
                            // target fish kinds and the keeper size in cm.
                            TournamentDataTbl.TournamentData courceDate = Singleton<GameManager>.Instance.GetTournamentDataTbl(lastEventCourseDay);
                            int fishNum = 0;//ターゲット数
                            int fishWeight = 0;//魚の重さ
                            int fishLength = 0;//魚の長さ
                            // sortAdd puts the current round in the high part of the score.
                            // Dividing by FishNumIndexSort, as done above, reads the round back
                            // out.
                            float keeperSize = 0.0f;
                            //順位に加算する周回分
                            long sortAdd = (lastEventCourseRound * Bass3Define.FishNumIndexSort);
                            //キーパーサイズの設定
                            keeperSize = courceDate.KeeperSize_cm;

                            //順位設定
                            switch (courceDate.condition)
                            {
                                // A keeper is a slot of a target kind, or of any kind when
                                // target[0] is Any, whose length (the scaled value times 0.01
                                // gives cm) is at least keeperSize. The score is the keeper count
                                // times FishNum plus the heaviest keeper's weight. For example, 3
                                // keepers with a heaviest of 1610 and FishNum 100000 give 301610
                                // plus sortAdd.
                                case GameManager.TournamentConditionType.FishNum:
                                    for (int time = 0; time < Bass3Define.ReplayDataNum; time++)
                                    {
                                        bool isCheck = false;

                                        for (int j = 0; j < courceDate.target.Length; j++)
                                        {
                                            // target needs at least one entry, because target[0]
                                            // is read right after this loop.
                                            if (courceDate.target[j] == (FishManager.FishType)playDataFishKind[time])
                                            {
                                                isCheck = true;
                                                break;
                                            }
                                        }
                                        //条件
                                        if (courceDate.target[0] == FishManager.FishType.Any)
                                        {
                                            //魚種別
                                            float fishSize1 = ((float)(replayData[time].sortLength) * 0.01f);
                                            //魚
                                            if (fishSize1 >= keeperSize)
                                            {
                                                fishNum++;
                                                if (playDataWeight[time] >= fishWeight)
                                                {
                                                    fishWeight = playDataWeight[time];
                                                }
                                            }
                                        }
                                        else if (isCheck)
                                        {//魚種別
                                            float fishSize1 = ((float)(replayData[time].sortLength) * 0.01f);
                                            //魚
                                            if (fishSize1 >= keeperSize)
                                            {

                                                fishNum++;
                                                if (playDataWeight[time] >= fishWeight)
                                                {
                                                    fishWeight = playDataWeight[time];
                                                }
                                            }
                                        }
                                    }
                                    //順位への代入
                                    playSort = sortAdd + (fishNum * Bass3Define.FishNum) + fishWeight;

                                    break;
                                // Collects the weights of all keepers, sorts them in descending
                                // order and adds up at most the top three. For example, keepers
                                // 1610, 900, 1200 and 500 give 1610 + 1200 + 900 = 3710. The
                                // keeper count itself does not enter this score.
                                case GameManager.TournamentConditionType.TotalWeight:
                                    //魚読み込み
                                    for (int time = 0; time < 3; time++)
                                    {
                                        // The zeros matter: with fewer than three keepers the
                                        // unfilled slots are still summed below and must add
                                        // nothing.
                                        keeperSizeArray[time] = 0;
                                    }
                                    //キーパー読み込み
                                    for (int time = 0; time < Bass3Define.ReplayDataNum; time++)
                                    {
                                        bool isCheck = false;

                                        for (int j = 0; j < courceDate.target.Length; j++)
                                        {
                                            if (courceDate.target[j] == (FishManager.FishType)replayData[time].sortFishKind)
                                            {
                                                isCheck = true;
                                                break;
                                            }
                                        }
                                        //条件
                                        if (courceDate.target[0] == FishManager.FishType.Any)
                                        {
                                            //魚種別
                                            float fishSize1 = ((float)(replayData[time].sortLength) * 0.01f);
                                            //魚
                                            if (fishSize1 >= keeperSize)
                                            {
                                                //魚の大きさを仮格納
                                                tempWeight.Add(replayData[time].sortWeight);
                                            }
                                        }
                                        else if (isCheck)
                                        {//魚種別
                                            float fishSize1 = ((float)(replayData[time].sortLength) * 0.01f);
                                            //魚
                                            if (fishSize1 >= keeperSize)
                                            {
                                                //魚の大きさを仮格納
                                                tempWeight.Add(replayData[time].sortWeight);
                                            }
                                        }
                                    }
                                    //魚の大きさをソートする
                                    tempWeight.Sort(); //昇順にソート
                                    // Sort followed by Reverse gives descending order, so index 0
                                    // holds the heaviest keeper.
                                    tempWeight.Reverse(); //降順にソート
                                    //格納したものをキーパーサイズ格納用に持ち越し
                                    for (int time = 0; time < tempWeight.Count; time++)
                                    {
                                        //魚格納カウント増加
                                        fishNum++;

                                        //キーパー位上位3件をトーナメントランキングエントリーでの判定用として格納している。
                                        keeperSizeArray[time] = tempWeight[time];

                                        //魚をトップ3の3件として格納したらもう他は読み込まないようにする
                                        if (fishNum >= 3)
                                        {
                                            // Stopping at three keeps writes within
                                            // keeperSizeArray, which has three entries.
                                            break;
                                        }
                                    }
                                    //最後に魚の大きさを集計して足算する
                                    for (int time = 0; time < 3; time++)
                                    {
                                        fishWeight += keeperSizeArray[time];
                                    }
                                    //順位への代入
                                    sortAdd = (lastEventCourseRound * Bass3Define.FishNumIndexSort);
                                    playSort = sortAdd + fishWeight;
                                    break;
                                // Reorders replayData with SortFishLength and then reverses it.
                                // The scan takes the first slot in that order that is a target
                                // kind, or any kind when target[0] is Any, and that is strictly
                                // longer than keeperSize (a strict test, unlike the other cases).
                                // The break ends the scan at that slot.
                                case GameManager.TournamentConditionType.MaxLength:
                                    //魚読み込み 
                                    replayData.Sort(SortFishLength);
                                    replayData.Reverse();
                                    for (int time = 0; time < Bass3Define.ReplayDataNum; time++)
                                    {
                                        bool isCheck = false;

                                        for (int j = 0; j < courceDate.target.Length; j++)
                                        {
                                            if (courceDate.target[j] == (FishManager.FishType)replayData[time].sortFishKind)
                                            {
                                                isCheck = true;
                                                break;
                                            }
                                        }
                                        //条件
                                        if (courceDate.target[0] == FishManager.FishType.Any)
                                        {
                                            //魚種別
                                            float fishSize1 = ((float)(replayData[time].sortLength) * 0.01f);
                                            //魚
                                            if (fishSize1 > keeperSize)
                                            {
                                                //一番大きい魚の大きさを求める
                                                if (fishLength < replayData[time].sortLength)
                                                {
                                                    fishLength = replayData[time].sortLength;
                                                    fishWeight = replayData[time].sortWeight;
                                                }
                                                break;
                                            }
                                        }
                                        else if (isCheck)
                                        {//魚種別
                                            float fishSize1 = ((float)(replayData[time].sortLength) * 0.01f);
                                            //魚
                                            if (fishSize1 > keeperSize)
                                            {
                                                //一番大きい魚の大きさを求める
                                                if (fishLength < replayData[time].sortLength)
                                                {
                                                    fishLength = replayData[time].sortLength;
                                                    fishWeight = replayData[time].sortWeight;
                                                }
                                                break;
                                            }
                                        }

                                    }
                                    // Length takes the FishNum multiplier and weight breaks ties.
                                    // For example, length 4520 and weight 1610 with FishNum 100000
                                    // give 452001610 plus the round part. With no keeper, only the
                                    // round part remains. A condition not handled here leaves
                                    // playSort at 0.
                                    playSort = (lastEventCourseRound * Bass3Define.FishNumIndexSort) + (fishLength * Bass3Define.FishNum) + (fishWeight);
                                    break;
                            }

                            // リセットナンバー
                            int resetNum = UnityEngine.Random.Range(0, 10);
                            // NPCデータを再取得
                            TournamentNpcDataTbl npcData1 = Singleton<GameManager>.Instance.GetTournamentNpcDataTbl(resetNum);

                            // Name and avatar come from a randomly chosen NPC table (Range(0, 10)
                            // gives 0 to 9) at the same NPC index. The displayed identity can
                            // change on each regeneration, while the catch still comes from the
                            // course's table.
                            obj1["PlayerName"] = npcData1.getTournamentNpcData(npcNumArry).mPlayerName;
                            obj1["avatarFace"] = npcData1.getTournamentNpcData(npcNumArry).mAvatarFace;
                            obj1["avatarBody"] = npcData1.getTournamentNpcData(npcNumArry).mAvatarBody;
                            obj1["avatarBoat"] = npcData1.getTournamentNpcData(npcNumArry).mAvatarBoat;
                            // The arrays hold ReplayDataNum slots each and are written as array
                            // fields, with -1 in every slot without a catch.
                            obj1["playDataTime"] = playDataTime;
                            obj1["playDataFishKind"] = playDataFishKind;
                            obj1["playDataWeight"] = playDataWeight;
                            obj1["playDataLength"] = playDataLength;
                            obj1["DebugRangeWeight"] = DebugRangeWeight;
                            obj1["DebugRangeLength"] = DebugRangeLength;
                            //総順位
                            obj1["sort"] = playSort;
                        }

                        // Each found row gets its own save and its own counter increment, which
                        // the save callback undoes whether the save succeeded or not.
                        AddSyncConnectingCount(1);//同期接続数加算
                        //ランキングデータを更新
                        obj1.SaveAsync((NCMBException e1) =>
                        {
                            if (e1 != null)
                            {
                                //保存失敗
                                isConnectError = true;
                            }
                            AddSyncConnectingCount(-1);//同期接続数減算
                        });
                    }
                }
                // By this point the row loop has only started the saves, so the counter stays
                // raised until those saves answer too.
                AddSyncConnectingCount(-1);//同期接続数減算
            });
        }
    }

    /// <summary>
    /// Sends a one-row query to the time-manager class named by TimeManager_ClassName_Google on
    /// Android, or by TimeManager_ClassName_Amazon on any other platform. The result arrives in the
    /// callback, so callers must wait on the sync counter before reading isConnectError.
    /// </summary>
    public void CheckConnectNifty()
    {
        //ネットに繋がってないなら終了
        if (!IsReachableNetwork())
        {
            isConnectError = true;
            return;
        }

        // A null eventManagerId counts as a connection error, and no query is sent.
        if (eventManagerId != null)
        {
            //サーバー上に時間を持ってるか調査（調査先はAndroidかそれ以外かで異なる）
            NCMBQuery<NCMBObject> query;
            if (Application.platform == RuntimePlatform.Android)
            {
                query = new NCMBQuery<NCMBObject>(TimeManager_ClassName_Google);
            }
            else
            {
                query = new NCMBQuery<NCMBObject>(TimeManager_ClassName_Amazon);
            }
            //トップ1を絞る
            query.Limit = 1;
            AddSyncConnectingCount(1);//同期接続数加算
            // Any reply without an exception counts as success, even one with no rows.
            query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
            {
                if (e != null)
                {
                    //取得失敗
                    isConnectError = true;
                }
                else
                {
                    // This is the only place in this file that clears isConnectError.
                    isConnectError = false;
                    foreach (NCMBObject obj in objList)
                    {
                        // Found rows are only logged; their contents are not read.
                        Debug.Log("EventManager発見.登録");
                    }
                }
                AddSyncConnectingCount(-1);//同期接続数減算
            });
        }
        else
        {
            isConnectError = true;
        }
    }
}
