//
// Camera Based on a target 軸基軸カメラ.
//
using UnityEngine;

/// <summary>
/// Because of ExecuteInEditMode, this also runs in the editor. The Application.isPlaying checks
/// below pick the edit-mode path there.
/// </summary>
[ExecuteInEditMode]
public class AnotherWindowCamera : PivotBasedCamera
{
	//--------------------------------------------
	// Public.
	//--------------------------------------------
	public Vector3 TopViewRotation = new Vector3(11.5f,180,0);
	public Vector3 BottomViewRotation = new Vector3(25,180,0);
	
	//--------------------------------------------
	// Private SerializeField.
	//--------------------------------------------
	[SerializeField] private bool m_FollowVelocity = false;
	
	[SerializeField] private float m_MoveSpeed = 3f;
	[SerializeField] private float m_TurnSpeed = 1f;
	[SerializeField] private float m_RollSpeed = 0.2f;
	
	[SerializeField] private bool m_FollowTilt = true;
	/// <summary>
	/// Spin limit in degrees per second. Flat turning at or below 75% of it keeps full follow, and
	/// at or above it the camera stops turning.
	/// </summary>
	[SerializeField] private float m_SpinTurnLimit = 90f;
	[SerializeField] private float m_TargetVelocityLowerLimit = 4f;
	[SerializeField] private float m_SmoothTurnTime = 0.2f;
	
	[SerializeField] private bool m_IgnoredRotationXZ = true;
	
	[SerializeField] private Transform m_CameraPos;
	
	// 水中時のカメラ初期位置
	[SerializeField] private Vector3 m_UnderwaterViewPos = new Vector3(0f, -1.1f, -3.5f);

	[SerializeField] private LayerMask mask;

	//--------------------------------------------
	// Value
	//--------------------------------------------
	private Vector3 m_RollUp = Vector3.up;
	private float m_LastFlatAngle;
	private float m_CurrentTurnAmount;
	private float m_TurnSpeedVelocityChange;
	
	private float DefaultOffsetAxisZ = -28;
	private float RayDistance = 33;
	/// <summary>
	/// Speed in units per second at which the offset z retreats toward DefaultOffsetAxisZ while the
	/// ray hits nothing.
	/// </summary>
	private float OffsetSubValue = 5f;
	
	protected override void Start()
	{
		Singleton<StageCameraManager>.Instance.RegisterAnotherWindowCamera(this);
		this.transform.position = m_Target.transform.position;
		this.transform.localEulerAngles = m_Target.transform.localEulerAngles;
		// The offset retreats fast for the first 0.5 s. Going from -3.5 to -28 takes about 0.25 s
		// at 100, against about 4.9 s at 5.
		OffsetSubValue = 100f;
		Invoke("InvokeOffsetSubValueSetting",0.5f);
	}
	
	/// <summary>
	/// Called by name through Invoke, so renaming this method silently stops the reset.
	/// </summary>
	void InvokeOffsetSubValueSetting()
	{
		OffsetSubValue = 5f;
	}
	
