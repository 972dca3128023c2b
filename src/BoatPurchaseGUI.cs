/*
 * Drives the shop's six-boat list, where each row shows one of these: a price with a coin icon, a
 * test-drive, purchase or equip button, or an equipped marker. The choice comes from the player's
 * saved boat data. BoatPurchaseGUIUpdate rebuilds every row's state and button textures; it runs
 * on enable, after equipping, and from the purchase dialog after a buy. Test drive swaps the boat
 * textures and turns that row's button into a purchase button, which opens BoatPurchaseDialogGUI
 * for the index. OnEnable also restores the list's scroll position.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoatPurchaseGUI : MonoBehaviour {
	[SerializeField]
	private ShopInfoTbl m_ShopInfoTbl;
	
	[SerializeField]
	private Text[] m_BoatPriceText;
	[SerializeField]
	private GameObject[] m_CoinIcon;
	
	[SerializeField]
	private BoatPurchaseDialogGUI m_PurchaseDialogGUI;
	[SerializeField]
	private GameObject m_PurchaseEndDialogGUI;
	
	[SerializeField]
	private GameObject[] m_PlayerEquip = new GameObject[6];
	[SerializeField]
	private GameObject[] m_EquipButton = new GameObject[6];
	[SerializeField]
	private GameObject[] m_TestDriveButton = new GameObject[6];
	[SerializeField]
	private GameObject[] m_PurchaseButton = new GameObject[6];

	[SerializeField]
	private RawImage[] m_PurchaseButtonRawImage = new RawImage[6];
	[SerializeField]
	private RawImage[] m_TestDriveRawImage = new RawImage[6];
	[SerializeField]
	private RawImage[] m_EquipRawImage = new RawImage[6];
	[SerializeField]
	private RawImage[] m_PlayerEquipRawImage = new RawImage[6];

	[SerializeField] private Texture[] m_PurchaseButtonTexture;
	[SerializeField] private Texture[] m_TestDriveTexture;
	[SerializeField] private Texture[] m_EquipTexture;
	[SerializeField] private Texture[] m_PlayerEquipTexture;

	[SerializeField]
	private RectTransform m_Content;

	void Awake()
	{
		// Every price text needs a matching boatPrice entry; prices are written once here, not on
		// later refreshes.
		for(int i=0; i<m_BoatPriceText.Length; i++)
		{
			m_BoatPriceText[i].text = m_ShopInfoTbl.getShopInfo().boatPrice[i].ToString();
		}
	}
	
	void OnEnable()
	{
		BoatPurchaseGUIUpdate();

		// スクロールの位置
		float magnification = Screen.height / Bass3Define.OriginalHeight;

		// キーとなるIndex
		int targetIndex = 0;
		// スクロールバーの値
		float scrollBarValue = 0.0f;

		
		// ショップからの遷移の場合
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Shop)
		{
			targetIndex = Singleton<ShopGUIManager>.Instance.CurrentShopIndex;
			// A stored position below zero means none has been saved, which is handled below.
			scrollBarValue = Singleton<GameManager>.Instance.GetShopScrollBarPosY(targetIndex);
		}
		// ショップ以外の遷移
		else if(Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Shop)
		{
			targetIndex = Singleton<GameManager>.Instance.SettingViewNum;
			scrollBarValue = Singleton<GameManager>.Instance.GetSettingScrollBarPosY(targetIndex);
		}

		// スクロールバーに初期化データがない場合
		if(scrollBarValue < 0.0f)
		{
			// 装備艇によってスクロールバーの高さを変える
			if(Singleton<GameManager>.Instance.PlayerData.getEquipBoat() == BoatManager.BoatType.Boat05)
			{
				// For Boat05 the offset is fixed at four rows rather than taken from the boat's
				// own index.
				m_Content.SetLocalPositionY(174.0f * magnification * 4.0f);
			}
			else
			{
				// One row is 174 units times magnification; with magnification 1 and equipped boat
				// 2 the content moves to Y = 348.
				m_Content.SetLocalPositionY(174.0f * magnification * (int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat());	// 行のIndexにマスの高さをかける
			}
		}
		// 初期化データがある場合
		else
		{
			m_Content.SetLocalPositionY(scrollBarValue);
		}
	}

	void Update()
	{
	}

	public void BoatPurchaseGUIUpdate()
	{
		// Hides every marker and button first so each row ends up in exactly one state below;
		// purchase buttons stay hidden and are shown only by PressedTestdriveButton.
		for(int i = 0; i < 6; i++)
		{
			SetActivePlayerEquip( i, false);
			SetActiveEquipButton( i, false);
			SetActiveTestDriveButton( i, false);
			SetActivePurchaseButton( i, false);
		}
		
		for(int i = 0; i < 6; i++)
		{
			// Equipped takes precedence over ownership; unowned rows show the price and test
			// drive, owned ones the equip button.
			if((int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat()==i)
			{
				SetActiveCoinGUI(i, false);
				SetActivePlayerEquip( i, true);
			}
			else if(Singleton<GameManager>.Instance.PlayerData.getBoatPurchased((BoatManager.BoatType)i)==false)
			{
				SetActiveCoinGUI(i, true);
				SetActiveTestDriveButton( i, true);
			}
			else if(Singleton<GameManager>.Instance.PlayerData.getBoatPurchased((BoatManager.BoatType)i)==true)
			{
				SetActiveCoinGUI(i, false);
				SetActiveEquipButton( i, true);
			}

			// Japanese uses the Jp texture index for all four images; any other language uses the
			// En index.
			if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
			{
				m_PurchaseButtonRawImage[i].texture = m_PurchaseButtonTexture[Bass3Define.Jp_Texture_Index];	// 購入ボタン
				m_TestDriveRawImage[i].texture      = m_TestDriveTexture     [Bass3Define.Jp_Texture_Index];	// 試乗ボタン
				m_EquipRawImage[i].texture          = m_EquipTexture         [Bass3Define.Jp_Texture_Index];	// 装備ボタン
				m_PlayerEquipRawImage[i].texture    = m_PlayerEquipTexture   [Bass3Define.Jp_Texture_Index];	// 装備中
			}

			else
			{
				m_PurchaseButtonRawImage[i].texture = m_PurchaseButtonTexture[Bass3Define.En_Texture_Index];	// 購入ボタン
				m_TestDriveRawImage[i].texture      = m_TestDriveTexture     [Bass3Define.En_Texture_Index];	// 試乗ボタン
				m_EquipRawImage[i].texture          = m_EquipTexture         [Bass3Define.En_Texture_Index];	// 装備ボタン
				m_PlayerEquipRawImage[i].texture    = m_PlayerEquipTexture   [Bass3Define.En_Texture_Index];	// 装備中
			}			
		}
	}
	
	private void SetActiveCoinGUI(int index, bool isActive)
	{
		m_CoinIcon[index].SetActive(isActive);
		m_BoatPriceText[index].gameObject.SetActive(isActive);
	}
	
	/// <summary>
	/// Any row currently showing its purchase button reverts to test drive, so after this call only
	/// the chosen row shows one.
	/// </summary>
	public void PressedTestdriveButton(int index)
	{
		for(int i = 0; i < 6; i++)
		{
			// プレビュー中の艇を探す
			if(m_PurchaseButton[i].activeSelf)
			{
				// プレビュー中の艇を試乗に
				SetActiveTestDriveButton(i, true);
				// プレビュー中の艇で表示を止める
				SetActivePurchaseButton(i, false);
			}
		}

		// 試乗してる艇をプレビュー中に
		SetActivePurchaseButton(index, true);
		// 試乗してる艇の試乗ボタンを消す
		SetActiveTestDriveButton(index, false);
				
		// Applies the chosen boat's look to the player boat and, when NPCManager exists, to NPC 0,
		// without changing the equipped boat.
		Singleton<BoatManager>.Instance.setBoatTextureChange((BoatManager.BoatType)index);
		// NPCのボート
		if (Singleton<NPCManager>.IsAlive)
		{
			Singleton<NPCManager>.Instance.setBoatTextureChange(0, (BoatManager.BoatType)index);
		}
	}
	
	public void PressedPurchaseButton(int index)
	{
		// The dialog is filled before being activated, so its stored index is set by the time
		// purchase is pressed.
		m_PurchaseDialogGUI.SettingDialogGUI(index);
		m_PurchaseDialogGUI.gameObject.SetActive(true);
	}

	public void PressedEquipButton(int index)
	{
		// Sets and shows the boat, rebuilds the rows so the equipped marker moves, then saves.
		Singleton<GameManager>.Instance.PlayerData.setEquipBoat( (BoatManager.BoatType)index );
		Singleton<BoatManager>.Instance.setBoatTextureChange((BoatManager.BoatType)index);
		// NPCのボート
		if (Singleton<NPCManager>.IsAlive)
		{
			Singleton<NPCManager>.Instance.setBoatTextureChange(0, (BoatManager.BoatType)index);
		}
		
		BoatPurchaseGUIUpdate();
		Singleton<GameManager>.Instance.Save();
	}

	private void CloseBoatPurchaseEndDialog()
	{
		m_PurchaseEndDialogGUI.SetActive(false);
	}
	
	private void SetActivePlayerEquip(int index, bool isActive)
	{
		m_PlayerEquip[index].SetActive(isActive);
	}
	
	private void SetActiveEquipButton(int index, bool isActive)
	{
		m_EquipButton[index].SetActive(isActive);
	}
	
	private void SetActiveTestDriveButton(int index, bool isActive)
	{
		m_TestDriveButton[index].SetActive(isActive);
	}
	
	private void SetActivePurchaseButton(int index, bool isActive)
	{
		m_PurchaseButton[index].SetActive(isActive);
	}
}
