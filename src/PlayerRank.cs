using System;
using UnityEngine;

/// <summary>
/// プレイヤーランク一つ分(GameManager.PlayerRankNum 順)
/// </summary>
[Serializable]
public class PlayerRank
{
	[Header("このランクになるプレイヤーレベル")]
	public int ReleaseLv;
}
