/*
 * Spawns fish inside a tank whose size is measured from its own mesh collider. In player-tank mode
 * it uses the player's saved fish list; otherwise it picks random prefabs, optionally limited by a
 * type mask. Awake measures the tank and the no-spawn zone, Start builds every fish and then
 * disables the tank collider, and ChangeBassPoint later moves the already spawned fish to new
 * spots. Each fish is added to m_FishTask and _roamers, linked back to this spawner, and its spawn
 * point is stored in mBaseWaypoints at its own number. Those arrays must therefore be sized before
 * any fish is made. PushChange flips the tank mode, saves and reloads the menu scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class AquariumFishGenerator : SchoolController  // 魚の生成を行う
{
	[SerializeField][Header("魚の集合地点")]
	private GameObject m_FishSummary;
	[SerializeField][Header("配置禁止エリア")]
	private GameObject m_ForbiddenEntry;
	[SerializeField][Header("生成する個数")]
	private int m_FishNum = 0;
	[SerializeField][Header("マイ水槽のGUI")]
	private GameObject m_MyWaterTankGUI;
	[SerializeField][Header("生成する場所")]
	private FishCreatePosManager m_FishCreatePosManager = null;
	/// <summary>
	/// Each set bit i selects fish type i, so a mask of 0b101 allows types 0 and 2; zero means no
	/// filter and any prefab may be chosen.
	/// </summary>
	[SerializeField][Header("特定の魚のみのマスク")]
	[EnumMask]
	private FishManager.FishType m_TargetFishTypeMask = 0;

	// 魚のスポナーに使用
	[System.NonSerialized]
	public List<Fish> m_FishTask = new List<Fish>();

	/// <summary>
	/// Outer radius, no-spawn radius and half height in world units, filled in Awake and read by
	/// every spawn position calculation.
	/// </summary>
	float mAquariumRadius = 0.0f;
	float mForbiddenEntry = 0.0f;
	float mAquariumHeight = 0.0f;
	FishExcelData mFishData;

	/// <summary>
	/// Maps a fish number to an index into the fixed spawn points; it is only assigned when a spawn
	/// point manager is set.
	/// </summary>
	int[] mNumNumber;
	
	/// <summary>
	/// Types decoded from the mask in CreateAquarium; left unset when the mask is zero, so it is
	/// read only behind a nonzero-mask check.
	/// </summary>
	FishManager.FishType[] m_TargetFishType;
	
	public GameObject MyWaterTankGUI
	{
		get { return m_MyWaterTankGUI;}
	}

	void Awake()
	{
		// メッシュの頂点をすべて確認し、最も大きい値を代入
		var vertices = gameObject.GetComponent<MeshCollider> ().sharedMesh.vertices;
		var vertices2 = m_ForbiddenEntry.GetComponent<MeshCollider> ().sharedMesh.vertices;

		for (int i = 0; i < vertices.Length; ++i) 
		{
			// Keeps the largest local x and y over all vertices; starting from zero means a mesh
			// lying entirely on the negative side gives 0.
			mAquariumRadius = mAquariumRadius < vertices[i].x ? vertices[i].x : mAquariumRadius;
			mAquariumHeight = mAquariumHeight < vertices[i].y ? vertices[i].y : mAquariumHeight;
			mForbiddenEntry = mForbiddenEntry < vertices2[i].x ? vertices2[i].x : mForbiddenEntry;
		}

		// 実際に魚の生成できる範囲にするため
		mAquariumRadius *= transform.localScale.x;
		mAquariumHeight *= transform.localScale.y;
		// The no-spawn size is scaled by both the tank's x scale and its own, e.g. max x 0.5, tank
		// scale 10 and own scale 0.4 give 2 units.
		mForbiddenEntry *= transform.localScale.x * m_ForbiddenEntry.GetComponent<MeshCollider> ().transform.localScale.x;

		Singleton<DebugManager>.Instance.DebugLog("AquariumFishGenerator:" + mAquariumRadius + " " + mForbiddenEntry);

		if (m_MyWaterTankGUI) 
		{
			m_MyWaterTankGUI.SetActive (Singleton<GameManager>.Instance.PlayerData.IsMyWaterTank);
		}

		// CreateFish reads this data to pick a size band for each saved fish.
		mFishData = Resources.Load ("Data/FishInfo") as FishExcelData;

		// 特定の座標に生成する
		if (m_FishCreatePosManager) {
			mNumNumber = new int[m_FishNum];
			mNumNumber = Utility.MultipleRandom (10, 0, 10);
		}
	}

	void Start ()
	{
		CreateAquarium ();
		// Disabled only after every fish exists; its mesh was needed only for the measurements in
		// Awake.
		gameObject.GetComponent<MeshCollider> ().enabled = false;
	}

	void CreateAquarium ()
	{
		// Player-tank mode also requires the GUI to be assigned; without it the random branch runs
		// even when the flag is set.
		if (Singleton<GameManager>.Instance.PlayerData.IsMyWaterTank && m_MyWaterTankGUI) {
			int fishNum = Singleton<GameManager>.Instance.PlayerData.GetFishNum ();
			// Sized to the fish count first because each create call writes mBaseWaypoints at
			// index num.
			mBaseWaypoints = new Vector3[fishNum];
			mPosBuffer = new Vector3[fishNum];

			for (int i = 0; i < fishNum; ++i) {
				CreateFish (i, Singleton<GameManager>.Instance.PlayerData.FishSizeRankingList [i]);
			}

		} else {
			if (m_TargetFishTypeMask != 0) {
				List<FishManager.FishType> _list = new List<FishManager.FishType> ();
				
				for (int i = 0; i < 32; ++i) {
					if (((int)m_TargetFishTypeMask & (1 << i)) != 0) {
						_list.Add ((FishManager.FishType)i);
					}
				}
				
				m_TargetFishType = _list.ToArray ();
			}
			
			mBaseWaypoints = new Vector3[m_FishNum];
			mPosBuffer = new Vector3[m_FishNum];

			for (int i = 0; i < m_FishNum; ++i) {
				RandomCreateFish (i);
			}
		}
	}

	void RandomCreateFish (int num)
	{
		// どの魚を生成するか
		int fishTypeNum = 0;
		if (m_TargetFishTypeMask != 0) {
			// The clamp keeps the drawn number inside 0..Length-1, and the chosen type's integer
			// value then serves as the prefab index.
			fishTypeNum = Mathf.Clamp (Utility.Random (0, m_TargetFishType.Length + 1), 0, m_TargetFishType.Length - 1);
			fishTypeNum = (int)m_TargetFishType [fishTypeNum];
		} else {
			fishTypeNum = Mathf.Clamp (Utility.Random (0, m_FishPrefab.FishPrefab.Length + 1), 0, m_FishPrefab.FishPrefab.Length - 1);
		}
	
		
		// どの向きに生成するか
		float value = Utility.Random (-180, 180);
		float rotation = value * Mathf.Deg2Rad;
		Vector3 direction = new Vector3 (Mathf.Cos (rotation), Mathf.Sin (rotation), 0.0f);
		
		// 生成する座標の決定
		int randomNum = Utility.Random (0, 2);
		int randomNum2 = Utility.Random (0, 2);
		float randomCount = (randomNum == 0 ? -1 : 1);
		float randomCount2 = (randomNum2 == 0 ? -1 : 1);
		
		// x and z each take a value between the signed no-spawn and outer radii, with an
		// independent random sign, and y lies within plus or minus the half height.
		Vector3 seeingPos = new Vector3 (Utility.Random (mAquariumRadius * randomCount2, mForbiddenEntry * randomCount2), Utility.Random (-mAquariumHeight, mAquariumHeight), Utility.Random (mAquariumRadius * randomCount, mForbiddenEntry * randomCount));
		// 生成する座標の決定
		randomNum = Utility.Random (0, 2);
		randomNum2 = Utility.Random (0, 2);
		randomCount = (randomNum == 0 ? -1 : 1);
		
		float preY = seeingPos.y;
		seeingPos.y = 0.0f;
		// Only the horizontal direction survives normalization, and the distance is again drawn
		// between the two radii with a random sign. With radius 5, no-spawn 2 and sign -1, the
		// fish lands 2 to 5 units from the center, opposite the drawn direction.
		Vector3 pos = transform.position + seeingPos.normalized * Utility.Random (mAquariumRadius * randomCount, mForbiddenEntry * randomCount);

		// 特定の場所に生成する
		if (m_FishCreatePosManager) {
			// A fixed spawn point replaces the computed position, but the random height offset is
			// still added below.
			pos = m_FishCreatePosManager.FishCreatePos [mNumNumber [num]].position;
		}

		pos.y = preY + pos.y;
		
		// FishPrefabから対象番号の魚を生成
		Fish fish = Instantiate (m_FishPrefab.FishPrefab [fishTypeNum], pos, Quaternion.Euler (Vector3.zero), m_FishSummary.transform) as Fish;
		m_FishTask.Add (fish);
		
		SchoolChild fishSchool = fish.GetComponent<SchoolChild> ();
		fishSchool._spawner = this;
		fishSchool.FishNumber = num;
		fishSchool.StuckCounter = 1000.0f;
		fishSchool.basePos = Vector3.zero;
		// 特定の向きに生成する
		if (m_FishCreatePosManager) {
			fishSchool.transform.localRotation = m_FishCreatePosManager.FishCreatePos [mNumNumber [num]].localRotation;
		}
		
		_roamers.Add (fishSchool);
		
		AddChildToParent (fishSchool.transform);
		
		// The spawn point becomes this fish's base waypoint; mBaseArea gets the same radius on
		// every call.
		mBaseWaypoints[num] = pos;
		mBaseArea = mAquariumRadius;
	}

	/// <summary>
	/// Uses the same random placement without fixed spawn points. The prefab comes from the saved
	/// fish type, and the size band comes from the saved length.
	/// </summary>
	void CreateFish (int num, SaveData.PlayerData.FishSizeRanking info)
	{
		float value = Utility.Random (-180, 180);
		float rotation = value * Mathf.Deg2Rad;
		Vector3 direction = new Vector3 (Mathf.Cos (rotation), Mathf.Sin (rotation), 0.0f);
		
		// 生成する座標の決定
		int randomNum = Utility.Random (0, 2);
		int randomNum2 = Utility.Random (0, 2);
		float randomCount = (randomNum == 0 ? -1 : 1);
		float randomCount2 = (randomNum2 == 0 ? -1 : 1);
		
		Vector3 seeingPos = new Vector3 (Utility.Random (mAquariumRadius * randomCount2, mForbiddenEntry * randomCount2), Utility.Random (-mAquariumHeight, mAquariumHeight), Utility.Random (mAquariumRadius * randomCount, mForbiddenEntry * randomCount));
		
		// 生成する座標の決定
		randomNum = Utility.Random (0, 2);
		randomNum2 = Utility.Random (0, 2);
		randomCount = (randomNum == 0 ? -1 : 1);
		
		float preY = seeingPos.y;
		seeingPos.y = 0.0f;
		Vector3 pos = transform.position + seeingPos.normalized * Utility.Random (mAquariumRadius * randomCount, mForbiddenEntry * randomCount);
		
		pos.y = preY + pos.y;

		SchoolChild.SizeType size = SchoolChild.SizeType.Monster;
		
		// Checks size bands from 3 (Small) down to 0 (Monster) and keeps the first, the smallest
		// band whose Total still reaches the fish length; a length above every band stays Monster.
		for (int i = 3; i > -1; --i) 
		{
			float total = mFishData.BassFishData [(int)info.Fish].SizeRange [i].Total;
			
			
			// Example: if band 3 has Total 30 and band 2 has Total 40, a 35-unit fish fails band 3
			// and gets band 2.
			if (total >= info.FishLength) 
			{
				size = (SchoolChild.SizeType)i;
				break;
			}
		}
		
		// FishPrefabから対象番号の魚を生成
		Fish fish = Instantiate (m_FishPrefab.FishPrefab [(int)info.Fish], pos, Quaternion.Euler (Vector3.zero), m_FishSummary.transform) as Fish;
		m_FishTask.Add (fish);
		
		SchoolChild fishSchool = fish.GetComponent<SchoolChild> ();
		fishSchool._spawner = this;
		fishSchool.FishNumber = num;
		
		fishSchool.basePos = pos;
		fishSchool.setSizeType(size);
		fishSchool.StuckCounter = 1000.0f;
		_roamers.Add (fishSchool);
		
		AddChildToParent (fishSchool.transform);
		
		mBaseWaypoints[num] = pos;
		mBaseArea = mAquariumRadius;
	}

	/// <summary>
	/// Rebuilds each roamer's position by index with the placement rules of RandomCreateFish,
	/// resets its basePos and base waypoint, and then has it pick new waypoints.
	/// </summary>
	public void ChangeBassPoint()
	{
		for (int i = 0; i < _roamers.Count; i++) 
		{
			// どの魚を生成するか
			int fishTypeNum = Mathf.Clamp (Utility.Random (0, m_FishPrefab.FishPrefab.Length + 1), 0, m_FishPrefab.FishPrefab.Length - 1);
			
			// どの向きに生成するか
			float value = Utility.Random (-180, 180);
			float rotation = value * Mathf.Deg2Rad;
			Vector3 direction = new Vector3 (Mathf.Cos (rotation), Mathf.Sin (rotation), 0.0f);
			
			// 生成する座標の決定
			int randomNum = Utility.Random (0, 2);
			int randomNum2 = Utility.Random (0, 2);
			float randomCount = (randomNum == 0 ? -1 : 1);
			float randomCount2 = (randomNum2 == 0 ? -1 : 1);
			
			Vector3 seeingPos = new Vector3 (Utility.Random (mAquariumRadius * randomCount2, mForbiddenEntry * randomCount2), Utility.Random (-mAquariumHeight, mAquariumHeight), Utility.Random (mAquariumRadius * randomCount, mForbiddenEntry * randomCount));
			// 生成する座標の決定
			randomNum = Utility.Random (0, 2);
			randomNum2 = Utility.Random (0, 2);
			randomCount = (randomNum == 0 ? -1 : 1);
			
			float preY = seeingPos.y;
			seeingPos.y = 0.0f;
			Vector3 pos = transform.position + seeingPos.normalized * Utility.Random (mAquariumRadius * randomCount, mForbiddenEntry * randomCount);

			// 特定の場所に生成する
			if (m_FishCreatePosManager) {
				pos = m_FishCreatePosManager.FishCreatePos [mNumNumber [i]].position;
			}

			pos.y = preY + pos.y;
			
			_roamers[i].basePos = Vector3.zero;
			_roamers[i].transform.position = pos;
			
			mBaseWaypoints [i] = pos;

			_roamers [i].SetRandomWaypointMulti ();
		}

		mBaseArea = mAquariumRadius;
	}

	void PushChange()
	{
		Singleton<SoundManager>.Instance.PlaySE ("seButton");

		// Toggles the saved mode. IsAboutAquarium is set only when switching into the player's
		// tank, and the flags are set before Save and the scene load.
		Singleton<GameManager>.Instance.PlayerData.IsMyWaterTank = !Singleton<GameManager>.Instance.PlayerData.IsMyWaterTank;

		if (Singleton<GameManager>.Instance.PlayerData.IsMyWaterTank) {
			Singleton<GameManager>.Instance.IsAboutAquarium = true;
		}

		Singleton<GameManager>.Instance.IsChangeAquarium = true;
		Singleton<GameManager>.Instance.Save ();
		Singleton<GameManager>.Instance.LoadNextScene ("MainMenu");
	}
}
