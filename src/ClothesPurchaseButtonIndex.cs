/*
 * Relays try-on, purchase and use presses for one clothes slot, identified by m_ClothesIndex, to
 * ClothesPurchaseGUI. A press is ignored when the pointer moved vertically by at least the scroll
 * margin since the mouse went down, so a scroll drag is not taken as a tap.
 */
using UnityEngine;

// 服選択の購入ボタンにスクリプト設置
public class ClothesPurchaseButtonIndex : MonoBehaviour
{
	private Vector3 m_InitPushPos;

	[SerializeField]
	private int m_ClothesIndex;

	[SerializeField]
	private ClothesPurchaseGUI m_ClothesPurchaseGUI;
	
	void Update()
	{
		// クリックし始めの位置を取る
		if(Input.GetMouseButtonDown(0))
		{
			// Recorded each time the left button goes down; the press handlers compare the current
			// Y against it.
			m_InitPushPos = Input.mousePosition;
		}
	}
	
	private void PressedTryonButton()
	{
		// スクロール中の場合はボタンを押したとしない
		if(Mathf.Abs(Input.mousePosition.y - m_InitPushPos.y) >= Singleton<GameManager>.Instance.getScrollViewPosMargin())
		{
			return;
		}
		
		Singleton<ShopGUIManager>.Instance.TryonClothes = m_ClothesIndex;	// 試着した服のIndex
        Singleton<PlayerManager>.Instance.ChangeDressTexture(true);	// GUI用の試着した服を着る
		m_ClothesPurchaseGUI.PressedTryonButton(m_ClothesIndex);	// 試着した服のボタンに切り替え
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}
	
	private void PressedPurchaseButton()
	{
		// スクロール中の場合はボタンを押したとしない
		if(Mathf.Abs(Input.mousePosition.y - m_InitPushPos.y) >= Singleton<GameManager>.Instance.getScrollViewPosMargin())
		{
			return;
		}
		
		m_ClothesPurchaseGUI.PressedPurchaseButton(m_ClothesIndex);	// 購入ダイアログ起動
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		
	}
	
	private void PressedUseButton()
	{
		// スクロール中の場合はボタンを押したとしない
		if(Mathf.Abs(Input.mousePosition.y - m_InitPushPos.y) >= Singleton<GameManager>.Instance.getScrollViewPosMargin())
		{
			return;
		}
		
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		m_ClothesPurchaseGUI.PressedUseButton(m_ClothesIndex);
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		
	}
}
