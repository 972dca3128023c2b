using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Item confirmation window; the use and close buttons both resume the NPC pause flag and event
/// timers and hide the window.
/// </summary>
public class UseItemConfirmationWindow : MonoBehaviour
{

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
    void Start () {
    }

    // Update is called once per frame
    void Update () {
    }

    void OnEnable()
    {
    }

    public void OpneUseItemWindow(int itemIndex,int fishIndex=-1)
    {
        transform.gameObject.SetActive(true);

        // With the default -1 the icon is left as it was, and the name is the item's.
        if (fishIndex != -1)
        {
            // "D2" pads to two digits, so fish 3 becomes "fish_icon_l_03".
            m_ItemIcon.SetSprite("fish_icon_l_" + fishIndex.ToString("D2"));
        }
        
        m_ItemName.setTextFileName(fishIndex != -1 ? "common/fish_name_" + fishIndex.ToString("D2") : "common/item_name_" + itemIndex.ToString("D2"));
        m_ItemDescription.setTextFileName("common/item_description_" + itemIndex.ToString("D2"));

        mCurrentItemIndex = itemIndex;
    }

    public void PressUseItemButton()
    {
        Singleton<SoundManager>.Instance.PlaySE("seButton");
        // Both exit paths set the same state, so closing by either button leaves the game in the
        // same condition.
        Singleton<GameManager>.Instance.NpcPauseFlag = true;

        //各イベントタイマーの更新を開始
        Singleton<StageFlow>.Instance.IsTimeTimer = true;

        transform.gameObject.SetActive(false);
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
