/*
 * Moves the item icon between a boat-move/cast slot and a fight slot, scaling reference-resolution
 * coordinates by the current resolution ratio.
 */
using UnityEngine;

/// <summary>
/// 使用中アイテムのアイコン。ボート移動・キャスト中とファイト中で置き場所を変える。
/// 位置は基準解像度での値で、解像度比を掛けて置く。
/// </summary>
public class ItemIconGUI : MonoBehaviour {
	[SerializeField] private Vector2 m_BoatMovePos;	// ボート移動・キャスト中の位置
	[SerializeField] private Vector2 m_FightPos;	// リトリーブ・ファイト中の位置

	public void SetPosBoatMove()
	{
		SetPos(m_BoatMovePos);
	}

	public void SetPosFight()
	{
		SetPos(m_FightPos);
	}

	private void SetPos(Vector2 pos)
	{
		Vector2 scale = Utility.GetResolutionScale();
		// Keeps the existing z so only the on-screen placement changes.
		transform.localPosition = new Vector3(pos.x * scale.x, pos.y * scale.y, transform.localPosition.z);
	}
}
