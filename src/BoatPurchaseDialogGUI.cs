/*
 * Fills and runs the purchase confirmation dialog for one boat. SettingDialogGUI loads the name,
 * price, icon and stat bars for an index and stores that index in mCurrentIndex.
 * PressPurchaseButton later reads mCurrentIndex, so SettingDialogGUI must run before the dialog is
 * shown. A purchase either deducts the price, marks the boat owned and equipped, refreshes
 * BoatPurchaseGUI and opens the end dialog, or opens the coin shortage window; both paths hide
 * this dialog. LateUpdate keeps each right bar segment scaled inversely to its main bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoatPurchaseDialogGUI : MonoBehaviour {

	int mCurrentIndex = 0;
	
	[SerializeField]
	private BoatPurchaseGUI m_BoatPurchaseGUI;

	[SerializeField]
	private ShopInfoTbl m_ShopInfoTbl;
	[SerializeField]
	private AutoTextSetter m_BoatName;
	[SerializeField]
	private tk2dSprite m_BoatIcon;
	[SerializeField]
	private GameObject m_SpeedBarMain;
	[SerializeField]
	private GameObject m_SpeedBarRight;
	[SerializeField]
	private GameObject m_AccelBarMain;
	[SerializeField]
	private GameObject m_AccelBarRight;
	[SerializeField]
	private Text m_Price;
	[SerializeField]
	private GameObject m_PurchaseEndDialog;
	[SerializeField]
	private GameObject m_CoinShortageGUI;

	[SerializeField]
	private tk2dSprite m_PurchaseEndDialogBoatIcon;
	[SerializeField]
	private AutoTextSetter m_PurchaseEndDialogBoatName;
	[SerializeField]
	private GameObject m_SteeringBarMain;
	[SerializeField]
	private GameObject m_SteeringBarRight;
		
	/// <summary>
	/// Plays the cancel sound and hides the dialog without touching money, ownership or the
	/// equipped boat.
	/// </summary>
	private void CloaseBoatPurchseDialog()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The index is zero-padded to two digits, so 3 gives "shop/boat_name_03" and "boat_icon03";
	/// the price and the three bar scales come from the same index in the shop tables.
	/// </summary>
	public void SettingDialogGUI(int index)
	{
		m_BoatName.setTextFileName("shop/boat_name_" + index.ToString("D2"), 0);
		m_Price.text = m_ShopInfoTbl.getShopInfo().boatPrice[index].ToString();
		m_BoatIcon.SetSprite("boat_icon"+index.ToString("D2"));
		m_SpeedBarMain.transform.localScale = new Vector3(m_ShopInfoTbl.getShopInfo().speedParamScale[index], 1.0f, 1.0f);
		m_AccelBarMain.transform.localScale = new Vector3(m_ShopInfoTbl.getShopInfo().accelParamScale[index], 1.0f, 1.0f);
		m_SteeringBarMain.transform.localScale = new Vector3(m_ShopInfoTbl.getShopInfo().steeringParamScale[index], 1.0f, 1.0f);

		mCurrentIndex = index;
	}

	private void PressPurchaseButton()
	{
		// 所持金が購入金額以上かチェック
		if(Singleton<GameManager>.Instance.PlayerMoney >= m_ShopInfoTbl.getShopInfo().boatPrice[mCurrentIndex])
		{
			// 所持金から購入金額をマイナス
			Singleton<GameManager>.Instance.AddPlayerMoney(-m_ShopInfoTbl.getShopInfo().boatPrice[mCurrentIndex]);
			// ボート情報を購入済みに変更
			Singleton<GameManager>.Instance.PlayerData.setBoatPurchased((BoatManager.BoatType)mCurrentIndex);
			// ボートをたった今買ったボートに変更
			Singleton<GameManager>.Instance.PlayerData.setEquipBoat((BoatManager.BoatType)mCurrentIndex);
			
			// Runs after setEquipBoat so the list shows the new boat as equipped; the end dialog
			// below reads getEquipBoat, which now equals mCurrentIndex.
			m_BoatPurchaseGUI.BoatPurchaseGUIUpdate();

			m_PurchaseEndDialogBoatIcon.SetSprite("boat_icon"+((int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat()).ToString("D2"));
			m_PurchaseEndDialogBoatName.setTextFileName("shop/boat_name_" + ((int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat()).ToString("D2"), 0);
			
			m_PurchaseEndDialog.SetActive(true);
			// Saves only after money, ownership and equipment have all changed.
			Singleton<GameManager>.Instance.Save();
			
			Singleton<SoundManager>.Instance.PlaySE("seButton");

			//Analytics
			GoogleAnalyticsV3.instance.LogEvent("BuyItem", "Boat_" + (int)Singleton<GameManager>.Instance.PlayerData.getEquipBoat(), "Label", 0);
            Singleton<GameManager>.Instance.SetCloudData_SaveConnect();
		}
		else
		{
			m_CoinShortageGUI.SetActive(true);
			Singleton<SoundManager>.Instance.PlaySE("seCancel");
		}
		// Reached on both paths, so the confirmation dialog closes whether or not the purchase
		// succeeded.
		this.gameObject.SetActive(false);
	}

	void LateUpdate()
	{
		// Reciprocal of the main bar's X scale: a main scale of 0.5 gives the right bar 2.0, so
		// the product of the two stays 1.
		float SpeedScale = 1.0f / m_SpeedBarMain.transform.localScale.x;
		float AccelScale = 1.0f / m_AccelBarMain.transform.localScale.x;
		float SteeringScale = 1.0f / m_SteeringBarMain.transform.localScale.x;
		m_SpeedBarRight.transform.localScale = new Vector3(SpeedScale, 1.0f, 1.0f);
		m_AccelBarRight.transform.localScale = new Vector3(AccelScale, 1.0f, 1.0f);
		m_SteeringBarRight.transform.localScale = new Vector3(SteeringScale, 1.0f, 1.0f);
	}
}
