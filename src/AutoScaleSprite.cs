/// <summary>
/// 定型化する予定のクラス
/// </summary>
using UnityEngine;

public class AutoScaleSprite : MonoBehaviour {
	[SerializeField] public tk2dCamera viewCamera;

	public tk2dBaseSprite mSprite;

    /// <summary>サイズ調整済みのフラグ</summary>
    public bool mIsScaling;

    public Vector2     mScale;
    
    void Awake () {
		Scaling();
	}

    /// <summary>
    /// サイズ調整メソッド 
    /// </summary>
    /// <param name="isReset">trueだと リサイズする</param>
    public virtual void Scaling(bool isReset = false)
    {
		// 既にサイズ調整済みなら何もしない.
		if (mIsScaling && !isReset)
			return;

		// Returns early when the object has no AutoScaleSprite component.
		var tempScale = GetComponent<AutoScaleSprite> ();
		if (tempScale == null)
			return;

		// Tries a plain tk2dSprite first and falls back to a clipped one. With neither, only
		// positions are adjusted.
		mSprite = GetComponent<tk2dSprite> ();
		if (mSprite == null) {
			mSprite = GetComponent<tk2dClippedSprite> ();
		}

		//最大スケールかどうかの判定.
		//親の親（一番最初の親）に一つもなければ CurrentScale.X が最大.依然のコードから突貫で作りました.
		for (UnityEngine.Transform parent = transform.parent; parent != null; parent = parent.gameObject.transform.parent) {
			// Any AutoScaleSprite on an ancestor stops this call. Only the topmost marked object
			// does the work, and it reaches marked descendants through SetChildScale.
			var tempParentScale = parent.gameObject.GetComponent<AutoScaleSprite> ();
			if (tempParentScale != null)
				return;
		}

		if (GetComponent<RectTransform> ()) {
			transform.position = GetComponent<RectTransform> ().position;
		}

		//ResoluntionScaleに変更した
		Vector2 scale = Singleton<AppInfo>.Instance.ResolutionScale;
		// The sprite keeps its aspect by scaling both axes by the smaller factor. With scale (1.2,
		// 1.5), the position becomes x*1.2, y*1.5, and the sprite scale becomes x*1.2, y*1.2.
		float MinScale = Mathf.Min (scale.x, scale.y);

		//transform.positionに対して一回目のポジション調整
		Vector3 pos = transform.position;
		pos.x *= scale.x;
		pos.y *= scale.y;
		transform.position = pos;
		if (mSprite) {
			Vector3 s = mSprite.scale;
			mSprite.scale = new Vector3 (s.x * MinScale, s.y * MinScale, s.z);
			// The done-flag is set only when a sprite was found. Without one, a later plain
			// Scaling call multiplies the position again.
			mIsScaling = true;
			mScale = scale;
		}

		//子に対しての自分の子ポジション調整 
		for (int i = 0; i < transform.childCount; i ++) {
			SetChildScale (transform.GetChild(i), scale, MinScale);
		}
	}

	/// <summary>
	/// Walks the hierarchy depth-first from the given child. A child's local position and sprite
	/// scale are both multiplied by the same smaller factor, not per axis, because the child
	/// already sits in its scaled parent's space.
	/// </summary>
	public virtual void SetChildScale(Transform child, Vector2 scale, float min_scale)
	{
        tk2dBaseSprite temp_base_sprite;
            // Clippedだと想定する処理
            tk2dSprite temp_sprite = child.gameObject.GetComponent<tk2dSprite>();
            if (temp_sprite == null) {
                temp_base_sprite = child.gameObject.GetComponent<tk2dClippedSprite>();
            }else {
                temp_base_sprite = temp_sprite;
            }

		var tempScale = child.gameObject.GetComponent<AutoScaleSprite> ();
        // An unmarked child is not scaled itself, but marked objects below it are still
        // reached.
        if (tempScale == null) {
			for (int i = 0; i < child.transform.childCount; i++) {
				SetChildScale (child.GetChild(i), scale, min_scale);
			}
			return ;
		}
		
		// With min_scale 1.2, a local position (10, 5) becomes (12, 6).
		Vector3 pos = child.transform.localPosition;
		pos.x *= min_scale;
		pos.y *= min_scale;
		child.transform.localPosition = pos;
		
		if (temp_base_sprite != null) {
			Vector3 s = temp_base_sprite.scale;
			temp_base_sprite.scale = new Vector3 (s.x * min_scale, s.y * min_scale, s.z);
			// Marks the child's own component as done with factors (min, min), so its Scaling call
			// skips unless reset.
			tempScale.mIsScaling = true;
			tempScale.mScale = new Vector2 (min_scale, min_scale);
		}

		for (int i = 0; i < child.transform.childCount; i++) {
			SetChildScale (child.GetChild(i), scale, min_scale);
		}
	}

    /// <summary>
    /// Returns the last factors recorded for this object: per-axis on the root, (min, min) on
    /// scaled children.
    /// </summary>
    public Vector2 Scale
    {
        get { return mScale; }
    }
}
