/*
 * Weekly experience tab of the ranking. It rebuilds rows from the weekly profile list and shows
 * the player's own experience for the current week. Both the rows and the player's own value drop
 * the week number packed into the stored value.
 */
using UnityEngine;

/// <summary>
/// 経験値ランキング(今週)のタブ。ExpRankingGUI が取得を待ってから CreateScrollView を呼ぶ。
/// 値は 週番号 × offsetWeeklyExp + 経験値 なので、経験値だけを見せる。
/// </summary>
public class WeeklyExpRankingGUI : RankingListGUI
{
	[SerializeField] private tk2dTextMesh m_PlayerExp;

	protected override string LogName { get { return "WeeklyExpRankingLog"; } }
	protected override ProfileGUI.OpenProfileNum ProfileNum { get { return ProfileGUI.OpenProfileNum.ExpWeeklyRanking; } }
	protected override bool ClearOnDisable { get { return false; } }

	protected override string ProfileIdAt(int index)
	{
		return Singleton<GameManager>.Instance.SelectProfileWeekly[index].mProfileId;
	}

	protected override void OpenProfileGUI(int index)
	{
		// Uses the weekly profile opener rather than the base one, matching the
		// SelectProfileWeekly list the ids come from.
		m_ProfileGUI.openProfileExpWeeklyGUI(index, ProfileNum);
	}

	/// <summary>
	/// 取得した一覧(SelectProfileWeekly、件数 WeeklyRankingCount)から行を作り直す。今週の経験値が無い人は並べない。
	/// </summary>
	public void CreateScrollView()
	{
		BeginRows();
		GameManager gm = Singleton<GameManager>.Instance;
		int count = Mathf.Min(gm.WeeklyRankingCount, Bass3Define.MaxRankingNum);
		for (int j = 0; j < count && !RowsFull; j++)
		{
			cTournamentParams profile = gm.SelectProfileWeekly[j];
			// Drops the week part; with offsetWeeklyExp 1,000,000, the value 12,000,340 gives 340.
			long exp = profile.mWeeklyExp % Bass3Define.offsetWeeklyExp;
			if (exp <= 0)
			{
				continue;
			}
			AddRow(j, exp, profile.mName, profile.mAvatarID, profile.mAvatarClothes, profile.mProfileId, exp.ToString(), "Lv " + profile.mLv.ToString());
		}

		// 自分の今週の経験値(今日の曜日の値が今週のものの時だけ)
		int courseDay = Singleton<NCMBEventManager>.Instance.EventCourseDay;
		long value = gm.PlayerData.getWeeklyExp(courseDay % Bass3Define.Weekly);
		// The weekday slot may still hold an older week's value. For example, with Weekly 7,
		// courseDay 15 reads slot 1 and needs week 2, so 2,000,340 counts as 340 but last week's
		// 1,000,500 counts as 0.
		long myExp = (value / Bass3Define.offsetWeeklyExp == courseDay / Bass3Define.Weekly) ? value % Bass3Define.offsetWeeklyExp : 0;
		ShowPlayer((myExp > 0) ? gm.WeeklyPlayerRank : -1);
		m_PlayerExp.text = (myExp == 0) ? NoRecord : myExp.ToString();
	}
}
