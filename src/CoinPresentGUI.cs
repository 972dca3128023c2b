/*
 * Shows and pays out pending coin gifts. The amount is the sum of the broadcast gift and the
 * personal gift, counting each only while its flag is still set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// お金譲渡GUI。サーバーの一括配布(AllCoinPresent)か個人あて(PersonCoinPresent)の値が前と変わると、
/// メインメニュー(GameGUIManager)が一度だけ開く。受け取るとその枚数のコインを渡し(保存される)、閉じる。
/// </summary>
public class CoinPresentGUI : MonoBehaviour
{
	[SerializeField] private Text m_CoinNum;	// 受け取る枚数

	void OnEnable()
	{
		m_CoinNum.text = PresentCoin().ToString();
	}

	// 受け取っていない配布の合計
	private int PresentCoin()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		return (gm.AllCoinPresentFlag ? gm.PlayerData.AllCoinPresent : 0) + (gm.PersonCoinPresentFlag ? gm.PlayerData.PersonCoinPresent : 0);
	}

	// 受け取る(ボタン)
	private void ReceiveCoinPresent()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		gm.AddPlayerMoney(PresentCoin());
		// Both flags are cleared after paying so the same gifts are not counted again.
		gm.AllCoinPresentFlag = false;
		gm.PersonCoinPresentFlag = false;
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		gameObject.SetActive(false);
	}
}
