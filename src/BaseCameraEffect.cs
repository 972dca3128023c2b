/*
 * Shakes the object's local position after Action with random jitter that fades linearly to zero.
 * LateUpdate first removes the previous frame's offset, so the resting position is kept.
 */
using UnityEngine;

/// <summary>
/// カメラ演出の基底。Action でカメラを短い時間揺らす（魚が画面にぶつかった時など）。
/// </summary>
public class BaseCameraEffect : MonoBehaviour
{
	[SerializeField] private float m_EffectTime = 0.4f;		// 演出時間（秒）
	[SerializeField] private float m_Strength = 0.05f;		// 揺れ幅

	private float mTimer = 0.0f;
	private Vector3 mOffset = Vector3.zero;

	/// <summary>
	/// 演出開始
	/// </summary>
	public void Action()
	{
		mTimer = m_EffectTime;
	}

	void LateUpdate()
	{
		// 前フレームの揺れを戻してから、残り時間に比例した揺れを加える
		transform.localPosition -= mOffset;
		mOffset = Vector3.zero;
		if (mTimer <= 0.0f) return;

		mTimer -= Time.deltaTime;
		// With the defaults, 0.2 s left gives 0.2 / 0.4 × 0.05 = 0.025 per axis; calling Action
		// again restarts full strength.
		float power = m_EffectTime > 0.0f ? Mathf.Clamp01(mTimer / m_EffectTime) * m_Strength : 0.0f;
		mOffset = new Vector3(Random.Range(-power, power), Random.Range(-power, power), 0.0f);
		transform.localPosition += mOffset;
	}
}
