/*
 * A camera that eases each LateUpdate toward a point orbiting its target: the hooked fish while a
 * fight runs, otherwise the equipped lure. The orbit angle is the player's yaw plus m_Rotation,
 * which outside code can set, nudge per second or reset. PhaseInit and UpdateImmediately snap it
 * to place with no easing.
 */
using UnityEngine;

/// <summary>
/// 水上のファイトカメラ。釣り人の向きから m_Rotation 回した方向、m_Range 離れた所からルアー（ファイト中は魚）を見る。
/// 回転は水中のファイトカメラと揃えられる。
/// </summary>
public class FightCamera : CameraBase
{
	[SerializeField] private float m_Rotation = -135.0f;	// 釣り人の向きからの水平角度
	[SerializeField] private float m_Range = 2.0f;			// 対象からの距離
	[SerializeField] private float m_Height = 0.8f;			// 対象からの高さ
	[SerializeField] private float m_Damping = 5.0f;		// 追従の速さ

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterFightCamera(this);
	}

	void LateUpdate()
	{
		// At damping 5 and 60 fps the rate is about 0.083, so the camera closes that fraction of
		// the remaining gap per frame; the clamp stops a long frame from overshooting.
		Follow(Mathf.Clamp01(m_Damping * Time.deltaTime));
	}

	/// <summary>
	/// 見る対象：ファイト中は魚、それ以外はルアー
	/// </summary>
	private Transform GetTarget()
	{
		if (Singleton<FishManager>.Instance.IsFighting && Singleton<FishManager>.Instance.FightFish)
		{
			return Singleton<FishManager>.Instance.FightFish.transform;
		}
		GameObject lure = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
		return lure ? lure.transform : null;
	}

	private void Follow(float rate)
	{
		Transform target = GetTarget();
		Player player = Singleton<PlayerManager>.Instance.Player;
		if (!target || !player) return;

		// Angle 0 sits on +Z of the target. With player yaw 0, the default −135° and range 2, the
		// offset is about (−1.41, 0.8, −1.41).
		float angle = (player.transform.eulerAngles.y + m_Rotation) * Mathf.Deg2Rad;
		Vector3 position = target.position + new Vector3(Mathf.Sin(angle) * m_Range, m_Height, Mathf.Cos(angle) * m_Range);
		// 水面より下には潜らない
		position.y = Mathf.Max(position.y, 0.1f);
		transform.position = Vector3.Lerp(transform.position, position, rate);
		transform.LookAt(target.position);
	}

	/// <summary>
	/// 回転を指定（水中カメラと揃える）
	/// </summary>
	public void SetRotation(float rotation)
	{
		m_Rotation = rotation;
	}

	/// <summary>
	/// 回転を加える（毎秒の角度）
	/// </summary>
	public void AddRotation(float addRotation)
	{
		m_Rotation += addRotation * Time.deltaTime;
	}

	public float GetRotation()
	{
		return m_Rotation;
	}

	public override void PhaseInit()
	{
		UpdateImmediately();
	}

	public override void UpdateImmediately()
	{
		Follow(1.0f);
	}

	public override void ResetRotation(float rotation)
	{
		m_Rotation = rotation;
	}
}
