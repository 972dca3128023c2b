/*
 * Handles the physical lure end that flies out and lands in water. While the Rigidbody is not
 * kinematic, FixedUpdate caps its speed at MaxVelocity. The first collision with a "Water"-tagged
 * object stops the body, freezes its Y position, fires the landing event and sets IsWater.
 * LureRopeEnd copies this object's position while thrown, and Reset puts this object back under
 * the rope end.
 */
using UnityEngine;

public class LureWaterMove : MonoBehaviour 
{
    [SerializeField]
    private LureRopeEnd _RopeEnd;
    [SerializeField]
    private float _RaycastOffsetHeight;

    /// <summary>
    /// ルアーが水に落下したときのイベント
    /// </summary>
    [SerializeField]
	private SimpleEventData _EventLureWaterLanding;
        
    private WaterCollision mWaterCollision;
    /// <summary>
    /// Bit mask built in Start from the "WaterMove" layer, used only by RaycastWater.
    /// </summary>
    private int mLayerMask;
    // 水に触れているか
    private bool mIsWater = false;
    /// <summary>
    /// Starts at 0 until MaxVelocity is assigned; with 0, FixedUpdate clamps any velocity to zero.
    /// </summary>
    private float mMaxVelocity;

    // Use this for initialization
    void Start()
    {
        if (_RopeEnd == null)
        {
            Debug.LogError(gameObject.name + ": _RopeEnd is not found");
        }

        mLayerMask = 1 << LayerMask.NameToLayer("WaterMove");
    }

    // Update is called once per frame 
    void Update()
    {
    }

    void FixedUpdate() 
    {
        if (!GetComponent<Rigidbody>().isKinematic)
        {
            if (GetComponent<Rigidbody>().velocity.magnitude > mMaxVelocity)
            {
                GetComponent<Rigidbody>().velocity = Vector3.ClampMagnitude(GetComponent<Rigidbody>().velocity, mMaxVelocity);
            }
        }
    }

    void OnCollisionEnter(Collision other)
    {
        // Water_Collisionの衝突判定(OnCollision)が複数回入るので、
        // ここで抜ける。
        if (other.gameObject.tag == "Water")
        {
        
            WaterCollision fish = other.transform.GetComponent<WaterCollision>();

            if (fish != null)
            {
                // Replaced on every water contact, including later ones, so the property gives the
                // most recent water object.
                mWaterCollision = fish;
            }
            // mIsWater lets the stop and the landing event happen only once until Reset clears it.
            if (!mIsWater)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                // Assigning replaces all earlier constraints, leaving only the Y position frozen
                // so the lure stays on the surface plane.
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
                Singleton<EventManager>.Instance.TriggerEvent(_EventLureWaterLanding);
                mIsWater = true;
            }
        }
    }

    /// <summary>
    /// 水オブジェクトにレイキャストする。
    /// </summary>
    public bool RaycastWater(out RaycastHit hitInfo)
    {
        bool result = false;

        // ちょっと上からレイを出すためにオフセット
        Vector3 offsetPos = transform.position;
        // Raising the start point lets the ray hit the water even when the lure sits slightly
        // below the surface.
        offsetPos.y += _RaycastOffsetHeight;

        result = Physics.Raycast(offsetPos, -Vector3.up, out hitInfo, Mathf.Infinity,
            mLayerMask);
        return result;
    }

    public void Reset()
    {
        // The parent is set before the local position and angles are zeroed, so the lure lands
        // exactly on the rope end.
        transform.parent = _RopeEnd.transform;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        mIsWater = false;
    }

    public WaterCollision WaterCollision
    {
        get { return mWaterCollision; }
    }

    /// <summary>
    /// 水に触れているか
    /// </summary>
    public bool IsWater
    {
        get { return mIsWater; }
    }

    /// <summary>
    /// 最大の速度
    /// </summary>
    public float MaxVelocity
    {
        get { return mMaxVelocity; }
        set { mMaxVelocity = value; }
    }
}
