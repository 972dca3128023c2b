/*
 * Fades a fishing-end banner in when enabled, then over two EndAnime calls fades it out and opens
 * the fish log in landing mode. mEndAnimeFlag tracks which step is next. Outside tournaments, the
 * first step can show the time-up movie button instead, leaving the flag unset so the next call
 * repeats the check.
 */
using UnityEngine;

public class FishingEndGUI : MonoBehaviour {
	[SerializeField] private SpriteAlphaBouncingAnimation m_FishingEndAlphaAnim;
	[SerializeField] FishLogGUI m_FishLogGUI;
	[SerializeField][Header("延長ボタン無しでのアニメーション時間")] float m_SecondTime;
	private bool mEndAnimeFlag;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	void OnEnable()
	{
		// In tournaments, or when item flag 9 is set, the fade uses the serialized m_SecondTime.
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament
		   || Singleton<ItemManager>.Instance.FlagCheckNum(9))
		{
			m_FishingEndAlphaAnim.SetTime(m_SecondTime);
		}

		if(Singleton<ItemManager>.Instance.FlagCheckNum(9))
		{
			m_FishingEndAlphaAnim.OnAnimationUpdateAlpha(0.0f);
			m_FishingEndAlphaAnim.SetlastAlpha(1.0f);
			m_FishingEndAlphaAnim.StartAnimation();
		}
		else
		{
			m_FishingEndAlphaAnim.OnAnimationUpdateAlpha(0.0f);
			m_FishingEndAlphaAnim.StartAnimation();
		}
	}
	
	void EndAnime()
	{
		if(mEndAnimeFlag == false)
		{
			//ミッション失敗、または時間終了時にも、広告再生
			//他の競技の時はここで広告出さない。
			if(Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Tournament)
			{
				if(Singleton<StageFlow>.Instance.IsContinue == false && Singleton<InGameGUIManager>.Instance.RewardIsReady == true)
				{
					//動画を出して終わり
					Singleton<InGameGUIManager>.Instance.DrawTimeUpMovieButton();
				}
				else
				{
					EndAnimationInit();
					mEndAnimeFlag = true;
				}
			}
			else
			{
				EndAnimationInit();
				mEndAnimeFlag = true;
			}
		}
		else
		{
			// On the second call the flag is reset for later reuse, and the fish log takes over.
			mEndAnimeFlag = false;
			m_FishLogGUI.OpenFishLog(FishLogGUI.OpenType.LandingState);
			gameObject.SetActive(false);
		}
	}
	public void EndAnimationInit()
	{
		mEndAnimeFlag = true;
		m_FishingEndAlphaAnim.OnAnimationUpdateAlpha(1.0f);
		m_FishingEndAlphaAnim.SetlastAlpha(0.0f);
		m_FishingEndAlphaAnim.StartAnimation();
	}
	//続行
	public void ReStartInit()
	{
		m_FishingEndAlphaAnim.OnAnimationUpdateAlpha(0.0f);
		m_FishingEndAlphaAnim.SetlastAlpha(0.0f);
	}
}
