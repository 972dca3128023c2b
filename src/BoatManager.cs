/*
 * Singleton that owns the player's boat. It finds the Boat lazily and holds the casting-screen
 * flag that Boat.Update polls. It also stops the boat and, on Start, applies the texture of the
 * equipped boat type.
 */
using UnityEngine;

/// <summary>
/// プレイヤーのボートの管理。ボートの取得、キャスティング画面の設定、ボートの見た目（テクスチャ）の切り替え。
/// </summary>
public class BoatManager : Singleton<BoatManager>
{
	/// <summary>
	/// ボートの種類（ショップの並び。テクスチャは boat/boat_00 から）
	/// </summary>
	public enum BoatType
	{
		Boat00 = 0,
		Boat01,
		Boat02,
		Boat03,
		Boat04,
		Boat05,
	}

	[SerializeField] private Boat m_Boat;

	private bool mIsCasting = false;

	void Start()
	{
		setBoatTextureChange(Singleton<GameManager>.Instance.PlayerData.getEquipBoat());
	}

	/// <summary>
	/// プレイヤーのボート
	/// </summary>
	public Boat getBoat()
	{
		// Lazy lookup: if no boat was assigned, or the assigned one was destroyed, the scene is
		// searched again.
		if (!m_Boat) m_Boat = FindObjectOfType<Boat>();
		return m_Boat;
	}

	/// <summary>
	/// ボートの位置（ボートが無ければプレイヤーの位置）
	/// </summary>
	public Vector3 getPosition()
	{
		Boat boat = getBoat();
		if (boat) return boat.transform.position;
		Player player = Singleton<PlayerManager>.Instance.Player;
		return player ? player.transform.position : Vector3.zero;
	}

	/// <summary>
	/// キャスティング画面か（この画面でパッドがボートを動かす）
	/// </summary>
	public void setCasting(bool isCasting)
	{
		mIsCasting = isCasting;
	}

	public bool IsCasting
	{
		get { return mIsCasting; }
	}

	/// <summary>
	/// ボートの動きを止めて初期化する
	/// </summary>
	public void resetParam()
	{
		Boat boat = getBoat();
		if (boat) boat.stop();
	}

	/// <summary>
	/// ボートのテクスチャを替える（テクスチャが無ければそのまま false）
	/// </summary>
	public bool setBoatTextureChange(BoatType boatType)
	{
		// The resource path is boat/boat_ plus the type number in two digits; for example, Boat03
		// loads boat/boat_03.
		Texture texture = Resources.Load("boat/boat_" + ((int)boatType).ToString("D2")) as Texture;
		Boat boat = getBoat();
		if (!texture || !boat) return false;

		MeshRenderer renderer = boat.GetComponentInChildren<MeshRenderer>();
		if (!renderer) return false;
		// Only the first MeshRenderer found under the boat gets the texture; any other renderers
		// keep theirs.
		renderer.material.mainTexture = texture;
		return true;
	}
}
