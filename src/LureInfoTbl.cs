/*
 * Holds per-lure tuning data that is set in the Inspector and answers level-based queries about
 * it, with callers always indexing m_LureInfo by lure type. isLureActionCommand and
 * getLureActionLv scan the ActionCommand entries of one lure, treating entry i as the set of
 * actions tied to that step of the lure's level. getLureRangeBox picks a box size for a stage and
 * a level. When no level is given it reads the player's lure level from GameManager, and it adds
 * m_AddSize while an ItemManager flag is set. The four *Lv methods grow an initial appeal value by
 * a fixed step per level. The max getters only expose the caps; nothing in this class clamps to
 * them.
 */
using UnityEngine;

public class LureInfoTbl : MonoBehaviour {
	#region Variable declaration
	//ルアー情報
	[System.Serializable]
	public struct ActionCommand
	{
		//使用可能なアクション名(日本語)
		public BassLure.ActionType[]   m_ReleaseActionType;
	}
	/// <summary>
	/// Per-stage list of box sizes; getLureRangeBox reads element lv-1 for level lv and falls back
	/// to element 0.
	/// </summary>
	[System.Serializable]
	public struct BoxScale
	{
		//ボックスサイズ
		public Vector3[] boxSize;
	}
	
	/// <summary>
	/// Starting appeal values plus per-level steps; the Reinforcement pair replaces the normal step
	/// in the Reinforcement variants of the level methods.
	/// </summary>
	[System.Serializable]
	public struct LureAddPowerRange
	{
		//アピールパワー初期値
		public float AppealPowerInit ;
		//アピールレンジ初期値
		public float AppealRangeInit;
		//アピールパワー加算値
		public float 	AppealPowerAdd;
		//アピールレンジ加算値
		public float 	AppealRangeAdd;
		//Reinforcement時の加算値
		//アピールパワー加算値
		public float 	AppealPowerReinforcementAddDraw;
		//アピールレンジ加算値
		public float 	AppealRangeReinforcementAddDraw;
	}

	/// <summary>
	/// One entry per lure type; every method below uses the lure type as the index into m_LureInfo.
	/// </summary>
	[System.Serializable]
	public struct LureInfo
	{
		//動作可能なアクション数
		public int 			actionNum;
		//動作可能なアクションタイプ
		public BassLure.ActionType[]	m_ActionType;
		private float[] AppealPower;
		private float[] AppealRange;

		public LureAddPowerRange	AppealData;
		public string[] ActionTexture;	
		/// <summary>
		/// Indexed by stage index in getLureRangeBox, so it needs an entry for every stage that is
		/// queried.
		/// </summary>
		public BoxScale[] BoxScaleSize;
		/// <summary>
		/// Element i lists the actions unlocked once the lure level exceeds i: isLureActionCommand
		/// at level lv scans elements 0 to lv-1.
		/// </summary>
		public ActionCommand[] ActionCommand;

		//釣- fightで使用するルアー位置調整
		public Vector3 m_FightLurePosOffset;
	}
	[SerializeField] private LureInfo[] m_LureInfo;

	/// <summary>
	/// Added to the chosen box size only when ItemManager flag 2 is set.
	/// </summary>
	[SerializeField] private Vector3 m_AddSize;

	//ルアー強化最大値
	[SerializeField]
	[Tooltip("アピールパワー最大値:これ以上は値は上がりません")]
	private float m_AppealPowerMax;
	[Tooltip("アピールレンジ最大値:これ以上は値は上がりません")]
	[SerializeField]
	private float m_AppealRangeMax;

	[Tooltip("アピールポイントがたまった時に気付く確率")]
	[SerializeField]
	public float[]	m_NoticeProbability;
	
	[Tooltip("確率から外れた時アピールポイントを割合で減らす")]
	[SerializeField]
	public float	m_NotNoticeRate;

	#endregion
	#region Function
	/// <summary>
	/// ''ルアー情報を取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	public LureInfo[] getLureInfo()
	{
		// Returns the table's own array, so changes made by a caller to its elements change the
		// table.
		return m_LureInfo;
	}
	
	/// <summary>
	/// ルアー情報を取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	/// <param name="index">Index.</param>
	public LureInfo getLureInfo( int index )
	{
		// LureInfo is a struct, so this is a copy, but its array fields still point at the table's
		// arrays.
		return m_LureInfo[index];
	}

	//ルアーレベル情報からアクションを使用できるか
	public bool isLureActionCommand( int index, int lv , BassLure.ActionType actionType )
	{
		// Debug mode with the all-lures flag forces true; the scan below can only set ans to true,
		// so it never overrides this.
		bool ans = false;
		//全ルアーを使用可能かどうか
		int actionNum = m_LureInfo[index].ActionCommand.Length;
		if( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.DebugParams.isDebugAllLureFull == true)
		{
			ans = true;
		}
		for( int i = 0; i < (int)lv; i++ )
		{
			// A level above the number of ActionCommand entries yields false, e.g. 3 entries and
			// lv 4; lv 0 or below skips the loop and also yields false.
			if( actionNum < (int)lv )
			{
				break;
			}
			for( int j = 0; j < m_LureInfo[index].ActionCommand[i].m_ReleaseActionType.Length; j++ )
			{
				if( m_LureInfo[index].ActionCommand[i].m_ReleaseActionType[j] == actionType )
				{
					ans = true;
					// Leaves only the inner scan; the outer loop keeps going, but ans stays true.
					break;
				}
			}
		}
		return ans;
	}

