/*
 * Fills the weekly big-fish tab the same way as the all-time tab. The difference is that the
 * player's own best is rebuilt from the saved per-day values instead of being read as one maximum.
 */
using UnityEngine;

/// <summary>
/// 大物ランキング(今週)のタブ。一覧は GameManager.WeeklyRanking(重さ、同じなら長さの順)。
/// 行を押すとそのプレイヤーのプロフィールを取得してから開く(取得を待つのはこのタブ)。
/// </summary>
public class BigFishWeeklyRankingGUI : RankingListGUI
{
	[SerializeField] private tk2dTextMesh m_PlayerWeight;
	[SerializeField] private tk2dTextMesh m_PlayerLength;

	protected override string LogName { get { return "BigFishWeeklyRankingLog"; } }
	protected override ProfileGUI.OpenProfileNum ProfileNum { get { return ProfileGUI.OpenProfileNum.WeeklyRanking; } }
	protected override bool FetchProfile { get { return true; } }
	protected override bool ClearOnDisable { get { return false; } }

	protected override string ProfileIdAt(int index)
	{
		return Singleton<GameManager>.Instance.WeeklyRanking[index].ProfileId;
	}

	/// <summary>
	/// 取得した一覧(件数 WeeklyRankingCount)から行を作り直す。記録の無い行は並べない。
	/// </summary>
	public void CreateScrollView()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		ShowBigFishRows(gm.WeeklyRanking, gm.WeeklyRankingCount);

		// 自分の今週の記録: 今週の日ごとの記録(週番号 × WEEKLYSORT + 重さ×100 × WEEKLYWEIGHTSORT + 長さ×100)の最大
		int fishNum = gm.FishNumber;
		// This is the current week number: the event day count divided by the days per week. The
		// loop keeps only saved values whose week part matches it.
		long week = Singleton<NCMBEventManager>.Instance.EventCourseDay / Bass3Define.Weekly;
		long best = 0;
		for (int day = 0; day < Bass3Define.Weekly; day++)
		{
			long value = gm.getWeeklyFishData(fishNum, day);
			if (value / NCMBEventManager.WEEKLYSORT == week && value % NCMBEventManager.WEEKLYSORT > best)
			{
				best = value % NCMBEventManager.WEEKLYSORT;
			}
		}
		// The packed value holds weight×100 above length×100. Dividing by WEEKLYWEIGHTSORT gives
		// weight×100, the remainder gives length×100, and each is scaled back by 0.01. For
		// example, 1234 × WEEKLYWEIGHTSORT + 4560 unpacks to weight 12.34 and length 45.60.
		float myWeight = best / NCMBEventManager.WEEKLYWEIGHTSORT * 0.01f;
		float myLength = best % NCMBEventManager.WEEKLYWEIGHTSORT * 0.01f;
		ShowPlayer((best > 0) ? gm.WeeklyPlayerRank : -1);
		m_PlayerWeight.text = (best == 0) ? NoRecord : WeightText(myWeight);
		m_PlayerLength.text = (best == 0) ? NoRecord : LengthText(myLength);
	}
}
