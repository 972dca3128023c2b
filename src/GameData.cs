using System;

/// <summary>
/// ゲーム内で共有する区分。
/// </summary>
public class GameData
{
	/// <summary>
	/// ファイト中の魚の状態の区切り。Fish.NowFightStatus() と大小比較する。
	/// </summary>
	public static class FightStatusType
	{
		/// <summary>追いかけ(突進)に移った状態。これより前がファイト序盤。</summary>
		public const Fish.MoveSelectSubPhase Chase = Fish.MoveSelectSubPhase.Chase;
	}
}
