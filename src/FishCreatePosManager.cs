/*
 * Supplies spawn transforms, falling back to this object's children in hierarchy order.
 */
using UnityEngine;

/// <summary>
/// 水槽の魚の出現位置。子オブジェクトの並びがそのまま出現位置と向きになる。
/// </summary>
public class FishCreatePosManager : MonoBehaviour
{
	[SerializeField] private Transform[] m_FishCreatePos;

	/// <summary>
	/// 出現位置（インスペクターで未設定なら子を順に使う）
	/// </summary>
	public Transform[] FishCreatePos
	{
		get
		{
			if (m_FishCreatePos == null || m_FishCreatePos.Length == 0)
			{
				// Cached after the first read; if there are no children the array stays empty and
				// is rebuilt on every read.
				m_FishCreatePos = new Transform[transform.childCount];
				for (int i = 0; i < m_FishCreatePos.Length; i++)
				{
					m_FishCreatePos[i] = transform.GetChild(i);
				}
			}
			return m_FishCreatePos;
		}
	}
}
