/*
 * Button handlers funnel into OpenShopCategory. It saves the leaving category's scroll offset to
 * GameManager and may reset the try-on, then ShowShopCategory swaps the visible panel and the icon
 * sprites. The try-on values live only here and are seeded from the equipped face and clothes in
 * Awake. The coin label is refreshed from GameManager every frame.
 */
using UnityEngine;

/// <summary>
/// ショップのシーンの管理。売り場(GameManager.ShopNum 順: アイテム、ボート、ルアー、顔、服)を切り替え、
/// 離れる売り場のスクロール位置を覚え、試着中の顔と服を持つ。売り場の画面はスクロール位置を
/// CurrentShopIndex で引く。試着は買うか使うまで保存されず、顔か服の売り場を離れると元に戻る。
/// </summary>
public class ShopGUIManager : Singleton<ShopGUIManager>
{
	[SerializeField] private GameObject[] m_ShopCategory;		// 売り場(ShopNum 順)
	[SerializeField] private RectTransform[] m_ScrollBar;		// 売り場ごとのスクロールの中身
	[SerializeField] private tk2dSprite[] m_CategoryIcon;		// 売り場のボタン(選んでいる方が on)
	[SerializeField] private GameObject m_CoinShortageGUI;
	[SerializeField] private GameObject m_PurchaseWarningGUI;
	[SerializeField] private tk2dTextMesh m_CoinText;

	/// <summary>
	/// Indexed by category. The suffix "on" or "off" is appended, so with index 1 selected its icon
	/// becomes button_shop_boat_on.
	/// </summary>
	private static readonly string[] IconName =
	{
		"button_shop_item_", "button_shop_boat_", "button_shop_lure_", "button_shop_face_", "button_shop_body_",
	};

	private int mCurrentIndex = (int)GameManager.ShopNum.Item;
	private int mTryonFace;
	private int mTryonClothes;

	void Awake()
	{
		// 試着は今の装備から
		mTryonFace = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
		mTryonClothes = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
	}

	void Start()
	{
		Singleton<GameManager>.Instance.GameStatus = GameManager.GameStatusNum.Shop;
		// 最初はどの位置も覚えずに開く(メインメニューが -1 = 未設定にしてある)
		ShowShopCategory(mCurrentIndex);
	}

	void Update()
	{
		m_CoinText.text = Singleton<GameManager>.Instance.PlayerMoney.ToString();
	}

	private void OpenShopCategory(int openIndex)
	{
		// 離れる売り場のスクロール位置を覚える
		if (mCurrentIndex < m_ScrollBar.Length && m_ScrollBar[mCurrentIndex] != null)
		{
			Singleton<GameManager>.Instance.SetShopScrollBarPosY(mCurrentIndex, m_ScrollBar[mCurrentIndex].localPosition.y);
		}
		// 顔か服の売り場を離れたら試着をやめる
		if ((mCurrentIndex == (int)GameManager.ShopNum.Face || mCurrentIndex == (int)GameManager.ShopNum.Clothes) && openIndex != mCurrentIndex)
		{
			ResetTryon();
		}
		ShowShopCategory(openIndex);
	}

	private void ShowShopCategory(int openIndex)
	{
		// The index is stored before the loops, so CurrentShopIndex already names the new category
		// when its panel becomes active.
		mCurrentIndex = openIndex;
		for (int i = 0; i < m_ShopCategory.Length; i++)
		{
			m_ShopCategory[i].SetActive(i == openIndex);
		}
		// The loop stops at the shorter of the icon and name arrays, so any extra icons keep their
		// current sprite.
		for (int i = 0; i < m_CategoryIcon.Length && i < IconName.Length; i++)
		{
			m_CategoryIcon[i].SetSprite(IconName[i] + (i == openIndex ? "on" : "off"));
		}
	}

	// 試着を今の装備に戻して着替える
	private void ResetTryon()
	{
		mTryonFace = Singleton<GameManager>.Instance.PlayerData.getEquipFace();
		mTryonClothes = Singleton<GameManager>.Instance.PlayerData.getEquipClothes();
		// Re-dresses the player model after the try-on values are restored.
		Singleton<PlayerManager>.Instance.ChangeDressTexture(false);
	}

	// 売り場のボタン
	private void OpenShopCategory0()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		OpenShopCategory(0);
	}

	private void OpenShopCategory1()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		OpenShopCategory(1);
	}

	private void OpenShopCategory2()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		OpenShopCategory(2);
	}

	private void OpenShopCategory3()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		OpenShopCategory(3);
	}

	private void OpenShopCategory4()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		OpenShopCategory(4);
	}

	// メインメニューへ戻る(ボタン)。今の売り場の位置を覚え、試着をやめる
	private void ReturnMainMenu()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		// The position is saved here as well because leaving the scene does not go through
		// OpenShopCategory.
		if (mCurrentIndex < m_ScrollBar.Length && m_ScrollBar[mCurrentIndex] != null)
		{
			Singleton<GameManager>.Instance.SetShopScrollBarPosY(mCurrentIndex, m_ScrollBar[mCurrentIndex].localPosition.y);
		}
		// The try-on is reset whatever category is open, before the scene loads.
		ResetTryon();
		Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
	}

	private void CloseCoinShortageGUI()
	{
		m_CoinShortageGUI.SetActive(false);
	}

	private void ClosePurchaseWarningGUI()
	{
		m_PurchaseWarningGUI.SetActive(false);
	}

	public int CurrentShopIndex
	{
		get { return mCurrentIndex; }
	}

	// 試着中の顔(顔の試着ボタンが書く)
	public int TryonFace
	{
		get { return mTryonFace; }
		set { mTryonFace = value; }
	}

	// 試着中の服(服の試着ボタンが書く)
	public int TryonClothes
	{
		get { return mTryonClothes; }
		set { mTryonClothes = value; }
	}
}
