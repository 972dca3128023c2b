/*
 * Hands this object's world position and rotation to PlayerManager as start data in Start, and
 * skips the hand-off when no player is registered.
 */
using UnityEngine;

/// <summary>
/// プレイヤーのスタート地点。置かれた位置と向きをスタートデータとしてプレイヤーに渡す。
/// </summary>
public class StartPoint : MonoBehaviour
{
	/// <summary>
	/// スタートデータ
	/// </summary>
	[System.Serializable]
	public struct StartData
	{
		public Vector3 position;		// 位置
		public Vector3 eulerAngles;		// 向き
	}

	void Start()
	{
		// プレイヤーが登録されている時だけ渡す
		if (Singleton<PlayerManager>.Instance.Player == null) return;

		StartData data;
		data.position = transform.position;
		data.eulerAngles = transform.eulerAngles;
		Singleton<PlayerManager>.Instance.SetStartData(data);
	}
}
