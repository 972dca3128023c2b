/*
 * An Inspector table of the fish an NPC can catch, each with a fish-on chance and size chances,
 * returned whole or by index.
 */
using UnityEngine;

public class NPCChallengeFishTbl : MonoBehaviour {
	#region Variable declaration
	//NPCの釣れる魚情報
	[System.Serializable]
	public struct NpcFishInfo
	{
		//魚の名前enum
		public FishManager.FishType 				fishName;
		//フィッシュオンの確率
		public int													fishOnEstablishment;
		//魚のサイズの確率(大、中、小)
		public int[]	fishSizeEstablishment;
	}
	
	[SerializeField] private NpcFishInfo[] m_NpcFishInfo;
	#endregion

	#region Function
	/// <summary>
	/// ''NPCの釣れる魚情報を取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	public NpcFishInfo[] getFishInfo()
	{
		return m_NpcFishInfo;
	}

	/// <summary>
	/// NPCの釣れる魚情報を取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	/// <param name="index">Index.</param>
	public NpcFishInfo getFishInfo( int index )
	{
		// An index outside the array throws IndexOutOfRangeException; no clamping is done here.
		return m_NpcFishInfo[index];
	}
	#endregion
}
