/*
 * Shows a use-item dialog for one item index and applies the item when the player confirms.
 * OpneUseItemWindow fills the icon, name, description and owned count from the index and stores
 * it; PressUseItemButton reads that stored index to consume one item, raise its flag in
 * ItemManager and save to the cloud. Both buttons pause NPCs, restart the stage event timers and
 * hide the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UseItemWindowGUI : MonoBehaviour {

    // Menu Windowの名前データ
    [SerializeField]
    AutoTextSetter m_ItemName = null;

    // Menu Windowの説明データ
    [SerializeField]
    AutoTextSetter m_ItemDescription = null;

    // Menu Windowの所持数データ
    [SerializeField]
    Text m_PossessionNum = null;

    // Menu Windowの画像データ
    [SerializeField]
    tk2dSprite m_ItemIcon = null;

    // Menu Windowの画像データ
    [SerializeField]
    tk2dSprite m_UseButton = null;

    private int mCurrentItemIndex = 0;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Activating the window in OpneUseItemWindow triggers this, so the Use button sprite follows
    /// the current language each time it opens: Japanese gets the jp sprite, every other language
    /// the en one.
    /// </summary>
    void OnEnable()
    {
        if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
        {
            m_UseButton.SetSprite("button_use_jp");
        }
        else
        {
            m_UseButton.SetSprite("button_use_en");
        }
    }

    /// <summary>
    /// Names are built from two-digit indices, e.g. itemIndex 5 gives sprite item_icon05 and text
    /// files common/item_name_05 and common/item_description_05.
    /// </summary>
    public void OpneUseItemWindow(int itemIndex)
    {
        transform.gameObject.SetActive(true);

        // アイテムの所持数を取得
        m_PossessionNum.text = "×" + Singleton<GameManager>.Instance.PlayerData.getItemPossessionNum(itemIndex);

        // windowに表示するデータをセット
        m_ItemIcon.SetSprite("item_icon" + itemIndex.ToString("D2"));
        
        m_ItemName.setTextFileName("common/item_name_" + itemIndex.ToString("D2"));
        m_ItemDescription.setTextFileName("common/item_description_" + itemIndex.ToString("D2"));

        mCurrentItemIndex = itemIndex;
    }

    /// <summary>
    /// Relies on mCurrentItemIndex from the last OpneUseItemWindow call; it also indexes
    /// Bass3Define.ItemFlags, so it must lie within that array.
    /// </summary>
    public void PressUseItemButton()
    {

        // 所持数 - 1
        Singleton<GameManager>.Instance.PlayerData.addItemPossessionNum(mCurrentItemIndex, -1);

        // bigbassの場合は別途処理を行う
        if (mCurrentItemIndex == 5)
        {
            // ビッグバスサーチャーの場合
            Singleton<ItemManager>.Instance.ResetBigBassSearcher();    // ビッグバスサーチャーのリセット
            // Index 5 resets the searcher before raising its flag; all other items just raise
            // theirs.
            Singleton<ItemManager>.Instance.FlagOn(Bass3Define.ItemFlags[mCurrentItemIndex]);
        }
        else
        {
            // ビッグバスサーチャー以外の場合
            Singleton<ItemManager>.Instance.FlagOn(Bass3Define.ItemFlags[mCurrentItemIndex]);
        }

        // アイテム使用後はNpcは動かさないように
        Singleton<GameManager>.Instance.NpcPauseFlag = true;

        //各イベントタイマーの更新を開始
        Singleton<StageFlow>.Instance.IsTimeTimer = true;

        transform.gameObject.SetActive(false);

        // Saves after the count change so the consumed item is stored.
        Singleton<GameManager>.Instance.SetCloudData_SaveConnect();
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

    public void CloseItemUseWindow()
    {
        Singleton<SoundManager>.Instance.PlaySE("seCancel");
        Singleton<GameManager>.Instance.NpcPauseFlag = true;

        //各イベントタイマーの更新を開始
        Singleton<StageFlow>.Instance.IsTimeTimer = true;

        transform.gameObject.SetActive(false);
    }
}
