/*
 * Switches which course map and which sky are active under this object. StageChange hides every
 * other map slot and, when the chosen course has no map yet, asks SceneMapLodeManager to load one
 * by name; the callback stores the map and shows it only if that course is still the current one.
 * SkyChange picks one sky from the end-time parameter.
 */
using UnityEngine;

/// <summary>
/// ステージ（コースごとのマップ）と空の親。StageChange でコースのマップだけを出し、SkyChange で時間帯の空を出す。
/// </summary>
public class StageParent : Singleton<StageParent>
{
	[SerializeField] private GameObject[] m_Stage;		// コースごとのマップ（コース番号順。無いものは読み込む）
	[SerializeField] private GameObject[] m_Sky;		// 時間帯ごとの空（GameManager.GetEndTimeParameter の順）

	private const string StagePath = "Stage/Stage_";

	private int mCurrentIndex = -1;

	/// <summary>
	/// コースのマップに切り替える
	/// </summary>
	public void StageChange(GameManager.CourseType course)
	{
		int index = (int)course;
		mCurrentIndex = index;
		if (m_Stage == null || m_Stage.Length < (int)GameManager.CourseType.Num)
		{
			// Array.Resize keeps the existing maps and adds empty slots, so every course index can
			// hold a loaded map.
			System.Array.Resize(ref m_Stage, (int)GameManager.CourseType.Num);
		}

		for (int i = 0; i < m_Stage.Length; i++)
		{
			if (m_Stage[i]) m_Stage[i].SetActive(i == index);
		}

		// まだ無いマップは読み込んで置く
		if (index >= 0 && index < m_Stage.Length && !m_Stage[index])
		{
			Singleton<SceneMapLodeManager>.Instance.LoadMap(StagePath + course.ToString(), transform, map => {
				m_Stage[index] = map;
				// 読み込み中に別のコースへ切り替わっていたら隠す
				if (map) map.SetActive(index == mCurrentIndex);
			});
		}
	}

	/// <summary>
	/// 時間帯の空に切り替える
	/// </summary>
	public void SkyChange()
	{
		if (m_Sky == null || m_Sky.Length == 0) return;
		int index = Mathf.Clamp(Singleton<GameManager>.Instance.GetEndTimeParameter(), 0, m_Sky.Length - 1);
		for (int i = 0; i < m_Sky.Length; i++)
		{
			if (m_Sky[i]) m_Sky[i].SetActive(i == index);
		}
	}
}
