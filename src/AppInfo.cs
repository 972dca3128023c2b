/*
 * Reports the screen size, the 960x640 base size and their ratios; each value is recomputed from
 * Screen on every read, so nothing is cached.
 */
using System;
using UnityEngine;

/// <summary>
/// 端末の解像度と、基準解像度(Bass3Define.OriginalWidth x OriginalHeight)に対する倍率。
/// </summary>
public class AppInfo : Singleton<AppInfo>
{
	/// <summary>端末の解像度。</summary>
	public Vector2 NativeResolution
	{
		get { return new Vector2(Screen.width, Screen.height); }
	}

	/// <summary>GUI を作った基準解像度。</summary>
	public Vector2 BaseResolution
	{
		get { return new Vector2(Bass3Define.OriginalWidth, Bass3Define.OriginalHeight); }
	}

	/// <summary>基準解像度に対する縦横それぞれの倍率。</summary>
	public Vector2 ResolutionScale
	{
		get
		{
			Vector2 native = NativeResolution;
			Vector2 baseRes = BaseResolution;
			// A 1920x1080 screen gives (2.0, 1.6875), and ResolutionScaleMin then picks 1.6875.
			return new Vector2(native.x / baseRes.x, native.y / baseRes.y);
		}
	}

	/// <summary>縦横の倍率の小さい方。</summary>
	public float ResolutionScaleMin
	{
		get
		{
			Vector2 scale = ResolutionScale;
			return Mathf.Min(scale.x, scale.y);
		}
	}
}
