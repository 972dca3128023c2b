/*
 * Tests whether the fighting fish, projected through the underwater fight camera, falls inside a
 * rectangular frame placed through the GUI camera. Both points are compared in viewport space. The
 * frame's half extents come from reference-resolution constants scaled by FishManager's two box
 * rates.
 */
using UnityEngine;

/// <summary>
/// ファイト枠の当たり判定。バーチャルパッドで動かすファイト枠（HitBoxFrameGUI）に、水中カメラから見た
/// ファイト中の魚が入っているかを調べる。枠は基準解像度で ±NormalRodFreamX / ±NormalRodFreamY の大きさ。
/// </summary>
public class HitBoxCollision : MonoBehaviour
{
	[SerializeField] private Transform m_Frame;		// 枠（未設定なら自分）

	/// <summary>
	/// 魚の画面上の位置（ビューポート）。魚がいなければ false
	/// </summary>
	private bool GetFishViewport(out Vector3 viewport)
	{
		viewport = Vector3.zero;
		GameObject fish = Singleton<FishManager>.Instance.FightFish;
		Camera cam = Singleton<StageCameraManager>.Instance.GetUnderFightCamera;
		if (fish == null || cam == null) return false;
		viewport = cam.WorldToViewportPoint(fish.transform.position);
		// A fish behind the camera (z not positive) projects to a meaningless point, so it counts
		// as absent.
		return viewport.z > 0.0f;
	}

	/// <summary>
	/// 枠の中心（GUI カメラのビューポート）
	/// </summary>
	private Vector2 FrameCenter()
	{
		Transform frame = m_Frame ? m_Frame : transform;
		return Singleton<GameManager>.Instance.GUICamera.WorldToViewportPoint(frame.position);
	}

	/// <summary>
	/// 魚がファイト枠の中にいるか
	/// </summary>
	public bool isHitBox()
	{
		Vector3 fish;
		if (!GetFishViewport(out fish)) return false;

		Vector2 center = FrameCenter();
		// Reference pixel extents divided by the reference screen size become viewport fractions,
		// which the two FishManager rates scale. The height also takes RodHeightCoefficient.
		float rate = Singleton<FishManager>.Instance.ReelBoxRangeRate * Singleton<FishManager>.Instance.ReelBoxRate;
		float halfWidth = Bass3Define.NormalRodFreamX[1] / Bass3Define.OriginalWidth * rate;
		float halfHeight = Mathf.Abs(Bass3Define.NormalRodFreamY[0]) / Bass3Define.OriginalHeight * rate * Bass3Define.RodHeightCoefficient;
		return Mathf.Abs(fish.x - center.x) <= halfWidth && Mathf.Abs(fish.y - center.y) <= halfHeight;
	}

	/// <summary>
	/// 魚が枠の中心より右側に見えているか
	/// </summary>
	public bool isFishRightView()
	{
		Vector3 fish;
		if (!GetFishViewport(out fish)) return false;
		return fish.x >= FrameCenter().x;
	}
}
