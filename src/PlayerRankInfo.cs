/// <summary>
/// ランキングに並ぶプレイヤーの番号。Num は自分(ランキング外)を表す。
/// </summary>
public class PlayerRankInfo
{
	public enum PlayerNum
	{
		Rank01, Rank02, Rank03, Rank04, Rank05,
		Rank06, Rank07, Rank08, Rank09, Rank10,
		Rank11, Rank12, Rank13, Rank14, Rank15,
		Rank16, Rank17, Rank18, Rank19, Rank20,
		Rank21, Rank22, Rank23, Rank24, Rank25,
		/// <summary>
		/// Num is one past Rank25; RankingListGUI passes it to the profile screen to mean the
		/// player's own profile.
		/// </summary>
		Num,
	}
}
