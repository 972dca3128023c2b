/*
 * Lets the player back up the save under a newly made ID and password, or restore a backed-up save
 * by typing them in. Each of the two buttons sets a pending flag and starts a request on
 * NCMBEventManager. Update waits until that manager reports no connection in progress, then clears
 * the flag and opens the success window or the error window according to the result flags. The
 * input fields store the trimmed text that ReceiveDataTakeover sends.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// データ引き継ぎGUI(オプションから開く。GameGUIManager の mDataTakeoverBase)。
/// 引き継ぎIDとパスワードを発行してセーブをサーバーに預け(SetDataMigrationData、済むと発行済みの窓
/// mDataTakeoverSaveEnd に表示)、入力したIDとパスワードで預けたセーブを引き取る(GetDataMigrationData)。
/// 閉じるとオプションに戻る。
/// </summary>
public class DataTakeoverGUI : MonoBehaviour
{
	private const string IdChars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
	private const string PasswordChars = "abcdefghijkmnpqrstuvwxyz23456789";

	[SerializeField] private GameObject m_OptionGUI;
	[SerializeField] private GameObject m_SaveEndGUI;		// 発行済み(IDとパスワード)
	[SerializeField] private Text m_IdText;
	[SerializeField] private Text m_PasswordText;
	[SerializeField] private GameObject m_ReceiveEndGUI;	// 引き継ぎ完了
	[SerializeField] private GameObject m_ErrorGUI;			// 通信エラー・IDかパスワードの間違い

	private string mInputId = string.Empty;
	private string mInputPassword = string.Empty;
	private bool mIsIssue;		// 発行の通信待ち
	private bool mIsReceive;	// 引き取りの通信待ち

	void Update()
	{
		// While any request is still running, the pending flags stay set and no result window
		// opens.
		if (Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() != 0)
		{
			return;
		}
		if (mIsIssue)
		{
			mIsIssue = false;
			(Singleton<GameManager>.Instance.NiftyCloudData.DataTakeoverFlag ? m_SaveEndGUI : m_ErrorGUI).SetActive(true);
		}
		if (mIsReceive)
		{
			mIsReceive = false;
			// A restore counts as done only when the manager's migration type is SUCCESS; any
			// other value opens the error window.
			bool success = Singleton<NCMBEventManager>.Instance.DataMigrationType == NCMBEventManager.DATAMIGRATION_TYPE.SUCCESS;
			(success ? m_ReceiveEndGUI : m_ErrorGUI).SetActive(true);
		}
	}

	// 発行(ボタン): 新しいIDとパスワードで今のセーブを預ける
	private void IssueDataTakeover()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		m_IdText.text = NewCode(IdChars, 10);
		m_PasswordText.text = NewCode(PasswordChars, 8);
		mIsIssue = true;
		Singleton<NCMBEventManager>.Instance.SetDataMigrationData(m_IdText.text, m_PasswordText.text);
	}

	// IDとパスワードの入力欄(ソフトキーボードの確定)
	public void EndEditId(string text)
	{
		// Null becomes empty and surrounding whitespace is dropped, so the stored ID never starts
		// or ends with a space.
		mInputId = (text ?? string.Empty).Trim();
	}

	public void EndEditPassword(string text)
	{
		mInputPassword = (text ?? string.Empty).Trim();
	}

	// 引き取る(ボタン): 入力したIDとパスワードで預けたセーブにする
	private void ReceiveDataTakeover()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mIsReceive = true;
		Singleton<NCMBEventManager>.Instance.GetDataMigrationData(mInputId, mInputPassword);
	}

	// 結果の窓を閉じる(ボタン)
	private void CloseResult()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		m_SaveEndGUI.SetActive(false);
		m_ReceiveEndGUI.SetActive(false);
		m_ErrorGUI.SetActive(false);
	}

	// 閉じる(ボタン): オプションに戻る
	private void CloseDataTakeover()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		gameObject.SetActive(false);
		m_OptionGUI.SetActive(true);
	}

	private static string NewCode(string chars, int length)
	{
		char[] code = new char[length];
		for (int i = 0; i < length; i++)
		{
			// Random.Range with int bounds excludes the upper bound, so each index lies between 0
			// and chars.Length - 1. With 32 characters per set, a 10-character ID has 32^10
			// possible values.
			code[i] = chars[Random.Range(0, chars.Length)];
		}
		return new string(code);
	}
}
