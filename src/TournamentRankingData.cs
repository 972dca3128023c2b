/*
 * One row of a tournament ranking: the player's name, avatar parts, profile id, the packed ranking
 * value and optional per-catch replay arrays.
 */
using System;

/// <summary>
/// トーナメントランキングの一行(GameManager.TournamentRanking)。
/// </summary>
[Serializable]
public class TournamentRankingData
{
	public string PlayerName;
	public int AvatarFace;
	public int AvatarClothes;
	public int AvatarBoat;
	public string ProfileId;
	public long RankingData;
	// 釣果ログ(リプレイ用、記録に無ければ null): 時間・魚種・重さ×100・長さ×100、空きは -1
	public int[] PlayDataTime;
	public int[] PlayDataFishKind;
	public int[] PlayDataWeight;
	public int[] PlayDataLength;
}
