/*
 * Stores, for each mission, the conditions that unlock it, as edited in the Inspector. Each
 * MissionInfoRelease entry holds several kinds of unlock criteria, an AND/OR flag, and up to
 * missionDataNum prerequisite mission numbers, where -1 marks an empty slot. OnValidate keeps the
 * outer array at exactly Bass3Define.MissionMaxNum entries, replaces null entries, and resizes
 * every MissionData array. The getters return either the whole array or one entry.
 */
using UnityEngine;

/// <summary>
/// /*mission解除用パラメータ*/
/// </summary>
public class MissionInfoReleaseTbl : MonoBehaviour {
	#region Variable declaration
	//mission情報
	[System.Serializable]
	public class MissionInfoRelease{
		//mission解除方法32/4=8　8つ分
		public GameManager.MissionReleaseType	missionType;

		//mission解除種類 1つ
		public GameManager.CourseType	courseType;
		//mission解除ミッション番号合致   1つ
		public int	courseTypeMission;

		//mission解除lv星数 1つ
		public int	Lv_MissionStarNo;
		
		//mission解除プレイヤーLv 1つ
		public int	playerLv;
		
		//mission解除ミッションポイントを獲得したミッション番号 1つ
		public int	MissionPointStarNo;
			
		//mission解除ミッションをクリアした星獲得数の番号 1つ
		public int	MissionStarNo;
		//mission解除ミッションをクリアした星獲得数	1つ
		public int StarNum;

		//mission解除ミッションをクリアしたミッションポイントの番号 1つ
		public int	MissionPointCrearNo;
		
		//mission解除ミッションをクリアしたミッションの番号 1つ
		public int	MissionCrearNo;
		//mission解除ミッションをクリアした星獲得数	1つ
		public int CrearNum;

		//マスターmission解除ミッションをクリアしたミッションポイントの番号 1つ
		public int	S_MissionPointCrearNo;
		
		//マスターmission解除ミッションをクリアしたミッションの番号 1つ
		public int	S_MissionCrearNo;
		//マスターmission解除ミッションをクリアした星獲得数	1つ
		public int S_CrearNum;

		//ミッションクリア数 1つ
		public int MissionReleaseNum;
		//解放フラグ　解放条件AND OPRE,
		//ANDならfalse　 ORならtrue
		public bool isAndOr;
		//番号(1-8))
		public int PointNo;
		//解除に必要なミッション番号 未使用は-1
		public int[] MissionData = new int[MissionInfoReleaseTbl.missionDataNum];

		/// <summary>
		/// The field initializer has already created MissionData, so this marks every slot as empty
		/// (-1) for a new entry.
		/// </summary>
		public MissionInfoRelease()
		{
			if( MissionData != null && MissionData.Length != 0 )
			{
				for( int i = 0; i < MissionData.Length; i++ )
				{
					MissionData[i] = -1;
				}
			}
		}

		//設定されているミッション番号の数を取得する
		public int getMissionDataNum()
		{
			int num = 0;
			// Counts the slots that are not -1; for example, {3,-1,7,-1,-1} gives 2. A null or
			// empty array gives 0.
			if( MissionData != null && MissionData.Length != 0 )
			{
				for( int i = 0; i < MissionData.Length; i++ )
				{
					if( MissionData[i] != -1 )
					{
						num++;
					}
				}
			}
			return num;
		}
	}
	/// <summary>
	/// MissionInfoRelease is a class, so the array initializer creates null slots, which OnValidate
	/// later replaces with default entries.
	/// </summary>
	[SerializeField] private MissionInfoRelease[] m_MissionInfo = new MissionInfoRelease[Bass3Define.MissionMaxNum]; 

	public MissionInfoRelease[] getMissionInfoRelease()
	{
		return m_MissionInfo;
	}

	private static readonly int missionDataNum = 5;
	#endregion
	#region Function
	/// <summary>
	/// ミッション解除情報を取得する
	/// </summary>
	/// <returns>MissionInfo</returns>
	/// <param name="index">Index.</param>
	public MissionInfoRelease getMissionInfoRelease( int index )
	{
		return m_MissionInfo[index];
	}
	#endregion

	void OnValidate()
	{
		// Array.Resize truncates extra entries or pads with null; the loop below fills that
		// padding.
		if ( null != m_MissionInfo && m_MissionInfo.Length != Bass3Define.MissionMaxNum)
		{
			System.Array.Resize( ref m_MissionInfo, Bass3Define.MissionMaxNum );
		}
		if ( null != m_MissionInfo )
		{
			for( int i = 0; i < m_MissionInfo.Length; i++ )
			{
				if( null == m_MissionInfo[i] )
				{
					m_MissionInfo[i] = new MissionInfoRelease();
				}
				// Brings every entry's prerequisite list to missionDataNum slots, truncating any
				// longer list.
				System.Array.Resize( ref m_MissionInfo[i].MissionData, missionDataNum );
			}
		}
	}

	~MissionInfoReleaseTbl()
	{
	}
}
