/*
 * A serialized data asset holding the tackle, player rank, stamina and item tables. Each table is
 * returned through a getter property, and items are fetched by number through getItemInfo, which
 * indexes the item list directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// プレイヤー情報テーブル(Resources/Data/PlayerInfo): タックル、ランク、スタミナ、アイテムの表
/// </summary>
public class PlayerInfoData : BaseExcelData
{
	/// <summary>
	/// スキルで飛ばすブロックのフラグ
	/// </summary>
	[Flags]
	public enum skillPointSkipBlockFlag
	{
		/// <summary>
		/// Values are powers of two so that several blocks can be combined in one bitwise mask.
		/// </summary>
		bigBassSearcher = 1 << 0,
	}

	/// <summary>
	/// スタミナの量
	/// </summary>
	[Serializable]
	public class StaminaInfo
	{
		[Header("ゲーム中の毎フレームの回復量(30fps 換算)")]
		public float GameRecoveryStamina;
		[Header("ファイト中の減り方(Player.DecreaseStaminaCorrection で引く)")]
		public float[] FightDecreaseStamina;
	}

	/// <summary>
	/// アイテム一つ分(アイテム番号順)
	/// </summary>
	[Serializable]
	public class ItemInfo
	{
		[Header("値段")]
		public int price;
		[Header("一回で買える個数")]
		public int purchaseNum;
		[Header("効果時間(負は時間切れで終了処理をする)")]
		public float time;
		[Header("効果の係数")]
		public float coefficient;
	}

	/// <summary>
	/// アイテムの表
	/// </summary>
	[Serializable]
	public class ItemTable
	{
		[SerializeField]
		private List<ItemInfo> m_Table = new List<ItemInfo>();

		public List<ItemInfo> GetTable() { return m_Table; }

		// 範囲のチェックはしない
		public ItemInfo GetValue(int index) { return m_Table[index]; }
	}

	[SerializeField, Header("タックル(TackleManager.TackleType 順)")]
	private TackleStatus[] m_TackleStatus;
	[SerializeField, Header("プレイヤーランク(GameManager.PlayerRankNum 順)")]
	private PlayerRank[] m_PlayerRank;
	[SerializeField, Header("スタミナ")]
	private StaminaInfo m_PlayerStamina;
	[SerializeField, Header("アイテム")]
	private ItemTable m_ItemBaseInfo;

	public TackleStatus[] TackleStatus { get { return m_TackleStatus; } }
	public PlayerRank[] PlayerRank { get { return m_PlayerRank; } }
	public StaminaInfo PlayerStamina { get { return m_PlayerStamina; } }
	public ItemTable ItemBaseInfo { get { return m_ItemBaseInfo; } }

	public ItemInfo getItemInfo(int index)
	{
		// Index must be 0 to Count-1 of the item list; the List indexer throws for anything else.
		return m_ItemBaseInfo.GetValue(index);
	}
}
