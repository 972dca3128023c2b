// Stand-in for the flocking asset's SchoolChild (one fish of a school), as this game extended it: its
// size types, and plain roaming from waypoint to waypoint around its place in the school. It uses the
// game's types (StageCameraManager), so it is compiled with the game, not in Stubs.csproj.
using UnityEngine;

public class SchoolChild : MonoBehaviour
{
	// 大きさの種類（0:Monster 1:Big 2:Middle 3:Small、None は指定なし）
	public enum SizeType
	{
		None = -1,
		Monster = 0,
		Big,
		Middle,
		Small,
		Boss = Monster,
		Medium = Middle,
	}

	/// <summary>SizeType の数（None を除く）</summary>
	public const int SizeNum = 4;

	[System.NonSerialized] public SchoolController _spawner;
	/// <summary>群れの中での番号（群れの基準点の添え字）</summary>
	[System.NonSerialized] public int FishNumber;
	/// <summary>今の目的地へ向かっている秒数。大きくなると目的地を選び直す</summary>
	[System.NonSerialized] public float StuckCounter;
	/// <summary>泳ぎ回る中心（zero なら群れの基準点）</summary>
	[System.NonSerialized] public Vector3 basePos;
	/// <summary>出現・消滅のスケールアニメ中（スケールを触らない）</summary>
	[System.NonSerialized] public bool isFadeAnime;

	[SerializeField] private float m_Speed = 1.0f;
	[SerializeField] private float m_TurnSpeed = 2.0f;
	[SerializeField] private float m_StuckTime = 8.0f;
	// SizeType ごとのスケール倍率（Monster, Big, Middle, Small）
	[SerializeField] private float[] m_SizeScale = new float[] { 2.0f, 1.5f, 1.0f, 0.7f };

	private SizeType mSizeType = SizeType.Middle;
	private Vector3 mPrefabScale;
	private Vector3 mScale;
	private Vector3 mWaypoint;
	private bool mHasWaypoint;
	// FishManager が GameUpdate を呼ぶ（自分の Update では動かない）
	internal bool mManaged;

	void Awake()
	{
		mPrefabScale = transform.localScale;
		mScale = mPrefabScale;
	}

	void Update()
	{
		if (!mManaged)
		{
			GameUpdate();
		}
	}

	public SizeType getSizeType()
	{
		return mSizeType;
	}

	/// <summary>大きさを決めてスケールに反映する</summary>
	public void setSizeType(SizeType size)
	{
		mSizeType = size;
		int index = (int)size;
		float rate = index >= 0 && index < m_SizeScale.Length ? m_SizeScale[index] : 1.0f;
		mScale = mPrefabScale * rate;
		if (!isFadeAnime)
		{
			transform.localScale = mScale;
		}
	}

	/// <summary>今のスケールをこの魚のスケールとして覚える</summary>
	public void SetInitScale()
	{
		mScale = transform.localScale;
	}

	/// <summary>カメラが切り替わったとき：この魚のスケールに戻す（アニメ中は触らない）</summary>
	public void ChangeScaling(StageCameraManager.CameraType cameraType)
	{
		if (isFadeAnime)
		{
			return;
		}
		transform.localScale = mScale;
	}

	/// <summary>1フレーム分泳ぐ：目的地へ向きを変えながら進み、着くか行き詰まったら次を選ぶ</summary>
	public void GameUpdate()
	{
		float dt = Time.deltaTime;
		if (dt <= 0f)
		{
			return;
		}
		StuckCounter += dt;
		if (!mHasWaypoint || StuckCounter > m_StuckTime || (mWaypoint - transform.position).sqrMagnitude < 0.25f)
		{
			SetRandomWaypointMulti();
		}
		Vector3 dir = mWaypoint - transform.position;
		if (dir.sqrMagnitude > 0.0001f)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), Mathf.Clamp01(dt * m_TurnSpeed));
		}
		transform.position = Vector3.MoveTowards(transform.position, mWaypoint, m_Speed * dt);
	}

	/// <summary>次の目的地を群れの範囲から選ぶ</summary>
	public void SetRandomWaypointMulti()
	{
		if (_spawner != null)
		{
			mWaypoint = _spawner.NextWaypoint(this);
		}
		else
		{
			Vector3 centre = basePos != Vector3.zero ? basePos : transform.position;
			mWaypoint = centre + SchoolController.RandomOffset(2.0f, 1.0f);
		}
		mHasWaypoint = true;
		StuckCounter = 0f;
	}
}
