/*
 * Offers three checks that cast a ray from this object along its forward, right or up axis, or the
 * opposite axis when isRevers is true. Each returns whether anything on the mask layers lies
 * within rayDist.
 */
using UnityEngine;

public class RayCast : MonoBehaviour
{

	public LayerMask mask;

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// 前方レイキャスト
	/// </summary>
	public bool forwardRay(float rayDist, bool isRevers = false)
	{
		//方向決め
		Vector3 direction = transform.forward;
		if (isRevers)
		{
			direction = -transform.forward;
		}

		//レイ生成
		var charaRay = new Ray(transform.position, direction);
		//当たり判定用
		RaycastHit hit;

		// Returns at the first hit, so the debug ray is drawn only on a miss.
		if (Physics.Raycast(charaRay, out hit, rayDist, mask))//レイ判定
		{
			return true;
		}

		// The direction is a unit vector, so the drawn line is one unit long whatever rayDist is.
		Debug.DrawRay(charaRay.origin, charaRay.direction, Color.blue);

		return false;
	}

	/// <summary>
	/// 右方向レイキャスト
	/// </summary>
	public bool rightRay(float rayDist, bool isRevers = false)
	{
		//方向決め
		Vector3 direction = transform.right;
		if (isRevers)
		{
			direction = -transform.right;
		}

		//レイ生成
		var charaRay = new Ray(transform.position, direction);
		//当たり判定用
		RaycastHit hit;

		if (Physics.Raycast(charaRay, out hit, rayDist, mask))//レイ判定
		{
			return true;
		}

		// Drawn in red for the right axis, so the three checks can be told apart in the scene
		// view.
		Debug.DrawRay(charaRay.origin, charaRay.direction, Color.red);

		return false;
	}

	/// <summary>
	/// 上方向レイキャスト
	/// </summary>
	public bool upRay(float rayDist, bool isRevers = false)
	{
		//方向決め
		Vector3 direction = transform.up;
		if (isRevers)
		{
			direction = -transform.up;
		}

		//レイ生成
		var charaRay = new Ray(transform.position, direction);
		//当たり判定用
		RaycastHit hit;

		if (Physics.Raycast(charaRay, out hit, rayDist, mask))//レイ判定
		{
			return true;
		}

		// Drawn in green for the up axis; like the others it appears only when nothing was hit.
		Debug.DrawRay(charaRay.origin, charaRay.direction, Color.green);

		return false;
	}
}
