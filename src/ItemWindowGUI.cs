/*
 * Runs an in-game item window. While the window is enabled, each frame refreshes every item's
 * possession count. It also checks each item's flag in ItemManager to choose the frame sprite,
 * hide or show the count, and toggle that item's timer, back icon and dark overlay. OnEnable hides
 * other in-game GUI and sets the extension item display for tournament or normal play, and both
 * close methods restore that GUI and deactivate the window. The serialized arrays are read in
 * parallel by item index, which is also cast to ItemManager.ItemName, so their order must match
 * Bass3Define.ItemFlags and that enum.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemWindowGUI : MonoBehaviour {

	/// <summary>
	/// Entry i shows getItemPossessionNum(i), so the order must follow the player data's item
	/// indices.
	/// </summary>
	[SerializeField]
	private Text[]				m_PossessionNumText;

	/// <summary>
	/// The length of this array sets how many items IconFrameUpdate visits, so
	/// Bass3Define.ItemFlags and m_ItemNum need at least as many entries.
	/// </summary>
	[SerializeField]
	private tk2dSprite[] 			m_IconFrame;
	[SerializeField]
	private GameObject[] 			m_ItemNum;
	[SerializeField]
	private GameObject[] 			m_CloseShowIcon;
	/// <summary>
	/// Element 0 is used when the stage camera is not full screen and element 1 when it is.
	/// </summary>
	[SerializeField]
	[Header("非表示にするボタン")]
	private GameObject[] 			m_HideButton;
	[SerializeField]
	private GameObject[] 			m_BackIcon;
	[SerializeField]
	private tk2dSprite 			m_AppealBoosterIcon;
	[SerializeField]
	private tk2dSprite 			m_BigFishIcon;
	[SerializeField]
	private tk2dSprite 			m_ArrowIcon;

	[SerializeField]
	private AutoTextSetter m_AppealBoosterFishName;
	[SerializeField]
	private AutoTextSetter m_BigFishFishName;

	/// <summary>
	/// Timer text for one item, stored in m_TextTimer by item index.
	/// </summary>
	[System.Serializable]
	public class TextTimer
	{
		[Header("時")]
		public Text Hours;
		[Header("分")]
		public Text Minutes;
		[Header("その他(句読点など)")]
		public Text Other;

		/// <summary>
		/// Each Text is null-checked, so a timer can leave out any part.
		/// </summary>
		public void SetActive(bool Active)
		{
			if (Hours) Hours.gameObject.SetActive(Active);
			if (Minutes) Minutes.gameObject.SetActive(Active);
			if (Other) Other.gameObject.SetActive(Active);
		}

		/// <summary>
		/// Pads to at least two digits: 0 and 7 give "00" and "07". A value of 100 or more prints
		/// all its digits. The Other text is never written here.
		/// </summary>
		public void ChangeTimeText(int hours, int minutes)
		{
			Hours.text = hours.ToString("D2");
			Minutes.text = minutes.ToString("D2");
		}
	}
	[SerializeField]
	[Header("時間設定")]
	private TextTimer[] m_TextTimer;

	[SerializeField]
	private GameObject[] 			m_TimeBlackItem;

	public enum CloseShowIcon
	{
		Fishing,
		ItemButtonBoat,
		EquipWindow,
		ReturnBoat,
		Casting,
		ItemButtonCasting,

		Button,
	};
	public enum TimerType
	{
		Hour,
		Min,
		Colon,
	}

	[SerializeField]
	private Text mExtensionItemNum;

	[SerializeField]
	private GameObject mExtensionItemIcon;

	[SerializeField]
	private BoxCollider mExtensionItemBoxCollider;

	// Use this for initialization
	void OnEnable ()
	{
		// Refreshing here lets the first frame show current counts before Update runs.
		ItemPossessionNumUpdate();

		// In a tournament the extension item count turns white, its icon shows and its collider is
		// disabled. Otherwise the count is yellow, the icon hidden and the collider enabled.
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
		{
			mExtensionItemNum.color = Color.white;
			mExtensionItemIcon.SetActive (true);
			mExtensionItemBoxCollider.enabled = false;
		}
		else
		{
			mExtensionItemNum.color = Color.yellow;
			mExtensionItemIcon.SetActive (false);
			mExtensionItemBoxCollider.enabled = true;
		}

		IconFrameUpdate();

		// Only the hide button for the current screen mode is hidden. The close methods re-show by
		// the mode at close time, so a mode change while open re-shows the other button.
		if (!Singleton<StageCameraManager>.Instance.IsFullScreen)
		{
			m_HideButton[0].SetActive(false);
		}else
		{
			m_HideButton[1].SetActive(false);
		}

		// The target GUI and camera icon stay hidden while the window is open, and both close
		// methods turn them back on.
		Singleton<InGameGUIManager>.Instance.TargetGUIActive(false);

		Singleton<InGameGUIManager>.Instance.m_CommonGUI.IsCameraIconDisplay = false;
	}

	// Update is called once per frame
	void Update ()
	{
		// Polling every frame keeps counts, frames and timers in step with item use while the
		// window is open.
		ItemPossessionNumUpdate();
		IconFrameUpdate();
	}

	/***
	 * アイテムのアイコンのフレームを設定
	 */
	private void IconFrameUpdate()
	{
		for(int i = 0; i < m_IconFrame.Length; i++)
		{
			// A set flag gives the language-specific "c" frame (Japanese or English), hides the
			// count and shows the timer. A clear flag gives the "a" frame and shows the count.
			if(Singleton<ItemManager>.Instance.FlagCheck(Bass3Define.ItemFlags[i]))
			{
				//日本語の場合
				if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
				{
					m_IconFrame[i].SetSprite("button_item_c_jp");
				}
				//それ以外
				else
				{
					m_IconFrame[i].SetSprite("button_item_c_en");
				}
				m_ItemNum[i].SetActive(false);

				TimerItemUpdate(i, true);
			}else
			{
				m_IconFrame[i].SetSprite("button_item_a");
				m_ItemNum[i].SetActive(true);
				TimerItemUpdate(i, false);
			}

			// Each frame's collider is disabled on every pass, whichever branch ran.
			BoxCollider boxCollider = m_IconFrame[i].gameObject.GetComponent<BoxCollider>();
			if (boxCollider) boxCollider.enabled = false;
		}
	}

	/***
	 *	時間・バック・サプライズ・ビッグアイコンの更新処理
	 */
	private void TimerItemUpdate(int index, bool isActive)
	{
		// An index at or past the end of ItemTimer returns early, so an item without a timer entry
		// changes nothing here.
		ItemManager.ItemName itemName = (ItemManager.ItemName)index;

		if ( Singleton<ItemManager>.Instance.ItemTimer.Length <= index )
		{
			return;
		}

		switch(itemName)
		{
		//BAO
		case ItemManager.ItemName.Item00:
			// Item00 to Item08 all do the same thing. Hours are always 0 and the ItemTimer value
			// cast to int is the minutes, so 5 shows "00" and "05". Each case returns if
			// m_TextTimer is empty.
			if(m_TextTimer.Length == 0)
			{
				return;
			}
			m_TextTimer[(int)itemName].ChangeTimeText(0, (int)Singleton<ItemManager>.Instance.ItemTimer[(int)ItemManager.ItemName.Item00]);
			m_TextTimer[(int)itemName].SetActive(isActive);
			m_BackIcon[(int)itemName].SetActive(isActive);
			m_TimeBlackItem[(int)itemName].SetActive(isActive);
		break;

		//サプライズ
		case ItemManager.ItemName.Item01:
			if(m_TextTimer.Length == 0)
			{
				return;
			}
			m_TextTimer[(int)itemName].ChangeTimeText(0, (int)Singleton<ItemManager>.Instance.ItemTimer[(int)ItemManager.ItemName.Item01]);
			m_TextTimer[(int)itemName].SetActive(isActive);
			m_BackIcon[(int)itemName].SetActive(isActive);
			m_TimeBlackItem[(int)itemName].SetActive(isActive);
		break;

		//ビッグ
		case ItemManager.ItemName.Item02:
			if(m_TextTimer.Length == 0)
			{
				return;
			}
			m_TextTimer[(int)itemName].ChangeTimeText(0, (int)Singleton<ItemManager>.Instance.ItemTimer[(int)ItemManager.ItemName.Item02]);
			m_TextTimer[(int)itemName].SetActive(isActive);
			m_BackIcon[(int)itemName].SetActive(isActive);
			m_TimeBlackItem[(int)itemName].SetActive(isActive);
		break;

		//カラーコール
		case ItemManager.ItemName.Item03:
			if(m_TextTimer.Length == 0)
			{
				return;
			}
			m_TextTimer[(int)itemName].ChangeTimeText(0, (int)Singleton<ItemManager>.Instance.ItemTimer[(int)ItemManager.ItemName.Item03]);
			m_TextTimer[(int)itemName].SetActive(isActive);
			m_BackIcon[(int)itemName].SetActive(isActive);
			m_TimeBlackItem[(int)itemName].SetActive(isActive);
		break;

		//ディープスキャン
		case ItemManager.ItemName.Item04:
			if(m_TextTimer.Length == 0)
			{
				return;
			}
			m_TextTimer[(int)itemName].ChangeTimeText(0, (int)Singleton<ItemManager>.Instance.ItemTimer[(int)ItemManager.ItemName.Item04]);
			m_TextTimer[(int)itemName].SetActive(isActive);
			m_BackIcon[(int)itemName].SetActive(isActive);
			m_TimeBlackItem[(int)itemName].SetActive(isActive);
		break;

		//ラブミー
		case ItemManager.ItemName.Item05:
			if(m_TextTimer.Length == 0)
			{
				return;
			}
			m_TextTimer[(int)itemName].ChangeTimeText(0, (int)Singleton<ItemManager>.Instance.ItemTimer[(int)ItemManager.ItemName.Item05]);
			m_TextTimer[(int)itemName].SetActive(isActive);
			m_BackIcon[(int)itemName].SetActive(isActive);
			m_TimeBlackItem[(int)itemName].SetActive(isActive);
		break;

		//ニゲラレナイ
		case ItemManager.ItemName.Item06:
			if(m_TextTimer.Length == 0)
			{
				return;
			}
			m_TextTimer[(int)itemName].ChangeTimeText(0, (int)Singleton<ItemManager>.Instance.ItemTimer[(int)ItemManager.ItemName.Item06]);
			m_TextTimer[(int)itemName].SetActive(isActive);
			m_BackIcon[(int)itemName].SetActive(isActive);
			m_TimeBlackItem[(int)itemName].SetActive(isActive);
		break;

		//チョロチョロ
		case ItemManager.ItemName.Item07:
			if(m_TextTimer.Length == 0)
			{
				return;
			}
			m_TextTimer[(int)itemName].ChangeTimeText(0, (int)Singleton<ItemManager>.Instance.ItemTimer[(int)ItemManager.ItemName.Item07]);
			m_TextTimer[(int)itemName].SetActive(isActive);
			m_BackIcon[(int)itemName].SetActive(isActive);
			m_TimeBlackItem[(int)itemName].SetActive(isActive);
		break;

		//修理539
		case ItemManager.ItemName.Item08:
			if(m_TextTimer.Length == 0)
			{
				return;
			}
			m_TextTimer[(int)itemName].ChangeTimeText(0, (int)Singleton<ItemManager>.Instance.ItemTimer[(int)ItemManager.ItemName.Item08]);
			m_TextTimer[(int)itemName].SetActive(isActive);
			m_BackIcon[(int)itemName].SetActive(isActive);
			m_TimeBlackItem[(int)itemName].SetActive(isActive);
		break;

		//お守り
		case ItemManager.ItemName.Item09:
			// Item09 only toggles its back icon, with no timer text or overlay. Higher indices
			// match no case and do nothing.
			if(m_BackIcon.Length == 0)
			{
				return;
			}
			m_BackIcon[(int)itemName].SetActive(isActive);
		break;
		}
	}

	/***
	 * アイテムの所持数の更新
	 */
	void ItemPossessionNumUpdate()
	{
		for(int i = 0; i < m_PossessionNumText.Length; i++ )
		{
			// The count is written as plain ToString, with no padding.
			m_PossessionNumText[i].text = Singleton<GameManager>.Instance.PlayerData.getItemPossessionNum(i).ToString();
		}
	}

	/***
	 * アイテムのウィンドウを閉じる
	 */
	void CloseItemWindow()
	{
		// Closing from the window first re-enables the target GUI and plays the cancel sound. It
		// then hides the window, re-shows each non-null m_CloseShowIcon entry, and restores the
		// hide button and camera icon.
		Singleton<InGameGUIManager>.Instance.TargetGUIActive(true);
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		// The rest of this method still runs after the window is deactivated, and OnEnable runs
		// again on the next open.
		this.transform.gameObject.SetActive(false);

		for(int i = 0; i < m_CloseShowIcon.Length; i++)
		{
			if(m_CloseShowIcon[i])
			{
				m_CloseShowIcon[i].SetActive(true);
			}
		}

		if (!Singleton<StageCameraManager>.Instance.IsFullScreen)
		{
			m_HideButton[0].SetActive(true);
		}else
		{
			m_HideButton[1].SetActive(true);
		}

		Singleton<InGameGUIManager>.Instance.m_CommonGUI.IsCameraIconDisplay = true;
	}

	/// <summary>
	/// Closes the window the same way as CloseItemWindow but plays no sound, and it re-enables the
	/// target GUI after the icons rather than first.
	/// </summary>
	public void CloseItemWindow_Script()
	{
		this.transform.gameObject.SetActive(false) ;

		for(int i = 0; i < m_CloseShowIcon.Length; i++)
		{
			if(m_CloseShowIcon[i])
			{
				m_CloseShowIcon[i].SetActive(true);
			}
		}

		Singleton<InGameGUIManager>.Instance.TargetGUIActive(true);

		if (!Singleton<StageCameraManager>.Instance.IsFullScreen)
		{
			m_HideButton[0].SetActive(true);
		}else
		{
			m_HideButton[1].SetActive(true);
		}

		Singleton<InGameGUIManager>.Instance.m_CommonGUI.IsCameraIconDisplay = true;
	}
}
