/*
 * LateUpdate eases the camera each frame toward a state-selected offset in MoveTarget's local
 * space, then aims it above LookTarget. ChangeState, PhaseInit and UpdateImmediately instead jump
 * straight there by following at rate 1.
 */
using UnityEngine;

/// <summary>
/// プレイヤーを映すカメラ。MoveTarget の後ろ（状態ごとのオフセット）に付き、LookTarget を見る。
/// </summary>
public class PlayerCamera : CameraBase
{
	/// <summary>
	/// カメラの状態
	/// </summary>
	public enum StateType
	{
		Wait,		// 待機（正面から）
		Casting,	// キャスティング（肩越し）
		Num,
	}

	[SerializeField] private Vector3[] m_Offset = { new Vector3(0.0f, 1.5f, 3.0f), new Vector3(0.4f, 1.7f, -1.8f) };	// 状態ごとの位置（ターゲットのローカル）
	[SerializeField] private float m_LookHeight = 1.2f;		// 注視点の高さ
	[SerializeField] private float m_MoveSpeed = 5.0f;		// 追従の速さ

	[System.NonSerialized] public Transform MoveTarget;		// 追従する対象
	[System.NonSerialized] public Transform LookTarget;		// 見る対象

	private StateType mState = StateType.Wait;

	void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterPlayerCamera(this);
	}

	/// <summary>
	/// 状態の切り替え
	/// </summary>
	public void ChangeState(StateType state)
	{
		mState = state;
		UpdateImmediately();
	}

	void LateUpdate()
	{
		// Example: at speed 5 and 30 fps the rate is 5 × 1/30 ≈ 0.17, so each frame closes about
		// 17% of the remaining gap. The clamp to 1 prevents overshoot on long frames.
		Follow(Mathf.Clamp01(m_MoveSpeed * Time.deltaTime));
	}

	private void Follow(float rate)
	{
		if (MoveTarget)
		{
			// The state index is clamped, so an m_Offset array shorter than the enum reuses its
			// last entry.
			Vector3 target = MoveTarget.TransformPoint(m_Offset[Mathf.Clamp((int)mState, 0, m_Offset.Length - 1)]);
			transform.position = Vector3.Lerp(transform.position, target, rate);
		}
		if (LookTarget)
		{
			transform.LookAt(LookTarget.position + Vector3.up * m_LookHeight);
		}
	}

	public override void PhaseInit()
	{
		UpdateImmediately();
	}

	public override void UpdateImmediately()
	{
		Follow(1.0f);
	}
}
