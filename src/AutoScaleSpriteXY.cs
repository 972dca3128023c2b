/*
 * Stretches a tk2d sprite and its world position by the separate horizontal and vertical screen
 * ratios, once on Awake unless forced again. Under another AutoScaleSprite it does nothing and
 * leaves the work to that parent. Children go to the base SetChildScale with both the full ratio
 * and the smaller one.
 */
using UnityEngine;

/// <summary>
/// 縦横それぞれの解像度比でスケールする AutoScaleSprite（縦横比は保たない）。
/// 位置もスプライトも x は横の比、y は縦の比を掛ける。
/// </summary>
public class AutoScaleSpriteXY : AutoScaleSprite {

	void Awake () {
		Scaling();
	}

	/// <summary>
	/// サイズ調整メソッド
	/// </summary>
	/// <param name="isReset">trueだと リサイズする</param>
	public override void Scaling(bool isReset = false)
	{
		// 既にサイズ調整済みなら何もしない.
		if (mIsScaling && !isReset)
			return;

		// 親に AutoScaleSprite があれば、そちらの SetChildScale で調整される.
		for (Transform parent = transform.parent; parent != null; parent = parent.parent) {
			if (parent.gameObject.GetComponent<AutoScaleSprite> () != null)
				return;
		}

		mSprite = GetComponent<tk2dBaseSprite> ();
		Vector2 scale = Singleton<AppInfo>.Instance.ResolutionScale;

		Vector3 pos = transform.position;
		// Position is in world space, so x = 100 with a horizontal ratio of 2.0 moves to 200.
		pos.x *= scale.x;
		pos.y *= scale.y;
		transform.position = pos;

		if (mSprite) {
			Vector3 s = mSprite.scale;
			mSprite.scale = new Vector3 (s.x * scale.x, s.y * scale.y, s.z);
		}
		mIsScaling = true;
		mScale = scale;

		// 子は縦横比を保つよう小さい方の比で調整する.
		float minScale = Mathf.Min (scale.x, scale.y);
		for (int i = 0; i < transform.childCount; i++) {
			SetChildScale (transform.GetChild(i), scale, minScale);
		}
	}
}
