/*
 * Each LateUpdate writes the rod tip into the shared LineInfo and follows the lure while
 * retrieving. It then derives the tension hari as distance over line length and draws the two
 * endpoints.
 */
using UnityEngine;

/// <summary>
/// 釣り糸。毎フレーム竿先の位置を LineInfo の line[0] に入れ、リトリーブ中はルアーの位置を line[1] に入れて、
/// 糸の張りを求める。ラインレンダラーがあれば竿先からルアーまで糸を描く。
/// </summary>
public class Line : MonoBehaviour
{
	/// <summary>
	/// 糸の状態
	/// </summary>
	public enum Mode
	{
		Wait,		// 待機・キャスト中（ルアー位置はプレイヤーが決める）
		Ritriave,	// リトリーブ中（ルアーに付いて動く）
	}

	private LineRenderer mLineRenderer;

	void Awake()
	{
		mLineRenderer = GetComponent<LineRenderer>();
	}

	void LateUpdate()
	{
		LineInfo info = Singleton<PlayerManager>.Instance.LineInfo;
		Player player = Singleton<PlayerManager>.Instance.Player;

		// 竿先
		if (player && player.getRodBoneTop())
		{
			info.line[0].pos = player.getRodBoneTop().transform.position;
		}

		// リトリーブ中はルアーに付いていく
		if (info.mode == Mode.Ritriave)
		{
			GameObject lure = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
			if (lure) info.line[1].pos = lure.transform.position;
		}

		float dist = Vector3.Distance(info.line[0].pos, info.line[1].pos);
		// Clamped to 0..1, and a length of 0 or less gives 0. For example, ends 6 m apart with 10
		// m of line out gives 0.6.
		info.hari = info.len > 0.0f ? Mathf.Clamp01(dist / info.len) : 0.0f;

		if (mLineRenderer)
		{
			mLineRenderer.SetPosition(0, info.line[0].pos);
			mLineRenderer.SetPosition(1, info.line[1].pos);
		}
	}
}
