/*
 * Opens the purchase window for the item row set on this button in the inspector, then plays the
 * button sound.
 */
using UnityEngine;

// アイテム選択の購入ボタンにスクリプト設置(押すとその行のアイテムの購入パネルを開く)
public class ItemPurchaseButtonIndex : MonoBehaviour
{
	[SerializeField]
	private int m_ItemIndex;

	[SerializeField]
	private PurchaseWindowGUI m_PurchaseWindowGUI;

	private void PressedPurchaseButton()
	{
		m_PurchaseWindowGUI.OpenPurchaseWindow(m_ItemIndex);
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}
}
