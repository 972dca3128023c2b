/// <summary>
/// コースの表示順（セグメント）とコース番号の対応。コース選択の並び、解放フラグの格納番号、
/// アイコン番号はセグメント番号で引き、コース番号からセグメント番号へは DisplaySegmentNumber で引く。
/// </summary>
public class CourseSegmentManager
{
	/// <summary>セグメント番号 → コース</summary>
	public readonly GameManager.CourseType[] SegmentCourse;
	/// <summary>セグメント番号 → コース番号（アイコン・マップ情報用）</summary>
	public readonly int[] SegmentNumber;
	/// <summary>コース番号 → セグメント番号</summary>
	public readonly int[] DisplaySegmentNumber;

	// 表示順（コースの解放順に並べる）
	private static readonly GameManager.CourseType[] DisplayOrder =
	{
		GameManager.CourseType.HR_00,
		GameManager.CourseType.HR_01,
		GameManager.CourseType.HR_02,
		GameManager.CourseType.HR_03,
		GameManager.CourseType.HR_04,
		GameManager.CourseType.HR_05,
		GameManager.CourseType.HR_06,
		GameManager.CourseType.HR_07,
		GameManager.CourseType.HR_08,
		GameManager.CourseType.HR_09,
	};

	/// <summary>
	/// Builds all three tables in one pass over the first CourseType.Num entries of DisplayOrder,
	/// so DisplayOrder needs at least that many entries.
	/// </summary>
	public CourseSegmentManager()
	{
		int num = (int)GameManager.CourseType.Num;
		SegmentCourse = new GameManager.CourseType[num];
		SegmentNumber = new int[num];
		DisplaySegmentNumber = new int[num];
		for (int i = 0; i < num; i++)
		{
			SegmentCourse[i] = DisplayOrder[i];
			SegmentNumber[i] = (int)DisplayOrder[i];
			// Writes the inverse map: if DisplayOrder[3] held course 5, SegmentNumber[3] is 5 and
			// DisplaySegmentNumber[5] is 3. The two tables stay true inverses only while each
			// course appears once in DisplayOrder.
			DisplaySegmentNumber[(int)DisplayOrder[i]] = i;
		}
	}
}
