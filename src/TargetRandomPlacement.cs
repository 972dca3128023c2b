/*
 * Moves the object to a random point within m_RandomXYZ of where it started, on each axis and with
 * either sign. Offsets are always measured from the position saved at Start, so repeated calls do
 * not drift.
 */
using UnityEngine;

public class TargetRandomPlacement : MonoBehaviour {

    [SerializeField]
    private Vector3 m_RandomXYZ;

    private Vector3 mLoacalInitPosition;

	// Use this for initialization
	private void Start ()
    {
        mLoacalInitPosition = transform.localPosition;
	}

    public void randomLocalPosition()
    {
        float setX = Random.Range(0f, m_RandomXYZ.x);
        float setY = Random.Range(0f, m_RandomXYZ.y);
        float setZ = Random.Range(0f, m_RandomXYZ.z);
        bool randomX = isRandomResult();
        bool randomY = isRandomResult();
        bool randomZ = isRandomResult();

        setX = randomX == true ? setX : -setX;
        setY = randomY == true ? setY : -setY;
        setZ = randomZ == true ? setZ : -setZ;

        transform.localPosition = mLoacalInitPosition + new Vector3(setX, setY, setZ);
    }

    private bool isRandomResult()
    {
        // The integer Random.Range excludes its upper bound, so this is an even choice between 0
        // and 1.
        return Random.Range(0, 2) == 0 ? true : false;
    }
}
