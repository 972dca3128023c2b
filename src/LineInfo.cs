using UnityEngine;

/// <summary>
/// 釣り糸の情報。line[0] が竿先、line[1] がルアーの位置。len は出ている糸の長さ、hari は糸の張り（0～1）。
/// </summary>
public class LineInfo
{
	/// <summary>
	/// 糸の端の点
	/// </summary>
	public class LinePoint
	{
		public Vector3 pos;
	}

	public Line.Mode mode = Line.Mode.Wait;		// 糸の状態
	public LinePoint[] line = { new LinePoint(), new LinePoint() };
	public float len = 0.0f;		// 糸の長さ（m）
	public float hari = 0.0f;		// 張り（竿先からルアーまでの距離 ÷ 糸の長さ）
}
