/*
 * Moves the lure by its animations and keeps it above the ground. While a non-"wait" motion set
 * through setMotionName is playing, LateUpdate samples the local position of the "Root" child each
 * frame. When the Animator leaves that state, it adds the sampled Z offset to the shared cast
 * position and moves the summary lure there. For lure types flagged in Bass3Define.IsFallLure that
 * are not in an action, a downward sphere cast against layer 8 holds the lure at a set height
 * above the ground. On ground contact, posing switches to wait, and for the Suspend type a child
 * object is turned to match the ground surface.
 */
using UnityEngine;

public class LureMovement : MonoBehaviour {
	private GameObject mSpinnerBaitNull;
	
    // Jointの位置を移動させるオブジェクト
    private GameObject mBody;

    // 水中判定用
    [SerializeField]
    LayerMask mLayerMask;
    /// <summary>
    /// Layer 8 only; in the fall branch this replaces the serialized mLayerMask every frame.
    /// </summary>
    LayerMask GroundMask = 1 << 8;
    RaycastHit sphereHit;

    Vector3 spherePos;

    Vector3 sphereAngle;

    // 球の形をしたRayの半径です。
    const float radius = 0.035f;	

	private float mMotionLoopNum = 1.0f;
	private float preLocalPositionX;
	private float preLocalPositionY;
	private float preLocalPositionZ;
	private float mSpinnerBaitDamping = 0.0f; 
	
	//3つの軸を更新して回転させる
	private Vector3 baitForward;
	private Vector3 baitRight;
	private Vector3 baitUp;	
	private Quaternion targetRotation;
	private Quaternion mLureRotation;
	private float damping;
	
	/// <summary>
	/// Extra Z rotation built up at 90 degrees per second while the Suspend lure settles, clamped
	/// to -90..90 and reset at the cast point.
	/// </summary>
	public float mAddRotationZ;
	public float mSubRotationZ;
	public float mAddRotationX;
	
    /// <summary>
    /// マキマキの移動座標保存
    /// </summary>
    private Vector3 mPreRubberJigPos;
	/// <summary>
	/// Set from LureAnimController's motion-name table and compared with the Animator state name,
	/// so both must use the same strings.
	/// </summary>
	private string mMotionName = "wait";

    private GameObject mRootObject;
	private Animator mAnimator;

	private bool isMovementAdd = false;
	private float mTestTimer = 0f;
	private bool mIsUnderGround = false;

	// Use this for initialization
	void Start () {
		// The child "Root" and its child "body" must exist, or the .gameObject access throws.
		mRootObject = transform.Find("Root").gameObject;
		mBody = transform.Find("Root").Find("body").gameObject;
		mAnimator = GetComponent<Animator>();
	}

	/// <summary>
	/// Draws the last sphere cast, green at the hit distance when grounded and blue otherwise.
	/// </summary>
	void OnDrawGizmos() {
		if (mIsUnderGround)
		{
            Debug.DrawRay(spherePos, sphereAngle * sphereHit.distance);
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(spherePos + (sphereAngle * sphereHit.distance), radius);
        }
        else
        {
            Debug.DrawRay(spherePos, sphereAngle);
            Gizmos.color = Color.blue;
            Gizmos.DrawWireSphere(spherePos + (sphereAngle * sphereHit.distance), radius);
        }
	}

