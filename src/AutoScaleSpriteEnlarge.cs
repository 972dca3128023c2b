/*
 * Variant of AutoScaleSprite that stretches the root sprite per axis instead of uniformly. Like
 * the base, only the topmost marked object acts, and any AutoScaleSprite ancestor stops it. The
 * root's world position and sprite scale are multiplied by the per-axis resolution factors.
 * Descendants are then visited through the overridden SetChildScale, which scales marked children
 * uniformly by the smaller factor. Only plain tk2dSprite components are looked for here, so
 * clipped sprites are moved but not resized.
 */
using UnityEngine;

/// <summary>
/// 引き伸ばし専用のAutoScaleSpriteクラス
/// 小さくなることはない.
/// </summary>
public class AutoScaleSpriteEnlarge : AutoScaleSprite {
	
	/// <summary>
	/// Calls the overriding Scaling, so this object takes the stretching path.
	/// </summary>
	void Awake () {
		Scaling();
	}
	
	/// <summary>
	/// サイズ調整メソッド 
	/// </summary>
	/// <param name="isReset">trueだと リサイズする</param>
    public  override void Scaling(bool isReset = false)
	{
		// 既にサイズ調整済みなら何もしない.
		if (mIsScaling&&!isReset)
			return;
		
		//AutoScaleSprite.Scaling()で設定されているので これも AutoScaleSpriteEnlargeである必要がある.
		//とりあえずここに
		AutoScaleSpriteEnlarge tempScale = GetComponent<AutoScaleSpriteEnlarge> ();
		if (tempScale == null)
			return;
		
		//自分の子スプライトを調べる
		mSprite = GetComponent<tk2dSprite> ();
		
		//最大スケールかどうかの判定.
		//親の親（一番最初の親）に一つもなければ CurrentScale.X が最大.依然のコードから突貫で作りました.
		for (UnityEngine.Transform parent = transform.parent; parent != null; parent = parent.gameObject.transform.parent) {
			// Any AutoScaleSprite ancestor (Enlarge or plain) stops this one.
			AutoScaleSprite tempParentScale = parent.gameObject.GetComponent<AutoScaleSprite> ();
			if (tempParentScale != null)
				return;
		}
		
		// No RectTransform position copy is made here, unlike the base Scaling.
		Vector2 scale = Singleton<AppInfo>.Instance.ResolutionScale;
		
		Vector3 pos = transform.position;
		pos.x *= scale.x;
		pos.y *= scale.y;
		transform.position = pos;

		float MinScale = Mathf.Min (scale.x, scale.y);

		if (mSprite) {
			Vector3 s = mSprite.scale;
			// With scale (1.2, 1.5), the sprite scale becomes x*1.2, y*1.5. The base class would
			// use 1.2 for both.
			mSprite.scale = new Vector3 (s.x * scale.x, s.y * scale.y, s.z);
			mIsScaling = true;
			mScale = scale;
		}
		
		//子供に対して最大のスケールを変更しないといけないから スケールを反映させる処理.
		for (int i = 0; i < transform.childCount; i++) {
			// Children still get the uniform smaller factor, here 1.2 in the example.
			SetChildScale (transform.GetChild(i), scale, MinScale);
		}

	}
		
    public override void SetChildScale(Transform child, Vector2 scale, float min_scale)
	{
		tk2dBaseSprite temp_base_sprite;
		// Only tk2dSprite is checked. A child holding just a tk2dClippedSprite gets its position
		// moved but keeps its scale and is not flagged.
		tk2dSprite temp_sprite = child.gameObject.GetComponent<tk2dSprite>();
		
		var tempScale = child.gameObject.GetComponent<AutoScaleSprite> ();
		// An unmarked child is not scaled itself, but marked objects below it are still reached.
		if (tempScale == null) {
			for (int i = 0; i < child.transform.childCount; i++) {
				SetChildScale (child.GetChild(i), scale, min_scale);
			}
			return ;
		}
		
		
		temp_base_sprite = temp_sprite;
		Vector3 pos = child.transform.localPosition;
		pos.x *= min_scale;
		pos.y *= min_scale;
		child.transform.localPosition = pos;

		if (temp_base_sprite != null) {
			// Uses the smaller factor on both axes, the same as the base class's child handling.
			Vector3 s = temp_base_sprite.scale;
			temp_base_sprite.scale = new Vector3 (s.x * min_scale, s.y * min_scale, s.z);
			tempScale.mIsScaling = true;
			tempScale.mScale = new Vector2 (min_scale, min_scale);
		}
		for (int i = 0; i < child.transform.childCount; i++) {
			SetChildScale (child.GetChild(i), scale, min_scale);
		}
	}
}
