using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 汎用の計算(四捨五入・乱数・解像度・当たり判定)。
/// </summary>
public static class Utility
{
	private static tk2dCamera mGuiCamera;

	/// <summary>
	/// GUI カメラ(シーンの "GUICamera" にある tk2dCamera)。シーンが変わったら探し直す。
	/// </summary>
	public static tk2dCamera guiCamera_Tk2dCamera
	{
		get
		{
			if (mGuiCamera == null)
			{
				GameObject obj = GameObject.Find("GUICamera");
				mGuiCamera = (obj != null) ? obj.GetComponent<tk2dCamera>() : null;
				if (mGuiCamera == null)
				{
					mGuiCamera = UnityEngine.Object.FindObjectOfType<tk2dCamera>();
				}
			}
			return mGuiCamera;
		}
	}

	/// <summary>
	/// 小数点以下 digits 桁に四捨五入する(0.5 は 0 から遠い方へ)。
	/// 例: ToHalfAdjust(1.005f, 2) = 1.01, ToHalfAdjust(-2.345f, 2) = -2.35。
	/// </summary>
	public static float ToHalfAdjust(float value, int digits)
	{
		if (float.IsNaN(value) || float.IsInfinity(value))
		{
			return value;
		}
		// float の10進表記どおりに丸めるため decimal で計算する
		return (float)Math.Round((decimal)value, digits, MidpointRounding.AwayFromZero);
	}

	/// <summary>
	/// min 以上 max 未満の整数。max が min 以下なら min を返す。
	/// </summary>
	public static int Random(int min, int max)
	{
		if (max <= min)
		{
			return min;
		}
		return UnityEngine.Random.Range(min, max);
	}

	/// <summary>
	/// min 以上 max 以下の実数(min と max は逆順でもよい)。
	/// </summary>
	public static float Random(float min, float max)
	{
		if (max < min)
		{
			float temp = min;
			min = max;
			max = temp;
		}
		return UnityEngine.Random.Range(min, max);
	}

	/// <summary>
	/// min 以上 max 未満の整数を重複なしで num 個、ランダムな順に返す。
	/// num が範囲の個数より多い時は範囲の個数だけ返す。
	/// </summary>
	public static int[] MultipleRandom(int num, int min, int max)
	{
		List<int> pool = new List<int>();
		for (int i = min; i < max; i++)
		{
			pool.Add(i);
		}
		int count = Mathf.Clamp(num, 0, pool.Count);
		int[] result = new int[count];
		for (int i = 0; i < count; i++)
		{
			int index = UnityEngine.Random.Range(0, pool.Count);
			result[i] = pool[index];
			pool.RemoveAt(index);
		}
		return result;
	}

	/// <summary>
	/// 基準解像度(Bass3Define.OriginalWidth x OriginalHeight)に対する今の画面の倍率。
	/// </summary>
	public static Vector2 GetResolutionScale()
	{
		return new Vector2(Screen.width / Bass3Define.OriginalWidth, Screen.height / Bass3Define.OriginalHeight);
	}

	public static Vector2 SetVector2(float x, float y)
	{
		return new Vector2(x, y);
	}

	/// <summary>
	/// point が center を中心とする半径 radius の円の中(円周を含む)にあるか。
	/// </summary>
	public static bool GetCircleToPointCollision(Vector2 center, Vector2 point, float radius)
	{
		Vector2 d = point - center;
		return d.x * d.x + d.y * d.y <= radius * radius;
	}
}
