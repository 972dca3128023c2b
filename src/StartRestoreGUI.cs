/*
 * Runs the purchase-restore dialog. Enabling it shows Yes and No with the prompt text. Yes sets
 * GameManager.isRestore, asks the network event manager to check the connection, and starts a
 * coroutine. The coroutine waits for the sync to finish, then either opens an error window and
 * clears isRestore or calls RestoreSuccess. Success and failure both swap to a lone OK button with
 * the matching text and refresh the cloud data; No and OK just close the dialog.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 復元時のGUIを操作するスクリプト
/// </summary>
public class StartRestoreGUI : Singleton<StartRestoreGUI>
{
    /// <summary>
    /// 説明用のテキスト
    /// </summary>
    [SerializeField]private AutoTextSetter mRestoreText;

    /// <summary>
    /// 「はい」ボタン
    /// </summary>
    [SerializeField]private GameObject mYesButton;
    /// <summary>
    /// 「いいえ」ボタン
    /// </summary>
    [SerializeField]private GameObject mNoButton;
    /// <summary>
    /// 「OK」ボタン
    /// </summary>
    [SerializeField]private GameObject mOkButton;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// 有効化時の処理
    /// </summary>
    void OnEnable()
    {
        // Every time the dialog opens it returns to the question state, whatever the last outcome
        // was.
        mYesButton.SetActive(true);
        mNoButton.SetActive(true);
        mOkButton.SetActive(false);

        mRestoreText.setTextFileName("common/start_restore", 0);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 「はい」ボタンを押した時の処理
    /// </summary>
    public void TouchRestoreYesButton()
    {
        Singleton <SoundManager>.Instance.PlaySE("seButton");

        // The connection check is started before the coroutine polls IsSyncConnecting, so the
        // first poll can already see the pending sync. The coroutine is started by its name
        // string, so renaming the method needs the string changed as well.
        Singleton<NCMBEventManager>.Instance.CheckConnectNifty();

        // ネットワーク状態が確認できるのを待つ
        StartCoroutine("CheckConnectNifty_RestoreYesButton");

        // 復帰フラグを立てる(リスタートさせるため)
        Singleton<GameManager>.Instance.isRestore = true;
    }
    /// <summary>
    /// 「はい」ボタンをおした時にNifty通信が出来る状態になっているかすでに課金済みであることを確認する
    /// </summary>
    System.Collections.IEnumerator CheckConnectNifty_RestoreYesButton()
    {
        // Yields one frame at a time until the sync is no longer connecting.
        while (Singleton<NCMBEventManager>.Instance.IsSyncConnecting())
        {
            yield return null;
        }

        // 通信にも課金ステータスの確認も取れていないなら
        if (Singleton<GameManager>.Instance.PlayerData.BuyUpgrade == false && Singleton<NCMBEventManager>.Instance.IsPreparedNetwork() == false)
        {
            // Error number 2 and error number 1 open different windows; any other number opens
            // none but still aborts.
            if (Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 2)
            {
                Singleton<NCMBEventManager>.Instance.OpenErrorWindow(NCMBDefineTable.ErrorNifty.WrongData_lang_net);
            }
            else if (Singleton<NCMBEventManager>.Instance.IsNetworkErrorNum == 1)
            {
                Singleton<NCMBEventManager>.Instance.OpenErrorWindow(NCMBDefineTable.ErrorNifty.Network_Not_Connect_net_Connect);
            }

            // Clearing isRestore on failure means no restart follows this attempt.
            Singleton<GameManager>.Instance.isRestore = false;

            // A player who already has the upgrade skips this block and succeeds even without a
            // network connection.
            yield break;
        }

        // Niftyに接続してたか課金済みの場合だけ復元処理を成功させる
        RestoreSuccess();
    }
    /// <summary>
    /// 「いいえ」ボタン押した時の処理
    /// </summary>
    public void TouchRestoreNoButton()
    {
        Singleton<SoundManager>.Instance.PlaySE("seCancel");

        gameObject.SetActive(false);
    }
    /// <summary>
    /// 「OK」ボタンを押した時の処理
    /// </summary>
    public void TouchRestoreOkButton()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 復元に成功した時の処理
    /// </summary>
    public void RestoreSuccess()
    {
        // Only the OK button remains, so the dialog can only be closed after the result.
        mYesButton.SetActive(false);
        mNoButton.SetActive(false);
        mOkButton.SetActive(true);

        // 成功したことを表示する
        mRestoreText.setTextFileName("common/restore_success", 0);

        // 復元を成功させたので、課金情報と復元情報の状態を最新の状態に更新する
        // セーブ・ロード用のデータを今引かれているデータに合わせる
        Singleton<GameManager>.Instance.CloudDataConnect();

    }

    /// <summary>
    /// 失敗した時のメッセージ
    /// </summary>
    public void RestoreFailure()
    {
        // Not called in this class. It also refreshes the cloud data before it shows the failure
        // text.
        mYesButton.SetActive(false);
        mNoButton.SetActive(false);
        mOkButton.SetActive(true);
        // 復元の情報を最新にしておく
        Singleton<GameManager>.Instance.CloudDataConnect();

        // 失敗したメッセージを表示する
        mRestoreText.setTextFileName("common/restore_failure", 0);
    }

}
