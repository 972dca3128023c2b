/*
 * Keeps the clothes shop rows (or face rows, with m_IsFace) in step with the save data and runs
 * the purchase flow. ClothesPurchaseGUIUpdate runs on each enable and after each change. It sets
 * each row's price and picks which button shows from the purchased, equipped and try-on state.
 * Pressing buy stores the row in mDialogIndex and opens the confirm dialog. Confirming charges
 * coins, marks the item as bought and equips it through Equip, which saves and redraws.
 */
using UnityEngine;

/// <summary>
/// 服の売り場。一行に一着(m_Content の子 "Clothes00"～、それぞれ "Price" と "TryonButton"・"PurchaseButton"・
/// "UseButton"・"Equip")。行のボタンは ClothesPurchaseButtonIndex が受けてここを呼ぶ。
/// 行は「装備中」「使う(買ってある)」「試着」のどれかで、試着中の買っていない服は「買う」になる。
/// 買う時は確認の窓を出し、コインが足りれば引いて買い、そのまま着る。
/// 顔の売り場も同じ作り(m_IsFace: 行は "Face00"～、行のボタンは FacePurchaseButtonIndex)。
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
	[SerializeField] private bool m_IsFace;						// 顔の売り場か

	/// <summary>
	/// This is the row chosen in the confirm dialog. PressPurchaseButton reads it, so
	/// PressedPurchaseButton must run first.
	/// </summary>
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
		int tryon = m_IsFace ? Singleton<ShopGUIManager>.Instance.TryonFace : Singleton<ShopGUIManager>.Instance.TryonClothes;
		for (int i = 0; i < (m_IsFace ? Bass3Define.FaceTypeNum : Bass3Define.ClothesTypeNum); i++)
		{
			// Rows are found by name; for example, index 3 looks for Clothes03 or Face03. A
			// missing row is skipped.
			Transform row = m_Content.Find((m_IsFace ? "Face" : "Clothes") + i.ToString("D2"));
			if (row == null)
			{
				continue;
			}
			bool purchased = Purchased(i);
			bool equip = (m_IsFace ? player.getEquipFace() : player.getEquipClothes()) == i;
			row.Find("Price").GetComponent<tk2dTextMesh>().text = Price(i).ToString();
			row.Find("Price").gameObject.SetActive(!purchased);
			row.Find("Equip").gameObject.SetActive(equip);
			row.Find("UseButton").gameObject.SetActive(purchased && !equip);
			// An item not yet bought shows Buy only while it is the one being tried on, and Try on
			// otherwise. A bought item shows Use unless it is already equipped.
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
		// Icon names use three digits; for example, index 3 gives icon_character_body003 for
		// clothes.
		m_DialogIcon.SetSprite((m_IsFace ? "icon_character" : "icon_character_body") + index.ToString("D3"));
		m_DialogPrice.text = Price(index).ToString();
		m_PurchaseDialog.SetActive(true);
	}

	// 使う(行のボタン): 買ってある服を装備して着る
	public void PressedUseButton(int index)
	{
		// Use only equips items already bought; presses for other items are ignored.
		if (!Purchased(index))
		{
			return;
		}
		Equip(index);
	}

	private void Equip(int index)
	{
		if (m_IsFace)
		{
			Singleton<GameManager>.Instance.PlayerData.setEquipFace(index);
			// The try-on index is set to the equipped item so the outfit shown and the rows agree.
			Singleton<ShopGUIManager>.Instance.TryonFace = index;
		}
		else
		{
			Singleton<GameManager>.Instance.PlayerData.setEquipClothes(index);
			Singleton<ShopGUIManager>.Instance.TryonClothes = index;
		}
		// Flags the profile for upload, redraws the player's outfit, saves locally, then refreshes
		// the rows.
		Singleton<GameManager>.Instance.PlayerData.IsProfileUpdateConnect = true;
		Singleton<PlayerManager>.Instance.ChangeDressTexture(false);
		Singleton<GameManager>.Instance.Save();
		ClothesPurchaseGUIUpdate();
	}

	// 確認の窓の「買う」(ボタン)。足りなければコイン不足の窓
	private void PressPurchaseButton()
	{
		int price = Price(mDialogIndex);
		m_PurchaseDialog.SetActive(false);
		// The price is read before the dialog closes. Coins are taken first, then the bought flag
		// is set, then Equip saves both.
		if (Singleton<GameManager>.Instance.PlayerMoney >= price)
		{
			Singleton<GameManager>.Instance.AddPlayerMoney(-price);
			if (m_IsFace)
			{
				Singleton<GameManager>.Instance.PlayerData.setFacePurchasedFlag(mDialogIndex, true);
			}
			else
			{
				Singleton<GameManager>.Instance.PlayerData.setClothesPurchased(mDialogIndex);
			}
			Equip(mDialogIndex);
			m_PurchaseEndDialog.SetActive(true);
			Singleton<SoundManager>.Instance.PlaySE("seButton");
			GoogleAnalyticsV3.instance.LogEvent("BuyItem", (m_IsFace ? "Face_" : "Clothes_") + mDialogIndex.ToString(), "Label", 0);
			Singleton<GameManager>.Instance.SetCloudData_SaveConnect();
		}
		else
		{
			m_CoinShortageGUI.SetActive(true);
			Singleton<SoundManager>.Instance.PlaySE("seCancel");
		}
	}

	private int Price(int index)
	{
		// Prices come from the shop table's array, indexed by the same number as the rows.
		return (m_IsFace ? m_ShopInfoTbl.getShopInfo().facePrice : m_ShopInfoTbl.getShopInfo().clothesPrice)[index];
	}

	private bool Purchased(int index)
	{
		SaveData.PlayerData player = Singleton<GameManager>.Instance.PlayerData;
		return m_IsFace ? player.getFacePurchased(index) : player.getClothesPurchased(index);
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
