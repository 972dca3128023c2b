/*
 * Fills the all-time big-fish tab. The server list in GameManager.AllRanking becomes rows through
 * the base class's ShowBigFishRows, and the player's own all-time best weight and length for the
 * current fish kind fill the footer. The parent BigFishRankingGUI calls CreateScrollView after the
 * data has arrived. The overrides give RankingListGUI its log name, the profile screen to open and
 * the lookup from a row to a profile id.
 */
using UnityEngine;

/// <summary>
/// 大物ランキング(全期間)のタブ。一覧は GameManager.AllRanking(重さ、同じなら長さの順)。
/// 行を押すとそのプレイヤーのプロフィールを取得してから開く(取得を待つのはこのタブ)。
/// </summary>
public class BigFishAllRankingGUI : RankingListGUI
{
	[SerializeField] private tk2dTextMesh m_PlayerWeight;
	[SerializeField] private tk2dTextMesh m_PlayerLength;

	protected override string LogName { get { return "BigFishAllRankingLog"; } }
	protected override ProfileGUI.OpenProfileNum ProfileNum { get { return ProfileGUI.OpenProfileNum.AllRanking; } }
	protected override bool FetchProfile { get { return true; } }
	protected override bool ClearOnDisable { get { return false; } }

	protected override string ProfileIdAt(int index)
	{
		return Singleton<GameManager>.Instance.AllRanking[index].ProfileId;
	}

	/// <summary>
	/// 取得した一覧(件数 AllRankingCount)から行を作り直す。記録の無い行は並べない。
	/// </summary>
	public void CreateScrollView()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		ShowBigFishRows(gm.AllRanking, gm.AllRankingCount);

		// 自分の全期間の記録
		int fishNum = gm.FishNumber;
		float myWeight = gm.getMaxWeight(fishNum);
		float myLength = gm.getMaxLength(fishNum);
		// A record exists when either value is above zero. Without one, rank -1 goes to ShowPlayer
		// and both texts show NoRecord.
		bool hasRecord = myWeight > 0f || myLength > 0f;
		ShowPlayer(hasRecord ? gm.AllPlayerRank : -1);
		m_PlayerWeight.text = hasRecord ? WeightText(myWeight) : NoRecord;
		m_PlayerLength.text = hasRecord ? LengthText(myLength) : NoRecord;
	}
}
