/*
 * Forwards each fish assignment to the matching sonar icon and exposes the mask edges as read-only
 * transforms for other code to read.
 */
using UnityEngine;

/// <summary>
/// ワイドエコー・サウンダー（ソナー）の表示。FishManager が近い順に魚をアイコンへ割り当てる。
/// マスクの端はボスのアイコンを画面内に留めるのに使う。
/// </summary>
public class WideSonarManager : Singleton<WideSonarManager>
{
	[SerializeField] private SonarIcon[] m_SonarIcon;		// アイコン（FishManager は 40 個まで割り当てる）
	[SerializeField] private Transform m_SideMask;			// 左右の端（x）
	[SerializeField] private Transform m_UpMask;			// 上端（y）
	[SerializeField] private Transform m_DownMask;			// 下端（y）

	public Transform SideMask { get { return m_SideMask; } }
	public Transform UpMask { get { return m_UpMask; } }
	public Transform DownMask { get { return m_DownMask; } }

	/// <summary>
	/// 指定番目のアイコンに魚を割り当てる（アイコンが無い番号は無視）
	/// </summary>
	public void setTargetFishIndex(int count, int index, FishManager.FishType type, SchoolChild.SizeType sizeType)
	{
		// A missing array, an out-of-range index or an empty slot is ignored, so a caller may pass
		// more fish than there are icons.
		if (m_SonarIcon == null || count < 0 || count >= m_SonarIcon.Length || !m_SonarIcon[count]) return;
		m_SonarIcon[count].setTargetFishIndex(index, type, sizeType);
	}
}