	/// <summary>
	/// 追跡開始関数
	/// </summary>
	protected override void FollowTarget (float deltaTime)
	{
		// ゲーム開始直後にわんセットする
		if( deltaTime <= 0 || m_Target == null )
			return;
		
		// find the smoothed direction, depending on the turn speed and turn smoothing speed.
		Vector3 targetForward = m_Target.forward;
		Vector3 targetUp = m_Target.up;
		
		// Velocity following only applies in play mode. In the editor the angle-based branch runs
		// instead.
		if (m_FollowVelocity && Application.isPlaying)
		{
			// ターゲットが移動しているのでターゲットの向き目指す
			if (targetRigidbody.velocity.magnitude > m_TargetVelocityLowerLimit)
			{
				targetForward = targetRigidbody.velocity.normalized;
				targetUp = Vector3.up;
			}
			// ターゲットが移動していないのでブレーキ
			else
			{
				targetUp = Vector3.up;
			}
			// The turn amount eases toward full over m_SmoothTurnTime seconds, whether or not the
			// target is moving.
			m_CurrentTurnAmount = Mathf.SmoothDamp(m_CurrentTurnAmount, 1, ref m_TurnSpeedVelocityChange, m_SmoothTurnTime);
		}
		else
		{
			// カメラのムーブ方向を決める
			// rally to cope with direction changes
			float turnAngle = Mathf.Atan2 (targetForward.x, targetForward.z) * Mathf.Rad2Deg;
			// limit the spin of the camera
			if (m_SpinTurnLimit > 0)
			{
				// スピンを制限
				float turnSpeed = Mathf.Abs (Mathf.DeltaAngle (m_LastFlatAngle, turnAngle)) / deltaTime;
				
				// 急激な方向転換を避けるために補正している
				float targetTurnAmount = Mathf.InverseLerp (m_SpinTurnLimit, m_SpinTurnLimit * 0.75f, turnSpeed);
				
				// 現在の向きとの誤差 少き場合 滑らかに移動するように速度を落とす
				float turnReactSpeed = (m_CurrentTurnAmount > targetTurnAmount) ? 0.1f : 1f;
				
				// 向きを変更
				if(Application.isPlaying)
				 m_CurrentTurnAmount = Mathf.SmoothDamp(m_CurrentTurnAmount, targetTurnAmount, ref m_TurnSpeedVelocityChange, turnReactSpeed);
				else
					m_CurrentTurnAmount = targetTurnAmount;
			}
			else 
			{
				// 補正なし
				m_CurrentTurnAmount = 1;
			}
			// Stored every frame so that the next frame's turn speed is measured against this one.
			m_LastFlatAngle = turnAngle;
		}
		
		// camera position moves towards target position:
		// カメラの位置をターゲットに向かって移動させる
		transform.position = Vector3.Lerp(transform.position, m_Target.position, deltaTime*m_MoveSpeed);

		// カメラの角度をムーブ方向に向かっている
		// camera's rotation is split into two parts, which can have independend speed settings:
		// カメラの回転は、独立した速度設定を持つことができる2つの部分に分割されています。：

		// rotating towards the target's forward direction (which encompasses its 'yaw' and 'pitch')
		if(!m_FollowTilt) {
			// ターゲットのピッチを使わない
			targetForward.y = 0;

			// 方向ベクトルが短すぎる場合に現在の方向ベクトルに設定
			if (targetForward.sqrMagnitude < float.Epsilon) {
				// Keeps the current heading when the target points straight up or down, so
				// LookRotation never gets a zero vector.
				targetForward = transform.forward;
			}
		}
		
		// 目標の方向と片手間のベクトルから４軸を計算する
		//クォータニオン型のLookRotation関数 方向と片手間のベクトルから４軸を求めれる
		var rollRotation = Quaternion.LookRotation(targetForward, m_RollUp);
		
		// 方向の回転量
		m_RollUp = (m_RollSpeed > 0) ? Vector3.Slerp(m_RollUp, targetUp, m_RollSpeed*deltaTime) : Vector3.up;
	
		// XZの回転を無視する場合 Upベクトルのxzを0にしてvectorをupveccに平行にする
		if (m_IgnoredRotationXZ) {
			// Only y is left, and the vector is not renormalised. LookRotation uses it only as an
			// up hint.
			m_RollUp.x = 0f;
			m_RollUp.z = 0f;
		}
		
		// 現在の向きから目的の向きに回転する
		transform.rotation = Quaternion.Lerp(transform.rotation, rollRotation, m_TurnSpeed*m_CurrentTurnAmount*deltaTime);
	}
	
	/// <summary>
	/// Pulls the view in when terrain is behind the target. On a hit at distance 10, z becomes -10
	/// + 5 = -5. With no hit, z steps back toward -28 and can pass it by one frame's step.
	/// </summary>
	private void Update()
	{
		//カメラの方向の逆
		Vector3 cameraDir = -m_Target.transform.forward;
		cameraDir.y = 0;
		// The direction is flattened above, so the ray stays horizontal at the target's height.
		Ray ray = new Ray(m_Target.transform.position , cameraDir);
		
		//衝突したレイキャストを格納する
		RaycastHit hit;
		
		//衝突したらtrue
		bool isHit = Physics.Raycast(ray,out hit,RayDistance,mask);
		
		//衝突点との距離
		float hitDistance = -hit.distance;
		
		//衝突したら
		if (isHit)
		{		
			// カメラ位置のオフセットを衝突点から + 5
			m_UnderwaterViewPos = new Vector3(m_UnderwaterViewPos.x,m_UnderwaterViewPos.y,hitDistance + 5);
		}
		else
		{
			// カメラ位置のオフセットを移動させる
			if(m_UnderwaterViewPos.z > DefaultOffsetAxisZ)
				m_UnderwaterViewPos.z -= OffsetSubValue * Time.deltaTime;
		}
		// Written every frame, so the serialized m_UnderwaterViewPos only seeds the first frame.
		m_CameraPos.localPosition = m_UnderwaterViewPos;
		
		// バスルアーがPlayerにセットされてない場合(チュートリアル時一瞬)処理を回避する。
		if( Singleton<PlayerManager>.Instance.Player )
		{
			// ヘッドバス・バッグリップの時カメラを上から見る位置に切り替え
			// それ以外は下から見る位置に切り替え
			if( Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure >= BassLure.LureType.Pencil && Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure <= BassLure.LureType.Popper )
			{
				// Relies on enum order: every lure value from Pencil to Popper inclusive
				// gets the top view.
				m_CameraPos.localEulerAngles = TopViewRotation;
			}
			else
			{
				m_CameraPos.localEulerAngles = BottomViewRotation;
			}
		}
	}
}
