/*
 * When the boat-move screen opens, it turns the mission target display back on.
 */
using UnityEngine;

/// <summary>
/// ボート移動中の画面。開くとミッションの目標表示を戻す（キャスト画面と同じ）。
/// </summary>
public class BoatMoveGUI : GUIBase {
	public override void OpenStart()
	{
		Singleton<InGameGUIManager>.Instance.TargetGUIActive(true);
	}
}
