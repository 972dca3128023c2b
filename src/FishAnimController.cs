/*
 * Plays the Animator state named "Motion" plus the two-digit index, skips repeat requests, and
 * finds the Animator among its children when none is assigned.
 */
using UnityEngine;

/// <summary>
/// 魚モデルのモーション切り替え。モーション番号をアニメーターのステート名 "Motion00" などに対応させる。
/// </summary>
public class FishAnimController : MonoBehaviour
{
	[SerializeField] private Animator m_Animator;

	private int mMotionIndex = -1;

	/// <summary>
	/// モーション切り替え（同じ番号なら何もしない）
	/// </summary>
	public void changeMotion(int index)
	{
		if (mMotionIndex == index) return;
		mMotionIndex = index;
		if (!m_Animator) m_Animator = GetComponentInChildren<Animator>();
		if (m_Animator) m_Animator.Play("Motion" + index.ToString("D2"));
	}
}
