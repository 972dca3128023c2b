/*
 * A serializable plain class, not a MonoBehaviour, so it lives inside another serialized object;
 * NPCInfoTblManager keeps an array of these indexed by course type. Each NPCInfo entry bundles
 * naming, catch and move chances, speeds, appearance paths and numbers, and catchable-fish data.
 */
using UnityEngine;

[System.Serializable]
public class NPCInfoTbl{
	//釣果データ
	[System.Serializable]
	public struct NpcFishingData{
		/// <summary>
		/// NPCInfo holds these chances and speeds both directly and again inside npcFishingData;
		/// nothing in this class reconciles the two copies.
		/// </summary>
		[ Header("NPC名")][SerializeField] public string Name;
		/// <summary>
		/// This is NPCInfoTbl.NpcFishInfo, a separate type from NPCChallengeFishTbl.NpcFishInfo
		/// even though their fields match.
		/// </summary>
		[ Header("釣れる魚の判定用")][SerializeField] public NpcFishInfo[] fishInfo;
		[ Header("フィッシュオンする確立")][SerializeField] public int fishCatchEstablishment;
		[ Header("移動する確率")][SerializeField] public int moveEstablishment;
		[ Header("リトリーブスピード")][SerializeField] public float retrieveSpeed;
		[ Header("ファイトスピード")][SerializeField] public float fightSpeed;
		[ Header("制限時間")][SerializeField] public float limitTime;
	}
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

	// NPCデータ
	[System.Serializable]
	public struct NPCInfo
	{
		//名前
		[ Header("名前")] [SerializeField]public string Name;
		//NPC名前のテキストファイルのパス
		[Tooltip("NPC名前のテキストファイルのパス")]
		[SerializeField]public string NpcNamePass;
		//釣果データ
		[ Header("釣果データ")][SerializeField]public NpcFishingData npcFishingData;
		//フィッシュオンする確立
		[Tooltip("フィッシュオンする確立")]
		[SerializeField]public int fishCatchEstablishment;
		//移動する確率
		[Tooltip("移動する確率")]
		[SerializeField]public int moveEstablishment;
		//リトリーブスピード
		[Tooltip("リトリーブスピード")]
		[SerializeField]public float retrieveSpeed;
		//ファイトスピード
		[Tooltip("ファイトスピード")]
		[SerializeField]public float fightSpeed;
		//顔テクスチャパス
		[Tooltip("顔テクスチャパス")]
		[SerializeField]public string faceTexturePath;
		//顔使用モデル
		[Tooltip("顔使用モデル")]
		[SerializeField]public string faceUseModel;
		//体テクスチャパス
		[Tooltip("体テクスチャパス")]
		[SerializeField]public string bodyTexturePath;
		//釣れる魚情報
		[SerializeField]public NpcFishInfo[] fishInfo;
		//NPCの順位表示　顔番号　0~19
		[Tooltip("NPCの順位表示 顔番号 0~19")]
		[SerializeField]public int npcFaceNumber;
		//NPCの順位表示　服番号　0~19
		[Tooltip("NPCの順位表示 服番号 0~19")]
		[SerializeField]public int npcClothesNumber;
		//ボートのテクスチャ番号　0~5
		[Tooltip("ボートのテクスチャ番号 0~5")]
		[SerializeField]public int npcBoatNumber;
	}

	[SerializeField] private NPCInfo[] m_NPCInfo;
	#region Function
	/// <summary>
	/// ''NPCの情報を取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	public NPCInfo[] getFishInfo()
	{
		return m_NPCInfo;
	}

	/// <summary>
	/// NPCの情報を取得する
	/// </summary>
	/// <returns>fishInfo</returns>
	/// <param name="index">Index.</param>
	public NPCInfo getFishInfo( int index )
	{
		// Clamps the index into range, e.g. -3 gives element 0 and 99 with 5 entries gives element
		// 4; an empty array still throws, because the upper bound becomes -1.
		return m_NPCInfo[Mathf.Clamp(index, 0, m_NPCInfo.Length-1)];
	}
	#endregion
}
