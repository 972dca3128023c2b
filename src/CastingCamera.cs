/*
 * Registers itself with the stage camera manager in Awake, then each LateUpdate places the camera
 * at a player-relative offset turned by the player's yaw and copies the player's rotation plus
 * adjustable pitch and yaw offsets. PhaseInit reparents it under the manager's transform.
 */
using UnityEngine;

/// <summary>
/// 振りかぶり用カメラ
/// </summary>
public class CastingCamera : CameraBase
{
	public enum Phase
	{
		Init,
		Move,
	}
	private Phase mPhase = Phase.Init;				// フェイズ

	//-----------------------------------------------------------------------------
	// Public.							
	//-----------------------------------------------------------------------------	
	public GameObject m_Player;
	/// <summary>
	/// Offset in the player's yaw frame: at yaw 90 the default (0.4,1.76,-1.75) becomes
	/// (-1.75,1.76,-0.4) from the player.
	/// </summary>
	public Vector3 CastingCameraPosition = new Vector3(0.4f,1.76f,-1.75f);	
	private Vector3 CastingCameraEulerAngles = new Vector3(10,180,0);			// 角度
	public float m_LookAtOffset = 0f;
	public float m_LookAtOffsetX = 0f;

	//-----------------------------------------------------------------------------
	// Function.							
	//-----------------------------------------------------------------------------	
	void Awake()
	{
		Singleton<StageCameraManager>.Instance.RegisterCastingCamera(this);
	}

	/// <summary>
	/// 追跡処理
	/// </summary>
	void LateUpdate()
	{
		// 位置座標
		Vector3 posOffset = Quaternion.Euler(0f, m_Player.transform.eulerAngles.y, 0f) * CastingCameraPosition;
		transform.position = m_Player.transform.position + posOffset;
		
		
		// 角度
		Vector3 targetEulerAngle = m_Player.transform.eulerAngles;
		// Pitch and yaw get m_LookAtOffsetX and m_LookAtOffset added; roll is copied as is.
		this.transform.localEulerAngles = new Vector3(targetEulerAngle.x + m_LookAtOffsetX, targetEulerAngle.y + m_LookAtOffset, targetEulerAngle.z);
	}

	/// <summary>
	/// 自分のコンポーネントのカメラを取得
	/// </summary>
	public Camera getCamera()
	{
		return GetComponent<Camera>();
	}

	public override void PhaseInit()
	{
		transform.parent = Singleton<StageCameraManager>.Instance.getStageCameraManagerTransform();
		mPhase = Phase.Init;
	}
}
