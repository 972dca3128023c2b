/*
 * One serializable ranking row that pairs a player's name, avatar face and clothes, and profile id
 * with the fish's weight and length.
 */
using System;

/// <summary>
/// 週間・全期間ランキングの一行(GameManager.WeeklyRanking / AllRanking)。
/// </summary>
[Serializable]
public class RankingParams
{
	public string PlayerName;
	public int AvatarFace;
	public int AvatarClothes;
	public string ProfileId;
	public float FishWeight;
	public float FishLength;
}
