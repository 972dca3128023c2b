/*
 * Button handlers for one face row in the shop. Each one passes this row's face index to the
 * shared purchase window and plays the button sound. Try-on also stores the index on the shop
 * manager and re-textures the player before the window is told.
 */
using UnityEngine;

// 顔選択の行のボタンにスクリプト設置(服の行の ClothesPurchaseButtonIndex と同じく、顔の売り場の窓を呼ぶ)
public class FacePurchaseButtonIndex : MonoBehaviour
{
	[SerializeField]
	private int m_FaceIndex;

	[SerializeField]
	private ClothesPurchaseGUI m_FacePurchaseGUI;

	private void PressedTryonButton()
	{
		Singleton<ShopGUIManager>.Instance.TryonFace = m_FaceIndex;	// 試着した顔のIndex
		Singleton<PlayerManager>.Instance.ChangeDressTexture(true);	// GUI用の試着した顔にする
		m_FacePurchaseGUI.PressedTryonButton(m_FaceIndex);
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}

	private void PressedPurchaseButton()
	{
		m_FacePurchaseGUI.PressedPurchaseButton(m_FaceIndex);	// 購入ダイアログ起動
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}

	private void PressedUseButton()
	{
		m_FacePurchaseGUI.PressedUseButton(m_FaceIndex);
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}
}
