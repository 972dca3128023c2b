/*
 * An Inspector table of scripted tournament opponents. Each entry has a name, avatar numbers, a
 * level, a flag, and a list of timed catches giving fish type, weight, length and allowed error.
 * Getters return the whole array or one entry.
 */
using UnityEngine;

public class TournamentNpcDataTbl : MonoBehaviour {
	#region Variable declaration


	[System.Serializable]
	public struct TournamentNpcFishData{
		public int playDataTime;					// 時間
		public FishManager.FishType playDataFishKind;		// 魚種(0～17)
		public int playDataWeight;					// グラム
		public int playDataLength;					// 長さ
		public int weightRange;						// グラム範囲：誤差
		public int lengthRange;						// 長さ範囲：誤差
	}

	//ミッション、トーナメント情報
	[System.Serializable]
	public struct TournamentNpcData
	{
		public string mPlayerName;		//プレイヤーの名前
		public int mAvatarFace;			//プレイヤーのアバター
		public int mAvatarBody;			//プレイヤーのアバター
		public int mAvatarBoat;			//プレイヤーのアバター
		public int mPlayerLv;			//プレイヤーのレベル
		/// <summary>
		/// Only stored here; this class attaches no behaviour to the flag.
		/// </summary>
		public bool mSubFishNumFlag;	//補助魚番号使用フラグ


		public TournamentNpcFishData[] mTournamentNpcFishData;
	}
	/// <summary>
	/// The field is public as well as serialized, so callers can also reach the array directly
	/// without the getters.
	/// </summary>
	[SerializeField] public TournamentNpcData[] m_TournamentNpcData;
	#endregion
	#region Function
	/// <summary>
	/// トーナメントNPCイベントデータ情報を取得する
	/// </summary>
	/// <returns>MissionInfo</returns>
	public TournamentNpcData[] getTournamentNpcData()
	{
		return m_TournamentNpcData;
	}
	
	/// <summary>
	/// トーナメントNPCイベントデータ情報を取得する
	/// </summary>
	/// <returns>MissionInfo</returns>
	/// <param name="index">Index.</param>
	public TournamentNpcData getTournamentNpcData( int index )
	{
		return m_TournamentNpcData[index];
	}
	#endregion
}
