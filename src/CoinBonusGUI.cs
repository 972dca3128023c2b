/*
 * Runs the coin lottery offered after a rewarded video. Update keeps the video button visible only
 * while an ad is loaded and the host screen is open. StartShuffle is called once the video reward
 * arrives; it opens the window and starts timers. The shown amount cycles until the shuffle time
 * runs out, then a random entry is paid and saved.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 動画を見た報酬のコインくじ。動画のボタンは広告が読めていて、出す画面が開いている間だけ出す。
/// 見終わると（GameManager.RewardSucces から）くじの窓で候補の枚数を次々に表示して（シャッフル）、
/// 止まった枚数をもらう。候補が無ければ設定の報酬コイン数だけ。
/// </summary>
public class CoinBonusGUI : MonoBehaviour {
	[SerializeField] private int[] m_CoinTable;				// 当たりの候補（枚）
	[SerializeField] private Text m_CoinText;				// 表示中の枚数
	[SerializeField] private float m_ShuffleTime = 2f;		// シャッフルする時間
	[SerializeField] private float m_ChangeInterval = 0.1f;	// 表示を切り替える間隔
	[SerializeField] private tk2dSprite m_RewardButton;		// 動画を見るボタン
	[SerializeField] private GameObject m_DisplayWindow;	// ボタンを出す画面
	[SerializeField] private GameObject m_BonusWindow;		// くじの窓
	private float mShuffleTimer;
	private float mChangeTimer;
	private int mIndex;
	private bool mIsShuffle;

	/// <summary>
	/// シャッフルを始める（終わるとコインを足して保存する）
	/// </summary>
	public void StartShuffle()
	{
		m_BonusWindow.SetActive(true);
		mShuffleTimer = m_ShuffleTime;
		mChangeTimer = 0f;
		mIsShuffle = true;
	}

	void Update()
	{
		m_RewardButton.gameObject.SetActive(AdmobRewardManager.Instance.IsLode && m_DisplayWindow.activeInHierarchy);
		if(!mIsShuffle)
		{
			return;
		}
		mShuffleTimer -= Time.deltaTime;
		mChangeTimer -= Time.deltaTime;
		if(mChangeTimer <= 0f)
		{
			mChangeTimer = m_ChangeInterval;
			// Every m_ChangeInterval the shown entry steps to the next one, wrapping around at the
			// end. With the defaults of 2 s and 0.1 s, that is about 20 changes.
			mIndex = TableLength() > 0 ? (mIndex + 1) % TableLength() : 0;
			ShowCoin(CoinNum(mIndex));
		}
		if(mShuffleTimer <= 0f)
		{
			mIsShuffle = false;
			// 止まる枚数はくじで決める
			mIndex = TableLength() > 0 ? Random.Range(0, TableLength()) : 0;
			int coin = CoinNum(mIndex);
			ShowCoin(coin);
			Singleton<GameManager>.Instance.AddPlayerMoney(coin);
			Singleton<GameManager>.Instance.Save();
		}
	}

	/// <summary>
	/// 動画を見るボタン: 読めている広告を出す
	/// </summary>
	void OnRewardAdsMove()
	{
		if(AdmobRewardManager.Instance.IsLode)
		{
			AdmobRewardManager.Instance.Show(AdmobRewardManager.RewardState.CoinPresents);
		}
	}

	/// <summary>
	/// くじの窓を閉じる
	/// </summary>
	void CloseWindow()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		m_BonusWindow.SetActive(false);
	}

	private int TableLength()
	{
		return m_CoinTable == null ? 0 : m_CoinTable.Length;
	}

	private int CoinNum(int index)
	{
		// An empty or unset table falls back to the reward coin count from GameParame, so the
		// lottery still pays.
		return TableLength() > 0 ? m_CoinTable[index] : Singleton<DefineTable>.Instance.GameParame.ItemSelect_RewardCoinNum;
	}

	private void ShowCoin(int coin)
	{
		if(m_CoinText != null)
		{
			m_CoinText.text = coin.ToString();
		}
	}
}
