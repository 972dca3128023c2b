//
// Camera Based on a target 軸基軸カメラ.
//
using UnityEngine;

/// <summary>
/// Also runs in the editor, where FollowTarget skips velocity following and sets the turn amount
/// straight to its target instead of smoothing it, because both branches check
/// Application.isPlaying.
/// </summary>
[ExecuteInEditMode]
public class BoatCamera : PivotBasedCamera
{
	//--------------------------------------------
	// Private SerializeField.
	//--------------------------------------------
	[SerializeField] private bool m_FollowVelocity = false;

	// 慣性量
	[SerializeField] private float m_MoveSpeed = 3f;
	// 回転の慣性量
	[SerializeField] private float m_TurnSpeed = 1f;
	/// <summary>
	/// Fraction per second by which m_RollUp slerps toward the target's up vector; zero or less
	/// pins m_RollUp to world up every frame.
	/// </summary>
	[SerializeField] private float m_RollSpeed = 0.2f;
	
	// ターゲットの角度を考慮するかどうか
	[SerializeField] private bool m_FollowTilt = true;

	// 角度補正 角度をX度以上で急激に曲がる時制限
	[SerializeField] private float m_SpinTurnLimit = 90f;

	// 角度補正制限 
	[SerializeField] private float m_TargetVelocityLowerLimit = 4f;

	// 角度補正する時
	[SerializeField] private float m_SmoothTurnTime = 0.2f;

	/// <summary>
	/// When set, the x and z of m_RollUp are zeroed after each slerp, so the camera's up hint keeps
	/// only its vertical component.
	/// </summary>
	[SerializeField] private bool m_IgnoredRotationXZ = true;
	
	//--------------------------------------------
	// Value
	//--------------------------------------------
	private Vector3 m_RollUp = Vector3.up;
	/// <summary>
	/// Flat yaw of the target in degrees from the previous frame, used to measure turn speed; it is
	/// updated only when velocity following is off.
	/// </summary>
	private float m_LastFlatAngle;
	/// <summary>
	/// Multiplier from 0 to 1 on the rotation lerp rate: 0 stops the camera turning, 1 turns it at
	/// full m_TurnSpeed.
	/// </summary>
	private float m_CurrentTurnAmount;
	/// <summary>
	/// SmoothDamp velocity state for m_CurrentTurnAmount, shared by the velocity and spin-limit
	/// branches.
	/// </summary>
	private float m_TurnSpeedVelocityChange;

	protected override void Start()
	{
		// Registers with the stage camera manager, then picks the starting yaw from the current
		// game status.
		Singleton<StageCameraManager>.Instance.RegisterBoatCamera(this);
		
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission || Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS )
		{
            transform.SetEulerAngleY(Singleton<GameManager>.Instance.GetMissionInformation.rotationY * 0f );
		}
		else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing )
		{
			GameManager.FreeFishingInfo FreeInfo = Singleton<GameManager>.Instance.GetFreeFishingInfo();
			// In free fishing the camera starts at the configured initial Y rotation.
			transform.SetEulerAngleY(FreeInfo.initRotation.y);
		}
		else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament )
		{
			transform.SetEulerAngleY(Singleton<GameManager>.Instance.TournamentInitRotation.y * 0f );
		}
		else if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial )
		{
            transform.SetEulerAngleY(Singleton<GameManager>.Instance.TutorialInit.getTutorialInit().InitPlayerAnzleY * 0f );
		}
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

        if (m_FollowVelocity && Application.isPlaying)
        {
        	// ターゲットが移動しているのでターゲットの向き目指す
            if (targetRigidbody.velocity.magnitude > m_TargetVelocityLowerLimit)
            {
                // Above the speed limit the camera faces the direction of travel, e.g. velocity
                // (3,0,4) has magnitude 5 > 4 and gives forward (0.6,0,0.8); below it the target's
                // own forward is kept, and up is world up either way.
                targetForward = targetRigidbody.velocity.normalized;
                targetUp = Vector3.up;
            }
        	// ターゲットが移動していないのでブレーキ
            else
            {
                targetUp = Vector3.up;
            }
            // Turn amount eases toward 1 over about m_SmoothTurnTime seconds.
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
	             m_CurrentTurnAmount = Mathf.SmoothDamp (m_CurrentTurnAmount, targetTurnAmount, ref m_TurnSpeedVelocityChange, turnReactSpeed);
				else
					m_CurrentTurnAmount = targetTurnAmount;
	        }
	        else 
	        {
	        	// 補正なし
	            m_CurrentTurnAmount = 1;
	        }
            // Stored for the next frame's DeltaAngle, which wraps: 170° to -170° is a 20° step,
            // 1000°/s at deltaTime 0.02; with m_SpinTurnLimit 90, InverseLerp(90, 67.5, speed)
            // gives 0 at 90°/s or more, 1 at 67.5°/s or less and 0.5 at 78.75°/s, so fast spins
            // stop the camera turning.
            m_LastFlatAngle = turnAngle;
        }

        // camera position moves towards target position:
        // カメラの位置をターゲットに向かって移動させる
        transform.position = Vector3.Lerp(transform.position, m_Target.position, deltaTime*m_MoveSpeed);

        // カメラの角度をムーブ方向に向かっている
        // camera's rotation is split into two parts, which can have independend speed settings:
        // カメラの回転は、独立した速度設定を持つことができる2つの部分に分割されています。：
	
        // rotating towards the target's forward direction (which encompasses its 'yaw' and 'pitch')
        if(!m_FollowTilt) 
        {
        	// ターゲットのピッチを使わない
            targetForward.y = 0;

			// 方向ベクトルが短すぎる場合に現在の方向ベクトルに設定
            if (targetForward.sqrMagnitude < float.Epsilon)
            {
                // Falls back to the current forward when flattening leaves a near-zero vector, as
                // for a target pointing straight up, so LookRotation gets a usable direction.
                targetForward = transform.forward;
            }
        }
        // 目標の方向と片手間のベクトルから４軸を計算する
        //クォータニオン型のLookRotation関数 方向と片手間のベクトルから４軸を求めれる
        var rollRotation = Quaternion.LookRotation(targetForward, m_RollUp);

        // 方向の回転量
        m_RollUp = (m_RollSpeed > 0) ? Vector3.Slerp(m_RollUp, targetUp, m_RollSpeed*deltaTime) : Vector3.up;
		
		// XZの回転を無視する場合 Upベクトルのxzを0にしてvectorをupveccに平行にする
        if (m_IgnoredRotationXZ)
        {
            // LookRotation above used the previous frame's m_RollUp, so the roll hint lags the
            // target by one frame.
            m_RollUp.x = 0f;
            m_RollUp.z = 0f;
        }
		
		// 現在の向きから目的の向きに回転する
        transform.rotation = Quaternion.Lerp(transform.rotation, rollRotation, m_TurnSpeed*m_CurrentTurnAmount*deltaTime);
    }
}
