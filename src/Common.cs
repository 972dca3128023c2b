/*
 * Static helpers: a touch position that falls back to the mouse, and a generic swap.
 */
using System;
using UnityEngine;

/// <summary>
/// タッチ位置の取得などの共通処理。
/// </summary>
public static class Common
{
	/// <summary>
	/// index 番目のタッチのスクリーン座標。そのタッチが無い時はマウス位置(エディタ操作)。
	/// </summary>
	public static Vector3 GetTouchPosition(int index)
	{
		// An index outside the current touches, such as 0 with no touch, returns the mouse
		// position instead.
		if (index >= 0 && index < Input.touchCount)
		{
			Vector2 pos = Input.GetTouch(index).position;
			return new Vector3(pos.x, pos.y, 0.0f);
		}
		return Input.mousePosition;
	}

	public static void Swap<T>(ref T a, ref T b)
	{
		T temp = a;
		a = b;
		b = temp;
	}
}
