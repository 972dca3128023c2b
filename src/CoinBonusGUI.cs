using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 動画を見た報酬のコインくじ。候補の枚数を次々に表示して（シャッフル）、止まった枚数をもらう。
/// 候補が無ければ設定の報酬コイン数だけ。
/// </summary>
public class CoinBonusGUI : MonoBehaviour {
	[SerializeField] private int[] m_CoinTable;				// 当たりの候補（枚）
	[SerializeField] private Text m_CoinText;				// 表示中の枚数
	[SerializeField] private float m_ShuffleTime = 2f;		// シャッフルする時間
	[SerializeField] private float m_ChangeInterval = 0.1f;	// 表示を切り替える間隔
	private float mShuffleTimer;
	private float mChangeTimer;
	private int mIndex;
	private bool mIsShuffle;

	/// <summary>
	/// シャッフルを始める（終わるとコインを足して保存する）
	/// </summary>
	public void StartShuffle()
	{
		gameObject.SetActive(true);
		mShuffleTimer = m_ShuffleTime;
		mChangeTimer = 0f;
		mIsShuffle = true;
	}

	void Update()
	{
		if(!mIsShuffle)
		{
			return;
		}
		mShuffleTimer -= Time.deltaTime;
		mChangeTimer -= Time.deltaTime;
		if(mChangeTimer <= 0f)
		{
			mChangeTimer = m_ChangeInterval;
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

	private int TableLength()
	{
		return m_CoinTable == null ? 0 : m_CoinTable.Length;
	}

	private int CoinNum(int index)
	{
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
