/*
 * Holds an NPC table, set in the Unity inspector, and exposes it read-only to callers.
 */
using UnityEngine;
using UnityEngine.Assertions;

public class BaseNPCExcelData : BaseExcelData
{
	public BaseNPCExcelData()
	{

	}

	[UnityEngine.SerializeField]
	[HeaderAttribute("NPCの基本データ")]
	private NPCInfoTbl m_NpcInfoTable;

	public NPCInfoTbl NpcInfoTable
	{
		get
		{
			return m_NpcInfoTable;
		}
	}
}
