/*
 * Moves an object's local position to match the screen resolution by multiplying x and y by
 * Utility.GetResolutionScale. Awake applies this once, and a flag stops repeat calls.
 * Scaling(true), or ReScaling, multiplies again on top of the already scaled position. The
 * IsScaling setter can clear the flag so that the next plain call applies again.
 */
using UnityEngine;
/// <summary>
/// サイズに合わせて個々の位置を調整するスクリプト
/// </summary>
public class AutoScalePosition : MonoBehaviour {

	tk2dBaseSprite mSprite;

    /// <summary>サイズ調整済みのフラグ</summary>
    bool mIsScaling;
    
   	Vector2     mScale;
    
    void Start () {
	}

	void Awake () {
        Scaling(false);
	}

    /// <summary>
    /// サイズ調整メソッド 
    /// 
    /// </summary>
    /// <param name="isReset">trueだと リサイズする</param>
    public void Scaling(bool isReset)
    {
        // 既にサイズ調整済みなら何もしない.
        if (mIsScaling && !isReset)
            return;

		// The factors are stored in mScale, so Scale returns (0, 0) until the first call.
		Vector2 scale = Utility.GetResolutionScale();
		
		Vector3 pos = transform.localPosition;
		pos.x *= scale.x;
		pos.y *= scale.y;
		// Only local x and y change; z is kept.
		transform.localPosition = pos;
		mScale = scale;
		
        mIsScaling = true;
    }

    public void ReScaling()
    {
        Scaling(true);
    }

    public Vector2 Scale
    {
        get { return mScale; }
    }
    public bool IsScaling
    {
        set { mIsScaling = value; }
    }
}
