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
}
