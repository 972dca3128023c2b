// Stand-in for the flocking asset's SchoolController (a school that spawns and holds its fish), as this
// game extended it: it spawns fish from its FishPrefabTable by type and size, hands the game's fish to
// FishManager, and gives each fish waypoints around its base point. It uses the game's types (Fish,
// FishManager, FishPrefabTable), so it is compiled with the game, not in Stubs.csproj.
using System.Collections.Generic;
using UnityEngine;

public class SchoolController : MonoBehaviour
{
	// 魚を置く層（デバッグ表示・強制配置用）
	public enum PositionType
	{
		Shallow,
		Middle,
		Deep,
		Bottom,
	}

	[SerializeField] protected FishPrefabTable m_FishPrefab;
	/// <summary>この群れで出す魚の種類（[0] が SetFishScaleNum で出る）</summary>
	public FishManager.FishType[] m_AddFishType = new FishManager.FishType[1];
	/// <summary>基準点からの水平の広がり</summary>
	public float _spawnSphere = 5.0f;
	/// <summary>基準点からの上下の広がり</summary>
	public float _spawnSphereDepth = 2.0f;
	/// <summary>ボスを出す群れ</summary>
	public bool IsBossActive = false;

	[System.NonSerialized] public List<SchoolChild> _roamers = new List<SchoolChild>();

	// 群れ全体の範囲（この半径の外へは目的地を選ばない。0 なら制限なし）
	protected float mBaseArea;
	// 魚ごとの基準点と今の目的地（FishNumber が添え字）
	protected Vector3[] mBaseWaypoints;
	protected Vector3[] mPosBuffer;

	public FishManager.FishType[] getAddFishType()
	{
		return m_AddFishType;
	}

	/// <summary>群れの中の適当な位置</summary>
	public Vector3 GetRandomBasePosition()
	{
		return transform.position + RandomOffset(_spawnSphere, _spawnSphereDepth);
	}

	/// <summary>撒き餌の群れを kindNum 匹分用意する</summary>
	public void InitBaitWinding(int kindNum)
	{
		_roamers.Clear();
		mBaseWaypoints = new Vector3[kindNum];
		mPosBuffer = new Vector3[kindNum];
	}

	/// <summary>m_AddFishType[0] の魚を size で basePos から area の範囲に出す</summary>
	public void SetFishScaleNum(SchoolChild.SizeType size, Vector3 basePos, float area, bool isBoss)
	{
		if (isBoss)
		{
			IsBossActive = true;
		}
		SpawnFish(size, basePos, area, m_AddFishType[0], _roamers.Count);
	}

	/// <summary>type の魚を size で出して返す（index は群れの中の番号）</summary>
	public Fish SetFishScaleNum_Return(SchoolChild.SizeType size, Vector3 basePos, float area, FishManager.FishType type, int index)
	{
		return SpawnFish(size, basePos, area, type, index);
	}

	/// <summary>群れに加えた魚を群れの下に置く（親が無いときだけ）</summary>
	public void AddChildToParent(Transform child)
	{
		if (child.parent == null)
		{
			child.SetParent(transform, true);
		}
	}

	private Fish SpawnFish(SchoolChild.SizeType size, Vector3 basePos, float area, FishManager.FishType type, int index)
	{
		Vector3 centre = basePos != Vector3.zero ? basePos : transform.position;
		Vector3 pos = centre + RandomOffset(area, 0f);
		Fish fish = Instantiate(m_FishPrefab.FishPrefab[(int)type], pos, Quaternion.Euler(0f, Random.Range(0f, 360f), 0f), transform);
		if (mBaseWaypoints == null || index >= mBaseWaypoints.Length)
		{
			System.Array.Resize(ref mBaseWaypoints, index + 1);
			System.Array.Resize(ref mPosBuffer, index + 1);
		}
		mBaseWaypoints[index] = pos;
		mBaseArea = area;

		SchoolChild child = fish.GetComponent<SchoolChild>();
		if (child != null)
		{
			child._spawner = this;
			child.FishNumber = index;
			child.basePos = Vector3.zero;
			child.setSizeType(size);
			_roamers.Add(child);
		}
		// ゲーム中は FishManager に渡す（泳ぎは FishManager が GameUpdate で進める）
		if (Singleton<FishManager>.IsCreateAlive)
		{
			Singleton<FishManager>.Instance.addFishList(fish);
			if (child != null)
			{
				Singleton<FishManager>.Instance.addSchoolChild(child);
				child.mManaged = true;
			}
		}
		return fish;
	}

	/// <summary>その魚の次の目的地：基準点のまわり、群れの範囲の中</summary>
	internal Vector3 NextWaypoint(SchoolChild child)
	{
		int index = child.FishNumber;
		bool hasIndex = mBaseWaypoints != null && index >= 0 && index < mBaseWaypoints.Length;
		Vector3 centre = child.basePos != Vector3.zero ? child.basePos : (hasIndex ? mBaseWaypoints[index] : transform.position);
		Vector3 point = centre + RandomOffset(_spawnSphere, _spawnSphereDepth);
		if (mBaseArea > 0f)
		{
			Vector3 offset = point - transform.position;
			float height = offset.y;
			offset.y = 0f;
			if (offset.magnitude > mBaseArea)
			{
				offset = offset.normalized * mBaseArea;
			}
			point = transform.position + offset + Vector3.up * height;
		}
		if (hasIndex && mPosBuffer != null && index < mPosBuffer.Length)
		{
			mPosBuffer[index] = point;
		}
		return point;
	}

	/// <summary>水平に半径 radius の円の中、上下に ±depth/2 の適当なずれ</summary>
	internal static Vector3 RandomOffset(float radius, float depth)
	{
		float angle = Random.Range(0f, 360f) * Mathf.Deg2Rad;
		float dist = Mathf.Sqrt(Random.Range(0f, 1f)) * radius;
		return new Vector3(Mathf.Cos(angle) * dist, Random.Range(-depth, depth) * 0.5f, Mathf.Sin(angle) * dist);
	}
}
