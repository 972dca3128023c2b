/*
 * Every frame, casts a ray forward against ground layers from a point slightly behind and below
 * this object. The ray length grows with the current casting distance, and the result is exposed
 * through IsHitRay.
 */
using UnityEngine;

public class CastPoint : MonoBehaviour {

	// レイヤーマスク
	LayerMask mLayerMask;
	// レイが当たっているかどうか
	bool mIsHitRay;

	// キャスト距離の範囲と、それに応じたレイの距離
	readonly float[] CastingRange = new float[] {0.0f, 10.0f, 20.0f, 30.0f, 1000.0f};
	/// <summary>
	/// RayDist[k] applies when the casting distance lies between CastingRange[k] and
	/// CastingRange[k+1].
	/// </summary>
	float[]          RayDist      = new float[] {2.0f, 2.25f, 2.5f, 3.0f};

	void Start () {

		// レイヤーマスクの初期化
		mLayerMask = 1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("AquaticGround");
	}

	void Update () {

			// The origin sits 0.25 units behind and 0.15 units below the object.
			var pos = transform.position - transform.forward * 0.25f;
			pos.y -= 0.15f;

			var walkRay = new Ray(pos, this.transform.forward);
			RaycastHit hit;
			
			float dist = 0.0f;
			float castingDist = Singleton<PlayerManager>.Instance.CastingInfo.castPointDist;
			int min = 0;
			int max = 1;

			for (int castRange = 0; castRange < CastingRange.Length; castRange++) {
				// Both bounds are inclusive, so a distance of 10 matches the first band (2.0)
				// before the second; 15 gives 2.25.
				if (CastingRange[min] <= castingDist && castingDist <= CastingRange[max]) {
					dist = RayDist[castRange];
					break;
				}

				min++;
				max++;
			}

			if (Physics.Raycast (walkRay, out hit, dist, mLayerMask)) {
				mIsHitRay = true;
			} else {
				mIsHitRay = false;
			}
	}

	// 取得のみのプロパティ
	public bool IsHitRay {
		get { return mIsHitRay; }
	}
}
