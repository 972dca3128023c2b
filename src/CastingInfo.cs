/*
 * Serializable data reached through PlayerManager that holds the cast, retrieve, tension and
 * lure-position values; BassLure reads lurePos from it each frame outside a fight, and ItemManager
 * places bait areas at castPoint.
 */
using UnityEngine;

[System.Serializable]
public class CastingInfo
{
    //--------------------------------------
    //ファイティングテンション用
    //--------------------------------------
    public float tension;//テンション値

    public float fishingTension;
    public float retrieveSpeed;
    public float retrieveSpeedMultiply;
    public float lureLength;
    public float lureLengthXZ;

    public float castPointDist;
    public float castPointDistMax;

    public Vector3 castPoint;
    public Vector3 castPointNew;

    public float castWaitCount;
    public float castAnimCount;

    public Vector3[] linePos = new Vector3[2];

    public Vector3 lurePos;


    public Vector3 castDir;

    /// <summary>
    /// Half the retrieve speed, derived on each read: a retrieveSpeed of 4 gives 2.
    /// </summary>
    public float retrieveSpeedFight{  get{ return retrieveSpeed / 2.0f; }    }
    public float castCnt3;

    public float lureSplashDownHeight;


    void Start()
    {
        Clear();
    }

    /// <summary>
    /// Zeroes every field except retrieveSpeedMultiply, which goes to 1 so that it leaves products
    /// unchanged, and castPointDistMax, which keeps its value; the linePos array is kept and only
    /// its two entries are zeroed.
    /// </summary>
    public void Clear()
    {
        tension = 0.0f;
        fishingTension = 0.0f;
        retrieveSpeed = 0.0f;
        retrieveSpeedMultiply = 1.0f;
        lureLength = 0.0f;
        lureLengthXZ = 0.0f;
        castPointDist = 0.0f;
        castPoint = Vector3.zero;
        castPointNew = Vector3.zero;
        castWaitCount = 0.0f;
        castAnimCount = 0.0f;

        lurePos = Vector3.zero;
        linePos[0] = Vector3.zero;
        linePos[1] = Vector3.zero;

        castDir = Vector3.zero;

        castCnt3 = 0;
        lureSplashDownHeight = 0.0f;
    }
}
