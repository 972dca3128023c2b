/*
 * Initialize returns a row to its empty state, and EventRankingGUI treats a negative RankingData
 * as a score of 0 and skips that row.
 */
using System;

/// <summary>
/// イベントランキングの一行(GameManager.EventRanking)。配列の要素をそのまま書き換えて使うので値型。
/// </summary>
[Serializable]
public struct EventRankingData
{
	public string PlayerName;
	public int AvatarFace;
	public int AvatarClothes;
	public string ProfileId;
	// 周回 × 10^12 + 成績。-1 はデータなし
	public long RankingData;

	public void Initialize()
	{
		PlayerName = string.Empty;
		AvatarFace = 0;
		AvatarClothes = 0;
		ProfileId = string.Empty;
		RankingData = -1;
	}
}
