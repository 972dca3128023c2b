/*
 * Opens the use-item window for this button's item row only when the player owns at least one;
 * otherwise it does nothing, not even the sound.
 */
using UnityEngine;

// 釣り中のアイテムウインドウのアイテムのボタンにスクリプト設置(押すと、持っていればその行のアイテムの使用の窓を開く)
public class ItemUseButtonIndex : MonoBehaviour
{
	[SerializeField]
	private int m_ItemIndex;

	[SerializeField]
	private UseItemWindowGUI m_UseItemWindowGUI;

	private void PressedUseButton()
	{
		// 持っていないアイテムは使えない
		if (Singleton<GameManager>.Instance.PlayerData.getItemPossessionNum(m_ItemIndex) <= 0)
		{
			return;
		}
		m_UseItemWindowGUI.OpneUseItemWindow(m_ItemIndex);
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}
}
