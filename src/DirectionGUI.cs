/*
 * startDirection shows only the child object that matches the type and starts a timer. Update
 * scales the window from 0 to 1 as the timer runs down, and endDirection snaps the scale back and
 * hides the window.
 */
using UnityEngine;

/// <summary>
/// モードに初めて入ったときの案内演出。種類ごとの表示物を一つだけ出し、ポップして開く。
/// </summary>
public class DirectionGUI : MonoBehaviour {
	/// <summary>
	/// 演出の種類（GameManager の表示済みフラグの添字を兼ねる）
	/// </summary>
	public enum DirectionType {
		FreeFish,	///< フリーフィッシング
		Mission,	///< ミッション
		MuchPlay,	///< VS
		None,		///< 出さない
	}

	[SerializeField] private GameObject[] m_DirectionObject;	// 種類ごとの表示物（DirectionType 順）
	[SerializeField] private float m_AnimeTime = 0.3f;		// 開くアニメーションの時間
	private float mAnimeTimer;

	void Update()
	{
		if(mAnimeTimer <= 0f)
		{
			return;
		}
		mAnimeTimer = Mathf.Max(mAnimeTimer - Time.deltaTime, 0f);
		// The scale rises linearly: with m_AnimeTime 0.3, after 0.15 s the timer is 0.15 and the
		// rate is 0.5.
		float rate = 1f - mAnimeTimer / m_AnimeTime;
		transform.localScale = new Vector3(rate, rate, 1f);
	}

	public void startDirection(DirectionType type)
	{
		gameObject.SetActive(true);
		for(int i = 0; m_DirectionObject != null && i < m_DirectionObject.Length; i++)
		{
			m_DirectionObject[i].SetActive(i == (int)type);
		}
		mAnimeTimer = m_AnimeTime;
		// With a zero time the window opens at full size and the timer stays at 0, so Update
		// returns before it would divide by m_AnimeTime.
		transform.localScale = m_AnimeTime > 0f ? new Vector3(0f, 0f, 1f) : Vector3.one;
	}

	public void endDirection()
	{
		mAnimeTimer = 0f;
		transform.localScale = Vector3.one;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// 開くアニメーション中か
	/// </summary>
	public bool isDirectionAnime()
	{
		return mAnimeTimer > 0f;
	}
}
