/*
 * Lets the player choose a fish kind and opens its big-fish ranking. Icon buttons subscribed in
 * Start call OpenBigFishRanking_Push, which uses the pressed button's array position as the fish
 * number, while named public methods pass fixed numbers. OpenBigFishRanking starts four
 * NCMBEventManager requests and sets a load flag. Update waits until no sync connection remains,
 * then swaps this screen for the ranking, builds its scroll view, and sets the fish icon and name.
 */
using UnityEngine;

public class SelectFishKindGUI : MonoBehaviour
{
	// ランキングGUI
	[SerializeField]
	private GameObject		m_BigFishRanking			= null;
	
	// 表示している魚のGUI
	[SerializeField]
	private BigFishRankingGUI	m_BigFishRankingGUI		= null;
	
	[SerializeField]
	private tk2dSprite		m_BigFishIcon				= null;
	
	[SerializeField]
	private AutoTextSetter	m_FishName					= null;
	
	[SerializeField]
	[Header("魚のアイコン")]
	private tk2dButton[] m_FishIcon						= null;
	
	[SerializeField]
	[Header("ボタンのフィルター")]
	private GameObject		m_ButtonFilter				= null;
	
	// 読み込みフラグ
	bool mLoadFlag;
	
	// 表示する魚の番号
	private int mFishNum;
	
	void Start()
	{
		for (int i = 0; i < m_FishIcon.Length; ++i)
		{
			if (m_FishIcon[i])
			{
				// Null slots are skipped, but they keep their place, so a slot's position still
				// matches its fish number.
				m_FishIcon[i].ButtonPressedEvent += OpenBigFishRanking_Push;
			}
		}
	}

	void Update()
	{
		if(mLoadFlag && Singleton<NCMBEventManager>.Instance.GetSyncConnectingCount() == 0)
		{
			gameObject.SetActive(false);
			m_BigFishRanking.SetActive(true);
			m_BigFishRankingGUI.CreateScrollView();
			// The number is zero-padded to two digits, so fish 5 gives "fish_icon_lb_05" and
			// "common/fish_name_05".
			m_BigFishIcon.SetSprite("fish_icon_lb_" + mFishNum.ToString("D2"));
			m_FishName.setTextFileName("common/fish_name_" + mFishNum.ToString("D2"),1);
			mLoadFlag = false;
		}
	}
	
	/// <summary>
	/// Clears the button filter each time the screen is shown again after a ranking.
	/// </summary>
	private void OnEnable()
	{
		m_ButtonFilter.SetActive(false);
	}
	
	/// <summary>
	/// 大物オオクチバスのデータを作成・表示
	/// </summary>
	public void OpenBigFishRanking_LargeMouthBass()
	{
		OpenBigFishRanking(5);
	}
	
	/// <summary>
	/// 大物コクチバスのデータを作成・表示
	/// </summary>
	public void OpenBigFishRanking_SmallMouthBass()
	{
		OpenBigFishRanking(6);
	}
	
	/// <summary>
	/// 大物ブルーギルのデータを作成・表示
	/// </summary>
	public void OpenBigFishRanking_BlueGill()
	{
		OpenBigFishRanking(25);
	}
	
	/// <summary>
	/// 大物ナマズのデータを作成・表示
	/// </summary>
	public void OpenBigFishRanking_Catfish()
	{
		OpenBigFishRanking(2);
	}
	
	/// <summary>
	/// 大物クロッピーのデータを作成・表示
	/// </summary>
	public void OpenBigFishRanking_Crappie()
	{
		OpenBigFishRanking(8);
	}
	
	public void OpenBigFishRanking_StripedBass()
	{
	}
	
	// レインボートラウトのデータを作成・表示
	public void OpenBigFishRanking_RainbowTrout()
	{
		OpenBigFishRanking(22);
	}
	
	/*
	 * 鯉のデータを作成・表示
	 */
	public void OpenBigFishRanking_Carp()
	{
		OpenBigFishRanking(17);
	}
	
	// パイクのデータを作成・表示
	public void OpenBigFishRanking_Pike()
	{
		OpenBigFishRanking(5);
	}
	
	// 害魚：汎用ティラピアのデータを作成・表示
	public void OpenBigFishRanking_Tilapia()
	{
		OpenBigFishRanking(26);
	}
	
	// ウォールアイのデータを作成・表示
	public void OpenBigFishRanking_Walleye()
	{
		OpenBigFishRanking(4);
	}
	
	// ライギョのデータを作成・表示
	public void OpenBigFishRanking_Snakehead()
	{
		OpenBigFishRanking(6);
	}
	
	void OpenBigFishRanking_Push(tk2dButton source)
	{
		// The filter turns on at the press and turns off again if the pressing button is not in
		// m_FishIcon.
		m_ButtonFilter.SetActive(true);
		
		int i_ = -1;
		for (int i = 0; i < m_FishIcon.Length; ++i)
		{
			if (m_FishIcon[i] && source == m_FishIcon[i])
			{
				i_ = i;
				break;
			}
		}
		
		if (i_ == -1)
		{
			m_ButtonFilter.SetActive(false);
			Debug.LogError("そんな魚はありません");
			return;
		}
		
		// The button's position in m_FishIcon is used as the fish number.
		OpenBigFishRanking(i_);
	}
	
	// 大物フィッシュランキングを開く
	public void OpenBigFishRanking(int fishNum)
	{
		// The flag is cleared and the load flag set before the requests start, so Update shows the
		// ranking only after all four requests have completed.
		Singleton<GameManager>.Instance.OpenRectangleFlag = false;
		mLoadFlag = true;
		Singleton<NCMBEventManager>.Instance.GetWeeklyFishData(fishNum);					// 1週間以内の大物のデータを取得する
		Singleton<NCMBEventManager>.Instance.GetWeeklyFishDataOwnRank(fishNum);			// 1週間以内の自分の値を取得する
		Singleton<NCMBEventManager>.Instance.GetAllFishData(fishNum);						// すべての大物のデータを取得する
		Singleton<NCMBEventManager>.Instance.GetAllFishDataOwnRank(fishNum);				// すべての自分の値を取得する
		
		// The chosen number is stored both globally in GameManager and locally, where Update uses
		// it for the icon and name.
		Singleton<GameManager>.Instance.FishNumber = fishNum;
		this.mFishNum = fishNum;
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}
}