	//ルアーレベル情報からLvを使用できるか
	public int	getLureActionLv( int index, BassLure.ActionType actionType )
	{
		// 0 is returned both when the action is in element 0 and when it is in no element.
		int ans = 0;
		int actionNum = m_LureInfo[index].ActionCommand.Length;
		// At most the first 10 ActionCommand entries are examined.
		for( int i = 0; i < (int)10; i++ )
		{
			// The do/while(false) block lets the break skip the scan for indexes past the end of
			// the array without leaving the for loop.
			do
			{
				if( actionNum <= i )
				{
					break;
				}
				for( int j = 0; j < m_LureInfo[index].ActionCommand[i].m_ReleaseActionType.Length; j++ )
				{
					if( m_LureInfo[index].ActionCommand[i].m_ReleaseActionType[j] == actionType )
					{
						ans = i;
						break;
					}
				}
			}while(false);
			// The loop stops at the first index above 0 that lists the action; a match in element
			// 0 leaves ans at 0, so the scan continues.
			if( ans != 0 )
			{
				break;
			}
		}
		return ans;
	}


	/*****************************************
	 * ルアーの強さレベル
	 * ***************************************/
	//ルアー範囲レベルの一番大きい値から、値を取得する
	public Vector3	getLureRangeBox( int stageindex, int luretype, int lv = -1 )
	{
		// Stays zero when stageindex is outside 0 to 9 or the stage has no box sizes.
		Vector3 maxRange = Vector3.zero;
		int maxNum = m_LureInfo[luretype].BoxScaleSize.Length;
		// -1 means "use the player's current level for this lure".
		if (lv == -1)
		{
			lv = Singleton<GameManager>.Instance.PlayerData.getLureLv( luretype );
		}

		for( int i = 0; i < 10; i++ )
		{
			if( i == stageindex )
			{
				for( int j = 0; j < m_LureInfo[luretype].BoxScaleSize[i].boxSize.Length; j++ )
				{
					// Each pass resets the result to element 0, so if no element matches lv-1 the
					// result is boxSize[0] with no offset. For example, with 3 sizes and lv 5 the
					// result is boxSize[0].
					maxRange = m_LureInfo[luretype].BoxScaleSize[i].boxSize[0];
					if( lv - 1 == j )
					{
						Vector3 RangeAddOffset = Vector3.zero;
						// The offset is only added on the matched-level path, never to the element
						// 0 fallback.
						if (Singleton<ItemManager>.Instance.FlagCheck (2) == true) {
							RangeAddOffset = m_AddSize;
						}
						maxRange = m_LureInfo [luretype].BoxScaleSize [i].boxSize [j];
						maxRange += RangeAddOffset;
						break;
					}

				}
			}
		}
		return maxRange;
	}

	public float getLurePowerLv( int luretype, int lv = -1 )
	{
		// Returns AppealPowerInit + lv × AppealPowerAdd by repeated addition; for example, init
		// 10, step 2 and lv 3 give 16. Any lv of 0 or below, including the default -1, returns the
		// initial value.
		float ans = m_LureInfo[luretype].AppealData.AppealPowerInit;
		float AddPower = m_LureInfo[luretype].AppealData.AppealPowerAdd;
		float Power = ans;
		if (lv != -1)
		{
			for (int i = 0; i < (int)lv; i++)
			{
				Power += AddPower;
			}
		}
		return Power;
	}
	
	/// <summary>
	/// Same scheme as getLurePowerLv, but using the range initial value and the range step.
	/// </summary>
	public float getLureRangeLv( int luretype, int lv = -1 )
	{
		float ans = m_LureInfo[luretype].AppealData.AppealRangeInit;
		float AddPower = m_LureInfo[luretype].AppealData.AppealRangeAdd;
		float Power = ans;
		if (lv != -1)
		{
			for (int i = 0; i < (int)lv; i++)
			{
				Power += AddPower;
			}
		}
		return Power;
	}

	/// <summary>
	/// Like getLurePowerLv, but each level adds AppealPowerReinforcementAddDraw instead of
	/// AppealPowerAdd.
	/// </summary>
	public float getLurePowerLvReinforcement( int luretype, int lv = -1 )
	{
		float ans = m_LureInfo[luretype].AppealData.AppealPowerInit;
		float AddPower = m_LureInfo[luretype].AppealData.AppealPowerReinforcementAddDraw;
		float Power = ans;
		if (lv != -1)
		{
			for (int i = 0; i < (int)lv; i++)
			{
				Power += AddPower;
			}
		}
		return Power;
	}
	
	/// <summary>
	/// Like getLureRangeLv, but using AppealRangeReinforcementAddDraw as the per-level step.
	/// </summary>
	public float getLureRangeLvReinforcement( int luretype, int lv = -1 )
	{
		float ans = m_LureInfo[luretype].AppealData.AppealRangeInit;
		float AddPower = m_LureInfo[luretype].AppealData.AppealRangeReinforcementAddDraw;
		float Power = ans;
		if (lv != -1)
		{
			for (int i = 0; i < (int)lv; i++)
			{
				Power += AddPower;
			}
		}
		return Power;
	}
	
	/// <summary>
	/// Only reports the cap; the level methods above do not clamp their results to it.
	/// </summary>
	public float getLurePowerMax()
	{
		return m_AppealPowerMax;
	}

	public float getLureRangeMax()
	{
		return m_AppealRangeMax;
	}
	#endregion
}
