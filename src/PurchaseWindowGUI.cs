/*
 * Runs a coin purchase dialog that either buys a consumable item or raises a lure's level. An open
 * method fills the panel and stores the chosen index in mCurrentItemIndex, which the matching
 * press method later reads. isLureBuy is set only by the lure opener and makes PressPurchaseButton
 * return without charging, leaving that case to PressPurchaseButton_Lure. While the dialog is
 * enabled, Update refreshes the coin count and the reward button every frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 購入処理パネルの変更スクリプト
/// </summary>
public class PurchaseWindowGUI: MonoBehaviour
{
	//　現在選択されているアイテム
	private int mCurrentItemIndex;
	[SerializeField]
	private AutoTextSetter m_ItemName;
	[SerializeField]
	private AutoTextSetter m_ItemDescription;
	[SerializeField]
	private UnityEngine.UI.Text m_CoinNum;
	[SerializeField]
	private UnityEngine.UI.Text m_ItemPrice;
	[SerializeField]
	private UnityEngine.UI.Text m_PurchaseNum;
	[SerializeField]
	private tk2dSprite m_ItemIcon;
	[SerializeField]
	private tk2dSprite m_PurchaseButton;
	[SerializeField]
	private tk2dSprite m_CancelButton;

	[SerializeField]
	private UseItemWindowGUI m_UseItemWindowGUI;
	[SerializeField]
	private AppealBoosterGUI m_AppealBoosterGUI;
	[SerializeField]
	private GameObject m_CoinShortageGUI;

	[SerializeField]
	tk2dSprite m_RewardcoinButton;

	[Header("コインボタン")]
	[SerializeField]
	private tk2dSprite m_PurchaseIcon;

	/// <summary>
	/// Set by OpenPurchaseWindow_Lure and cleared by ClosePurchaseWindow and
	/// PressPurchaseButton_Lure.
	/// </summary>
	private bool isLureBuy = false;

	//--------------- Monobehaviour methods

	private void OnEnable()
	{
		if (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese) {
			m_PurchaseButton.SetSprite("button_buy_jp");
			m_CancelButton.SetSprite("button_cancel_jp");
		} else {
			m_PurchaseButton.SetSprite("button_buy_en");
			m_CancelButton.SetSprite("button_cancel_en");
		}

		if( !GameManager.Instance.PurchaseEndFlag ){
			m_PurchaseIcon.gameObject.SetActive(true);
		} else {
			m_PurchaseIcon.gameObject.SetActive(false);
		}
	}

	void Update()
	{
		UpdateInfo();
	}

	/// <summary>
	/// 購入パネルの表示を更新
	/// </summary>
	private void UpdateInfo()
	{
		// Checked every frame, so the reward coin button appears as soon as
		// AdmobRewardManager.IsLode turns true.
		if( AdmobRewardManager.Instance.IsLode )
		{
			m_RewardcoinButton.gameObject.SetActive(true);
		}else{
			m_RewardcoinButton.gameObject.SetActive(false);
		}

		// コイン数
		m_CoinNum.text = GameManager.Instance.PlayerMoney.ToString();
	}

	/// <summary>
	/// 購入パネルを開く
	/// </summary>
	/// <param name="itemIndex">Item index.</param>
	public void OpenPurchaseWindow(int itemIndex)
	{
		this.transform.gameObject.SetActive(true);
		// マスターデータ更新
		m_ItemIcon.SetSprite("item_icon" + itemIndex.ToString("D2"));
		m_ItemName.setTextFileName("common/item_name_" + itemIndex.ToString("D2"),0);
		m_ItemDescription.setTextFileName("common/item_description_" + itemIndex.ToString("D2"),0);
		m_CoinNum.text = GameManager.Instance.PlayerMoney.ToString();
		// Price and pack size come from the ItemBaseInfo entry for this index. PressPurchaseButton
		// reads the same entry, so the shown price and the charged price match.
		m_ItemPrice.text = Singleton<PlayerManager>.Instance.PlayerInfoData.ItemBaseInfo.GetValue(itemIndex).price.ToString();
		m_PurchaseNum.text = "×" + Singleton<PlayerManager>.Instance.PlayerInfoData.ItemBaseInfo.GetValue(itemIndex).purchaseNum.ToString();
		mCurrentItemIndex = itemIndex;
	}

	public void OpenPurchaseWindow_Lure( int itemIndex ){
		this.transform.gameObject.SetActive(true);
		// マスターデータ更新
		m_ItemIcon.SetSprite("lure_icon" + itemIndex.ToString("D2"));
		m_ItemName.setTextFileName("common/lure_name_" + itemIndex.ToString("D2"),0);
		m_ItemDescription.DirectSetText(string.Empty);
		m_CoinNum.text = GameManager.Instance.PlayerMoney.ToString();
		// The lure price appears as text here and as 1000 in PressPurchaseButton_Lure, so both
		// must change together.
		m_ItemPrice.text = "1000";
		m_PurchaseNum.text = string.Empty;
		isLureBuy = true;
		mCurrentItemIndex = itemIndex;
	}


	/// <summary>
	/// 購入パネルを閉じる
	/// </summary>
	public void ClosePurchaseWindow()
	{
		// Cleared so that a later item purchase is not ignored by PressPurchaseButton.
		isLureBuy = false;
		GameManager.Instance.NpcPauseFlag = true;
		StageFlow.Instance.IsTimeTimer = true;
		this.transform.gameObject.SetActive(false);
		SoundManager.Instance.PlaySE("seCancel");
	}

	/// <summary>
	/// 購入ボタン押下処理
	/// </summary>
	public void PressPurchaseButton()
	{
		// The window hides before the coin check, so on a shortage only m_CoinShortageGUI remains
		// visible.
		this.transform.gameObject.SetActive(false);

		if (isLureBuy)
		{
			return;
		}

		// アイテム購入
		var price = Singleton<PlayerManager>.Instance.PlayerInfoData.ItemBaseInfo.GetValue(mCurrentItemIndex).price;
		// With 1500 coins and a price of 1000, 500 coins remain and purchaseNum items are added
		// before the use-item window opens. With 800 coins nothing is deducted.
		if (GameManager.Instance.PlayerMoney >= price)
		{
			// コイン数を減らす
			GameManager.Instance.AddPlayerMoney(-price);
			
			// 使用回数を増やす
			GameManager.Instance.PlayerData.addItemPossessionNum(mCurrentItemIndex , Singleton<PlayerManager>.Instance.PlayerInfoData.ItemBaseInfo.GetValue(mCurrentItemIndex).purchaseNum);
			// アイテム使用ウインドウを開く
			m_UseItemWindowGUI.OpneUseItemWindow( mCurrentItemIndex );
			SoundManager.Instance.PlaySE("seButton");
		}else{
			m_CoinShortageGUI.SetActive(true);
			SoundManager.Instance.PlaySE("seCancel");
		}
	}

	public void PressPurchaseButton_Lure()
	{
		this.transform.gameObject.SetActive(false);

		var price = 1000;
		if (GameManager.Instance.PlayerMoney >= price)
		{
			// コイン数を減らす
			GameManager.Instance.AddPlayerMoney(-price);

			// ルアー強化
			GameManager.Instance.PlayerData.addLureLv( mCurrentItemIndex );
			SoundManager.Instance.PlaySE("seButton");
			// Only the lure path calls SetCloudData_SaveConnect after the change.
			GameManager.Instance.SetCloudData_SaveConnect();
		}else{
			m_CoinShortageGUI.SetActive(true);
			SoundManager.Instance.PlaySE("seCancel");
		}
		// Reset after either outcome so the next item purchase goes through PressPurchaseButton.
		isLureBuy = false;
	}

	/// <summary>
	/// コイン獲得ボタンを押したときの処理
	/// </summary>
	public void PressCoinPurchaseButton()
	{
	}

}
