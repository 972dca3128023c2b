/*
 * Recomputes each frame whether the fish being fought sits in the lower band of the underwater
 * fight camera's view. The flag is cleared first, so it reads false whenever there is no fight, no
 * fish or no camera.
 */
using UnityEngine;

/// <summary>
/// ロッドアップ判定。ファイト中の魚が水中カメラの画面下側（潜り込む側）の枠に入っている間 IsColliderHit が立つ。
/// </summary>
public class RodUpCollision : MonoBehaviour
{
	[SerializeField] private float m_ViewportTop = 0.3f;		// 枠の上端（ビューポートY）

	[System.NonSerialized] public bool IsColliderHit = false;

	void Update()
	{
		IsColliderHit = false;
		if (!Singleton<FishManager>.Instance.IsFighting) return;
		GameObject fish = Singleton<FishManager>.Instance.FightFish;
		Camera cam = Singleton<StageCameraManager>.Instance.GetUnderFightCamera;
		if (fish == null || cam == null) return;

		// Viewport x and y run from 0 to 1 across the screen, and z is the depth in front of the
		// camera. With m_ViewportTop at 0.3, a fish at (0.5, 0.2, 4) is a hit, while one at y 0.4
		// or at z -1 is not.
		Vector3 pos = cam.WorldToViewportPoint(fish.transform.position);
		// カメラの前にいて、画面の下側の枠の中
		IsColliderHit = pos.z > 0.0f && pos.x >= 0.0f && pos.x <= 1.0f && pos.y <= m_ViewportTop;
	}

	void OnDisable()
	{
		IsColliderHit = false;
	}
}
