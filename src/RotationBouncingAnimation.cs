/*
 * Rotates the object by a fixed Euler offset over a set time. StartAnimation snapshots the current
 * local angles and drives an iTween value from 0 to 1, and each update adds the offset scaled by
 * that value. On completion, another object is optionally notified through SendMessage.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 今の角度から RotationVector（度）だけ RotationTime かけて回すコンポーネント。
/// 終わったら targetObject に MethodName を送る。
/// </summary>
public class RotationBouncingAnimation : MonoBehaviour {

	[SerializeField]
	private Vector3 rotationVector;//回転量(度)
	[SerializeField]
	private float rotationTime;//回転にかける時間
	[SerializeField]
	private iTween.EaseType easeType;
	[SerializeField]
	private GameObject targetObject;//完了時のメソッド受け取るゲームオブジェクト
	[SerializeField]
	private string methodName;//完了時に呼び出すメソッド名
	private Vector3 mStartAngles;//開始時の角度

	/// <summary>
	/// 回転アニメーション開始
	/// </summary>
	public void StartAnimation()
	{
		// The start angles are captured once, so every update interpolates from the same base and
		// the rotation does not compound.
		mStartAngles = transform.localEulerAngles;
		Hashtable args = new Hashtable();
		args.Add("from", 0f);
		args.Add("to", 1f);
		args.Add("time", rotationTime);
		args.Add("easetype", easeType);
		args.Add("onupdate", "OnAnimationUpdateRotation");
		args.Add("oncomplete", "OnRotationAnimationCompleted");
		iTween.ValueTo(gameObject, args);
	}

	void OnAnimationUpdateRotation(float value)
	{
		// With start (0,30,0), offset (0,90,0) and value 0.5, the angles become (0,75,0). Eases
		// whose value passes 1 rotate beyond the offset.
		transform.localEulerAngles = mStartAngles + rotationVector * value;
	}

	void OnRotationAnimationCompleted()
	{
		if (targetObject != null && !string.IsNullOrEmpty(methodName))
		{
			targetObject.SendMessage(methodName);
		}
	}

	public Vector3 RotationVector
	{
		set { rotationVector = value; }
	}

	public float RotationTime
	{
		set { rotationTime = value; }
	}

	public string MethodName
	{
		set { methodName = value; }
	}
}
