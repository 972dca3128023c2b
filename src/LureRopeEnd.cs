using UnityEngine;

/// <summary>
/// Follows the water-move object while it has been thrown.
/// </summary>
public class LureRopeEnd : MonoBehaviour 
{
    [SerializeField]
    private LureWaterMove _WaterMove;
    [SerializeField]
    Vector3 _DefaultLocalPosition;
    [SerializeField]
    Vector3 _DefaultLocalEulerAngles;

    bool mIsThrow = false;

	// Use this for initialization
	void Start () 
    {
        if (_WaterMove == null)
        {
            Debug.LogError(gameObject.name + ": _WaterMove is not found");
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void FixedUpdate() 
    {
        if (mIsThrow)
        {
            transform.position = _WaterMove.transform.position;
        }

        if (Singleton<FishManager>.IsAlive && Singleton<FishManager>.Instance.IsFighting)
        {
        }
    }

    public void Reset()
    {
        transform.localPosition = _DefaultLocalPosition;
        transform.localEulerAngles = _DefaultLocalEulerAngles;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        GetComponent<Rigidbody>().isKinematic = true;
        mIsThrow = false;
    }

    /// <summary>
    /// 投げられるか
    /// </summary>
    public bool IsThrow
    {
        get { return mIsThrow; }
        // Assignment sets the flag to the given value; Reset also clears it.
        set { mIsThrow = value; }
    }
}
