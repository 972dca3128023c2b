using UnityEngine;

/// <summary>
/// Holds one NPC table per course.
/// </summary>
public class NPCInfoTblManager : Singleton<NPCInfoTblManager> {

	#region Variable declaration
	[SerializeField] private NPCInfoTbl[] m_npcInfoTbl;

	#endregion

	#region Function
	// Use this for initialization
	void Start () {	}
	
	// Update is called once per frame
	void Update () {	}
	
	/// <summary>
	/// valCourseType indexes the array directly without a range check.
	/// </summary>
	public NPCInfoTbl GetNPCInfoTbl(int valCourseType)
	{
		return m_npcInfoTbl[valCourseType];
	}
	#endregion
}
