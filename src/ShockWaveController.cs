/*
 * Watches one target and, once it comes within the hit distance of this object, fires this
 * object's camera effect and drops the target, so the effect fires once per assigned target.
 */
using UnityEngine;

/// <summary>
/// 衝撃波演出。TestTarget の魚がカメラの目の前まで来たら、同じオブジェクトのカメラ演出を出して狙いを外す。
/// </summary>
public class ShockWaveController : MonoBehaviour
{
	[SerializeField] private float m_HitDistance = 0.5f;		// ぶつかったとみなすカメラからの距離

	[System.NonSerialized] public GameObject TestTarget;		// ぶつかってくる魚

	void Update()
	{
		if (TestTarget == null) return;

		if (Vector3.Distance(TestTarget.transform.position, transform.position) <= m_HitDistance)
		{
			BaseCameraEffect effect = GetComponent<BaseCameraEffect>();
			if (effect) effect.Action();
			TestTarget = null;
		}
	}
}
