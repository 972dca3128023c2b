using UnityEngine;

/// <summary>
/// 服の売り場。一行に一着(m_Content の子 "Clothes00"～、それぞれ "Price" と "TryonButton"・"PurchaseButton"・
/// "UseButton"・"Equip")。行のボタンは ClothesPurchaseButtonIndex が受けてここを呼ぶ。
/// 行は「装備中」「使う(買ってある)」「試着」のどれかで、試着中の買っていない服は「買う」になる。
/// 買う時は確認の窓を出し、コインが足りれば引いて買い、そのまま着る。
/// </summary>
public class ClothesPurchaseGUI : MonoBehaviour
{
	[SerializeField] private ShopInfoTbl m_ShopInfoTbl;
	[SerializeField] private Transform m_Content;
	[SerializeField] private GameObject m_PurchaseDialog;		// 購入の確認
	[SerializeField] private tk2dSprite m_DialogIcon;
	[SerializeField] private tk2dTextMesh m_DialogPrice;
	[SerializeField] private GameObject m_PurchaseEndDialog;
	[SerializeField] private GameObject m_CoinShortageGUI;

	private int mDialogIndex = -1;

	void OnEnable()
	{
		ClothesPurchaseGUIUpdate();
	}

	/// <summary>
	/// 各行の値段とボタンを今の持ち物・装備・試着に合わせる。
	/// </summary>
	private void ClothesPurchaseGUIUpdate()
	{
		SaveData.PlayerData player = Singleton<GameManager>.Instance.PlayerData;
		int tryon = Singleton<ShopGUIManager>.Instance.TryonClothes;
		for (int i = 0; i < Bass3Define.ClothesTypeNum; i++)
		{
			Transform row = m_Content.Find("Clothes" + i.ToString("D2"));
			if (row == null)
			{
				continue;
			}
			bool purchased = player.getClothesPurchased(i);
			bool equip = player.getEquipClothes() == i;
			row.Find("Price").GetComponent<tk2dTextMesh>().text = m_ShopInfoTbl.getShopInfo().clothesPrice[i].ToString();
			row.Find("Price").gameObject.SetActive(!purchased);
			row.Find("Equip").gameObject.SetActive(equip);
			row.Find("UseButton").gameObject.SetActive(purchased && !equip);
			row.Find("PurchaseButton").gameObject.SetActive(!purchased && tryon == i);
			row.Find("TryonButton").gameObject.SetActive(!purchased && tryon != i);
		}
	}

	// 試着(行のボタン)。着替えは ClothesPurchaseButtonIndex が済ませている
	public void PressedTryonButton(int index)
	{
		ClothesPurchaseGUIUpdate();
	}

	// 買う(行のボタン): 確認の窓
	public void PressedPurchaseButton(int index)
	{
		mDialogIndex = index;
		m_DialogIcon.SetSprite("icon_character_body" + index.ToString("D3"));
		m_DialogPrice.text = m_ShopInfoTbl.getShopInfo().clothesPrice[index].ToString();
		m_PurchaseDialog.SetActive(true);
	}

	// 使う(行のボタン): 買ってある服を装備して着る
	public void PressedUseButton(int index)
	{
		if (!Singleton<GameManager>.Instance.PlayerData.getClothesPurchased(index))
		{
			return;
		}
		Equip(index);
	}

	private void Equip(int index)
	{
		Singleton<GameManager>.Instance.PlayerData.setEquipClothes(index);
		Singleton<GameManager>.Instance.PlayerData.IsProfileUpdateConnect = true;
		Singleton<ShopGUIManager>.Instance.TryonClothes = index;
		Singleton<PlayerManager>.Instance.ChangeDressTexture(false);
		Singleton<GameManager>.Instance.Save();
		ClothesPurchaseGUIUpdate();
	}

	// 確認の窓の「買う」(ボタン)。足りなければコイン不足の窓
	private void PressPurchaseButton()
	{
		int price = m_ShopInfoTbl.getShopInfo().clothesPrice[mDialogIndex];
		m_PurchaseDialog.SetActive(false);
		if (Singleton<GameManager>.Instance.PlayerMoney >= price)
		{
			Singleton<GameManager>.Instance.AddPlayerMoney(-price);
			Singleton<GameManager>.Instance.PlayerData.setClothesPurchased(mDialogIndex);
			Equip(mDialogIndex);
			m_PurchaseEndDialog.SetActive(true);
			Singleton<SoundManager>.Instance.PlaySE("seButton");
			GoogleAnalyticsV3.instance.LogEvent("BuyItem", "Clothes_" + mDialogIndex.ToString(), "Label", 0);
			Singleton<GameManager>.Instance.SetCloudData_SaveConnect();
		}
		else
		{
			m_CoinShortageGUI.SetActive(true);
			Singleton<SoundManager>.Instance.PlaySE("seCancel");
		}
	}

	// 確認の窓の「やめる」(ボタン)
	private void ClosePurchaseDialog()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		m_PurchaseDialog.SetActive(false);
	}

	private void ClosePurchaseEndDialog()
	{
		m_PurchaseEndDialog.SetActive(false);
	}
}
