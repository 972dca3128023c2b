/*
 * A singleton kept across scenes that counts replay rows per hole on the NCMB backend at start and
 * runs a receive loop from Update. Hole counts are fetched one hole at a time: each CountAsync
 * callback starts the next query, from hole 0 through 17. ReceiveUpdate runs only while
 * isReceveingFlg is set. It steps recevedDataCount using NCMBCommon's receiving and error state
 * until ReadReplayDataMaxNum items are done. Start also creates an Android Java helper object and
 * calls it.
 */
using UnityEngine;
using NCMB;

//============================================================================
// 通信データ管理 Ver1.0
//============================================================================
//============================================================================
// クラス
//============================================================================
public class NCMBReplayDataManager : Singleton<NCMBReplayDataManager>
{
    // ネットワークチェック用
    [SerializeField]
    public static readonly bool ReplaySendFlg = true;
    [SerializeField]
    public static readonly bool ReplayReceiveFlg = true;

    // 受信完了フラグ
    bool isReceveingFlg = false;
    // 送信完了フラグ
    bool isSendingFlg = false;

    private static readonly int ReadReplayDataMaxNum = 2;

    // 受信中のホール番号
    int receveingHoleNo = -1;

    // 現在受診中のデータ数
    int recevedDataCount = 0;

    // 現在取得したリプレイデータ数
    int holeReplayReadCount = 0;

    AndroidJavaObject ncmbHelper;

    #region プロパティ

    /// <summary>
    /// 全てのリプレイデータ受信完了フラグ
    /// </summary>
    public bool IsReceveingFlg { get { return this.isReceveingFlg; } }
   /// <summary>
    /// 送信完了フラグ
    /// </summary> 
    public bool IsSendingFlg { get { return this.isSendingFlg; } }

    /// <summary>
    /// リプレイデータ受信数
    /// </summary>
    public int GetRecevedDataCount { get { return this.recevedDataCount; } }

    #endregion

    //============================================================================
    // システム関数
    //============================================================================
    void Awake()
    {
        // 重複したインスタンスは破棄する
        if (Singleton<NCMBReplayDataManager>.Instance == this)
        {
            // Only the instance that Singleton returns survives scene loads; any other copy
            // destroys itself.
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        InitHoleReplayCount();

        // ncmbHelper初期化
        ncmbHelper = GetAndroidJavaObject();

        // Calls the Java helper's ReceiveData with a fixed file name as soon as the helper exists.
        ncmbHelper.Call("ReceiveData", "Course0_Hole16_PM0_0_0201_1458.bytes");
    }

    /// <summary>
    /// ホールごとのTotal分リプレイデータの数を取得し、初期化
    /// </summary>
    void InitHoleReplayCount()
    {
        // 数を数えるために、0で開始
        holeReplayReadCount = 0;

        // The counter starts at 0 and advances only inside the callbacks, so the per-hole requests
        // run one after another.
        RecursiveReadHoleReplayCount();
    }

    /// <summary>
    /// ホール0～17分、再帰呼びして、総数を取得
    /// </summary>
    void RecursiveReadHoleReplayCount()
    {
        // ネットワークに繋がってない場合は終わり
        if (!NCMBCommon.IsReachableNetwork())
        {
            return;
        }

        // 全ホール分読み込んだら終わり
        if (holeReplayReadCount > 17)
        {
            return;
        }

        // The callback moves on to the next hole whether or not the count succeeded. That gives at
        // most 18 requests, for holes 0 to 17, and a failed reachability check stops the chain
        // early.
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("HoleReplayParams");
        query.WhereEqualTo("HoleNo", holeReplayReadCount);

        // ホールごとの総数を取得
        query.CountAsync((count, e) =>
        {
            // 次の実行処理
            holeReplayReadCount++;
            RecursiveReadHoleReplayCount();
        });
    }

    void Update()
    {
        // 受信がされている場合は実行
        //		  （現在、ボタンを押したときに動作している仕様）
        if (isReceveingFlg)
        {
            ReceiveUpdate();
        }
    }

    void ReceiveUpdate()
    {
        //-----------------------------------------------
        //
        // リプレイ受信
        //
        //-----------------------------------------------

        // データ受信数が最大以上になった場合 かつ 受信中でない場合
        if (recevedDataCount >= ReadReplayDataMaxNum && !NCMBCommon.IsReceiving())
        {
            // 受信完了をCT処理に報告
            isReceveingFlg = false;
            // Receiving finishes only when the count has reached ReadReplayDataMaxNum, which is 2,
            // and no receive is still in progress, so the last transfer can complete.
            return;
        }


        // エラーが発生した場合
        if (NCMBCommon.IsError())
        {
            // エラー情報をクリア
            // 受信完了をCT処理に報告
            isReceveingFlg = false;
            NCMBCommon.ResetErrorInfo();
            // After an error, receiving stops and the failed item is taken back out of
            // recevedDataCount.
            recevedDataCount--;
            return;
        }

        // 受信中でない場合、次のデータ呼び出し開始
        if (!NCMBCommon.IsReceiving())
        {
            // 投げる
            recevedDataCount++;
        }

    }

    
    public AndroidJavaObject GetAndroidJavaObject()
    {
        // Creates the helper once and caches it in ncmbHelper; later calls return the same object.
        if (ncmbHelper == null)
        {
            ncmbHelper = new AndroidJavaObject("com.ncmb.helper.NcmbHelper");
            if (ncmbHelper == null)
            {
                Debug.LogError("ncmbHelperの作成に失敗しました！");
                return null;
            }
        }
        return ncmbHelper;
    }
}