	void LateUpdate() {
		if (mMotionName != "wait")
		{
			// Resampled on every frame the state is still playing, so the pre fields hold the root
			// offset from the motion's last playing frame.
			if (mAnimator.GetCurrentAnimatorStateInfo(0).IsName(mMotionName))
			{
				isMovementAdd = true;
				preLocalPositionX = mRootObject.transform.localPosition.x;
				preLocalPositionY = mRootObject.transform.localPosition.y;
				preLocalPositionZ = mRootObject.transform.localPosition.z;
			}
			else
			{
			    // isMovementAdd makes the transfer happen once, on the first frame after the
			    // motion state ends.
			    if (isMovementAdd)
			    {
			        if (Singleton<PlayerManager>.Instance.Player)
			        {
			            Singleton<PlayerManager>.Instance.Player.IsLineDistDrawDelay = true;
			        }
				    // Only the Z offset is applied, along the lure's forward; for example, a root
				    // ending at local z 0.2 moves lurePos 0.2 units forward.
				    Singleton<PlayerManager>.Instance.CastingInfo.lurePos += transform.forward * preLocalPositionZ;
				    Singleton<PlayerManager>.Instance.SummaryLure.transform.position = Singleton<PlayerManager>.Instance.CastingInfo.lurePos;
				    Singleton<PlayerManager>.Instance.LureMoveAfterPosCalcFlag = true;
				    isMovementAdd = false;
                    // LineDistDelay clears the draw-delay flag 0.05 s later, and the return skips
                    // the fall handling on this frame.
                    Invoke("LineDistDelay", 0.05f);
                    return;
			    }
				
			}
			
		}
		
		if (Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction || Singleton<PlayerManager>.Instance.Player.ReelIn)
		{
			LureAnimController movType = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
		}
		

		if (Bass3Define.IsFallLure[(int) Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure] 
			&& !Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction)
		{
			preLocalPositionX = 0;
			preLocalPositionY = 0;
			preLocalPositionZ = 0;
			// buf is how far the root moved since the previous frame; storing the new position
			// makes the next frame's delta incremental.
			Vector3 buf = mRootObject.transform.localPosition - mPreRubberJigPos;
			mPreRubberJigPos = mRootObject.transform.localPosition;
			mLayerMask = GroundMask;
			Vector3 _objPos = Singleton<PlayerManager>.Instance.SummaryLure.transform.position;
			// The cast starts 0.05 above the lure and points straight down.
			spherePos = new Vector3(_objPos.x, _objPos.y + 0.05f, _objPos.z);
			sphereAngle = new Vector3(0.0f, -1.0f, 0.0f); // 直下方向に発射

			Ray spRay = new Ray(spherePos, sphereAngle);			
			
			float dir = Bass3Define.RayHitDirection;
			float value = Bass3Define.RayHitCorrectionValue;			
			
			// The outer check already requires IsAction to be false, so the action distance and
			// correction apply here only while ReelIn.
			if (Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction
				    || Singleton<PlayerManager>.Instance.Player.ReelIn)
			    {
				    dir = Bass3Define.ActionRayHitDirection;
				    value = Bass3Define.ActionRayHitCorrectionValue;
			    }
			    else
			    {
				    dir = Bass3Define.RayHitDirection;
				    value = Bass3Define.RayHitCorrectionValue;
			    }
            // dir is the maximum cast distance, so the ground is found only within that range
            // below the raised start point.
            mIsUnderGround = Physics.SphereCast(spRay, radius, out sphereHit, dir, mLayerMask);

			if (mIsUnderGround)
			{
				// The height is set from the hit point, not from the lure; for example, a hit at y
				// 1.0 with dir 0.3 and value 0.5 gives y 1.15.
				Singleton<PlayerManager>.Instance.CastingInfo.lurePos.y = sphereHit.point.y + (dir * value);
			}

			// Only backward root movement (negative z) is carried into the world position, and not
			// during a fight; each local axis is mapped onto the lure's right, up and forward.
			if (buf.z < 0 && !Singleton<FishManager>.Instance.IsFighting)
			{
				Singleton<PlayerManager>.Instance.CastingInfo.lurePos +=
					Singleton<PlayerManager>.Instance.SummaryLure.transform.right * buf.x;
				Singleton<PlayerManager>.Instance.CastingInfo.lurePos +=
					Singleton<PlayerManager>.Instance.SummaryLure.transform.up * buf.y;
				Singleton<PlayerManager>.Instance.CastingInfo.lurePos +=
					Singleton<PlayerManager>.Instance.SummaryLure.transform.forward * buf.z;
				
				Singleton<PlayerManager>.Instance.SummaryLure.transform.position = 
					Singleton<PlayerManager>.Instance.CastingInfo.lurePos;
			}

			LureAnimController m_Anim = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();

			if (mIsUnderGround)
			{
				if ( m_Anim.CurrnetMotionIndex == LureAction.MotionFlag.posing )
				{
					// Play also calls setMotionName, so mMotionName becomes "wait" right away.
					m_Anim.Play(LureAction.MotionFlag.wait);

					if (Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.Suspend
					    && mSpinnerBaitNull != null)
					{
						// LookAtの実装
						mLureRotation = mSpinnerBaitNull.transform.rotation;
						// The current rotation and axes become the start point of the lerp below,
						// and damping restarts at 0.
						baitForward = mSpinnerBaitNull.transform.forward;
						baitRight = mSpinnerBaitNull.transform.right;
						baitUp = mSpinnerBaitNull.transform.up;
						
						Vector3.Normalize(baitForward);
						Vector3.Normalize(baitRight);
						Vector3.Normalize(baitUp);
						
						damping = 0.0f;
						
						targetRotation.x = 0;
						targetRotation.y = 0;
						targetRotation.z = 0;
						targetRotation.w = 0;
					}
				}
				else if (m_Anim.CurrnetMotionIndex == LureAction.MotionFlag.wait && !Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction &&
				         Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.Suspend && mSpinnerBaitNull != null)
				{
					Singleton<DebugManager>.Instance.DebugLog("Waitモーション実行中");
					
					// The target keeps up along the surface normal and right along q3, which is
					// perpendicular to the normal and to the player-to-lure direction (its y
					// replaced by the normal's y).
					Vector3 surfaceNormal = sphereHit.normal;
					Vector3 sph = Singleton<PlayerManager>.Instance.Player.transform.position;
					Vector3 lure = Singleton<PlayerManager>.Instance.SummaryLure.transform.position;
					sph.y = 0;
					lure.y = 0;
					Vector3 lureSpDis = Singleton<PlayerManager>.Instance.SummaryLure.transform.position - Singleton<PlayerManager>.Instance.Player.transform.position;
					lureSpDis.y = surfaceNormal.y;
					
					Vector3.Normalize(surfaceNormal);
					Vector3.Normalize(lureSpDis);
					Vector3 q3 = Vector3.Cross(surfaceNormal, lureSpDis);
					Vector3.Normalize(q3);
					Vector3 q2 = Vector3.Cross(surfaceNormal, q3);
					Vector3.Normalize(q2);

					q3.y = 0;
					targetRotation = Quaternion.FromToRotation(Vector3.up, surfaceNormal) * Quaternion.FromToRotation(Vector3.right, q3);
				
					// Quaternion.Lerp clamps t to 0..1, so at 0.5 per second the rotation reaches
					// the target after 2 seconds.
					damping += 0.5f * Time.deltaTime;
						
					mSpinnerBaitNull.transform.rotation = Quaternion.Lerp(mLureRotation, targetRotation, damping);

					mSpinnerBaitNull.transform.SetLocalEulerAngleY(0.0f);

					float d = baitUp.magnitude;
					float d2 = q3.magnitude;
					// Compares the angle between baitUp and q3 with the angle to -q3 to choose the
					// turn direction for Z.
					float cosr = Vector3.Dot(baitUp, q3) / (d * d2);
					float cosrinv = Vector3.Dot(baitUp, -q3) / (d * d2);
					float verticalAngle = Mathf.Acos(cosr);
					float verticalAngle2 = Mathf.Acos(cosrinv);

					if (verticalAngle > verticalAngle2)
					{
				    	mAddRotationZ += 90.0f * Time.deltaTime;
						if (mAddRotationZ >= 90)
						{
							mAddRotationZ = 90;
						}

						// mAddRotationZ is added to the current Z angle every frame, so Z keeps
						// turning even after the clamp is reached.
						mSpinnerBaitNull.transform.SetLocalEulerAngleZ(mSpinnerBaitNull.transform.localEulerAngles.z + mAddRotationZ);
					}
					else
					{
				    	mAddRotationZ -= 90.0f * Time.deltaTime;
						if (mAddRotationZ <= -90)
						{
							mAddRotationZ = -90;
						}

						mSpinnerBaitNull.transform.SetLocalEulerAngleZ(mSpinnerBaitNull.transform.localEulerAngles.z + mAddRotationZ);
					}
					
					// Stores the quaternion's x component, not an angle in degrees.
					mAddRotationX = mSpinnerBaitNull.transform.localRotation.x;
						
					mSpinnerBaitDamping = 0f;
				}
			}
		}

		// At the cast point, the Suspend child's rotation and the settle values are reset before
		// the next cast.
		if (Singleton<PlayerManager>.Instance.Player.CurrentPhase == Player.Phase.CastPoint)
		{
			if (Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure == BassLure.LureType.Suspend
			    && mSpinnerBaitNull != null)
			{
				mSpinnerBaitNull.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			}
			
			damping = 0f;
			mAddRotationZ = 0f;
		}
    }

	private void LineDistDelay()
	{
        if (Singleton<PlayerManager>.Instance.Player)
        {
            Singleton<PlayerManager>.Instance.Player.IsLineDistDrawDelay = false;
        }
    }

	/// <summary>
	/// Called by LureAnimController when a motion starts.
	/// </summary>
	public void setMotionName (string name)
	{
		mMotionName = name;
	}    
}
