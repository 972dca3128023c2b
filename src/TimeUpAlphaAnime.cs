/*
 * Runs the time-up display as two rounds of one alpha animation, and mEndAnimeFlag tells EndAnime
 * which round just finished. Enabling the object marks time-up in GameManager and starts the
 * fade-in.
 */
using UnityEngine;

/// <summary>
/// ミッション・VS のタイムアップ表示。出ると文字をフェードインし、終わると（動画で延長できる
/// ときは延長ボタンを出し）フェードアウトして、ミッションの成否 GUI を出す。
/// m_TimeUpAlphaAnim の完了通知は EndAnime に向けておく。
/// </summary>
public class TimeUpAlphaAnime : MonoBehaviour {
	[SerializeField] private SpriteAlphaBouncingAnimation m_TimeUpAlphaAnim;
	private bool mEndAnimeFlag;

	void OnEnable()
	{
		Singleton<GameManager>.Instance.IsTimeUpFlag = true;
		mEndAnimeFlag = false;
		m_TimeUpAlphaAnim.OnAnimationUpdateAlpha(0.0f);
		m_TimeUpAlphaAnim.SetlastAlpha(1.0f);
		m_TimeUpAlphaAnim.StartAnimation();
	}

	/// <summary>
	/// フェードごとに呼ばれる: 1回目はフェードアウト（または延長ボタン）、2回目で結果を出す
	/// </summary>
	void EndAnime()
	{
		if(mEndAnimeFlag == false)
		{
			// 延長していなくて動画の準備ができていれば、延長するかを聞く
			if(Singleton<StageFlow>.Instance.IsContinue == false && Singleton<InGameGUIManager>.Instance.RewardIsReady == true)
			{
				// No fade-out starts here; the sequence waits until EndAnimationInit or
				// ReStartInit is called.
				Singleton<InGameGUIManager>.Instance.DrawTimeUpMovieButton();
			}
			else
			{
				EndAnimationInit();
			}
		}
		else
		{
			mEndAnimeFlag = false;
			// VS ミッションは時間切れの時点の順位で勝敗（ソロミッションは false が返り失敗）
			if(Singleton<GameManager>.Instance.UpdateMissionRanking())
			{
				Singleton<InGameGUIManager>.Instance.ClearGUI.SetActive(true);
			}
			else
			{
				Singleton<InGameGUIManager>.Instance.FailedGUI.SetActive(true);
			}
			// Disabling the object lets the next OnEnable start the sequence over.
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// フェードアウトを始める（次の EndAnime で結果へ）
	/// </summary>
	public void EndAnimationInit()
	{
		mEndAnimeFlag = true;
		m_TimeUpAlphaAnim.OnAnimationUpdateAlpha(1.0f);
		m_TimeUpAlphaAnim.SetlastAlpha(0.0f);
		m_TimeUpAlphaAnim.StartAnimation();
	}

	/// <summary>
	/// 延長して続けるとき：消えた状態に戻す
	/// </summary>
	public void ReStartInit()
	{
		mEndAnimeFlag = false;
		m_TimeUpAlphaAnim.OnAnimationUpdateAlpha(0.0f);
		// Both alphas are 0 and no animation is started, so the text stays hidden.
		m_TimeUpAlphaAnim.SetlastAlpha(0.0f);
	}
}
