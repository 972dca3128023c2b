/*
 * Extension methods that overwrite one component of a Transform's position, local position, local
 * scale or Euler angles and keep the other two. Each method reads the vector, changes one field
 * and assigns the whole vector back. Only X and Y are offered for world Euler angles, and only Y
 * and Z for local Euler angles.
 */
using System;
using UnityEngine;

/// <summary>
/// Transform の位置・スケールの1成分だけを書き換える拡張メソッド。
/// </summary>
public static class TransformExtensions
{
	public static void SetPositionX(this Transform transform, float x)
	{
		// position returns a Vector3 copy, so assigning transform.position.x directly does not
		// compile and the modified copy must be written back. Every method below follows the same
		// pattern.
		Vector3 v = transform.position; v.x = x; transform.position = v;
	}

	public static void SetPositionY(this Transform transform, float y)
	{
		Vector3 v = transform.position; v.y = y; transform.position = v;
	}

	public static void SetPositionZ(this Transform transform, float z)
	{
		Vector3 v = transform.position; v.z = z; transform.position = v;
	}

	public static void SetLocalPositionX(this Transform transform, float x)
	{
		Vector3 v = transform.localPosition; v.x = x; transform.localPosition = v;
	}

	public static void SetLocalPositionY(this Transform transform, float y)
	{
		Vector3 v = transform.localPosition; v.y = y; transform.localPosition = v;
	}

	public static void SetLocalPositionZ(this Transform transform, float z)
	{
		Vector3 v = transform.localPosition; v.z = z; transform.localPosition = v;
	}

	public static void SetLocalScaleX(this Transform transform, float x)
	{
		Vector3 v = transform.localScale; v.x = x; transform.localScale = v;
	}

	public static void SetLocalScaleY(this Transform transform, float y)
	{
		Vector3 v = transform.localScale; v.y = y; transform.localScale = v;
	}

	public static void SetLocalScaleZ(this Transform transform, float z)
	{
		Vector3 v = transform.localScale; v.z = z; transform.localScale = v;
	}

	public static void SetEulerAngleX(this Transform transform, float x)
	{
		// Euler angles are rebuilt from the stored rotation. The axes left unchanged may therefore
		// read back differently from values set earlier, for example -90 coming back as 270.
		Vector3 v = transform.eulerAngles; v.x = x; transform.eulerAngles = v;
	}

	public static void SetEulerAngleY(this Transform transform, float y)
	{
		Vector3 v = transform.eulerAngles; v.y = y; transform.eulerAngles = v;
	}

	public static void SetLocalEulerAngleY(this Transform transform, float y)
	{
		Vector3 v = transform.localEulerAngles; v.y = y; transform.localEulerAngles = v;
	}

	public static void SetLocalEulerAngleZ(this Transform transform, float z)
	{
		Vector3 v = transform.localEulerAngles; v.z = z; transform.localEulerAngles = v;
	}
}
