/*
 * One row of the tackle table: the level and rank that unlock the rod, and the stats TackleManager
 * copies when this rod is equipped.
 */
using System;
using UnityEngine;

/// <summary>
/// タックル(ロッド)一本分の性能と解放条件
/// </summary>
[Serializable]
public class TackleStatus
{
	[Header("解放されるプレイヤーレベル")]
	public int ReleaseLevel;
	[Header("タックルの階級(名前の画像番号)")]
	public GameManager.PlayerRankNum ReleaseRank;
	[Header("耐えられる魚の大きさ(cm)")]
	public float TolerantFishSize;
	[Header("キャストの飛距離")]
	public float CastLength;
	[Header("ロッドの強さ")]
	public float RodPower;
	[Header("リールの巻く速さ")]
	public float ReelSpeed;
	[Header("エレキの最大量")]
	public float ElektelVolume;
}
