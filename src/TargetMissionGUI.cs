/*
 * Shows the target fish of the current tournament or VS game as touchable icons, and opens the
 * solo fish info window for the icon pressed. Awake picks the icons and sets IsActive by game
 * mode, and OnEnable keeps the object off while IsActive is false. PushFishInfoButton maps the
 * pressed button back to its fish through matching indexes in mFishInfoButton and mFishType.
 */
using UnityEngine;

public class TargetMissionGUI : MonoBehaviour {
    /// <summary>
    /// 釣る魚のアイコン
    /// </summary>
    [SerializeField, Header("魚のアイコン")]
    private tk2dSprite[] m_FishIcon;
    /// <summary>
    /// 魚１匹のときのアイコン
    /// </summary>
    [SerializeField, Header("一匹の場合の魚アイコン")]
    private tk2dSprite m_FishIconOnes;
    /// <summary>
    /// 魚の名前アイコン
    /// </summary>
    [SerializeField, Header("アイコンの名前")]
    private string m_IconName;

    /// <summary>
    /// 魚番号
    /// </summary>
    private FishManager.FishType[] mFishType;
    /// <summary>
    /// 魚ボタン
    /// </summary>
    private GameObject[] mFishInfoButton = new GameObject[2];

    /// <summary>
    /// 表示されているかフラグ
    /// </summary>
    [System.NonSerialized]
    public bool IsActive = false;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Awake runs before the first OnEnable, so IsActive is already set here; later enables are
    /// undone while it stays false.
    /// </summary>
    void OnEnable()
    {
        if (!IsActive)
        {
            this.gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        //釣るモードで表示切替
        if (GameManager.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
        {
            TournamentDataTbl.TournamentData getTournamentData = GameManager.Instance.GetTournamentData;
            // Only a two-target tournament wires up icons and handlers; other counts just store
            // the targets and mark the panel active, leaving the icons as they were set up.
            if (getTournamentData.target.Length == 2)
            {
                for (int fishIcon = 0; fishIcon < m_FishIcon.Length;fishIcon++ )
                {
                    // Icon k shows target k; for example, target type 5 gives m_IconName followed
                    // by "05".
                    m_FishIcon[fishIcon].SetSprite(m_IconName + ((int)getTournamentData.target[fishIcon]).ToString("D2"));
                    m_FishIcon[fishIcon].GetComponent<tk2dButton>().ButtonPressedEvent += PushFishInfoButton;
                    // Each button object is stored at the same index as its fish in mFishType,
                    // which PushFishInfoButton relies on.
                    mFishInfoButton[fishIcon] = m_FishIcon[fishIcon].gameObject;
                }
                
            }
            else
            {
                mFishType = getTournamentData.target;
                IsActive = true;

                return;
            }
            mFishType = getTournamentData.target;
            IsActive = true;
        }
        else if (GameManager.Instance.GameStatus == GameManager.GameStatusNum.VS)
        {
            // VS games read their targets from the mission information.
            MissionInfoTbl.MissionInfo getCurrentMission = GameManager.Instance.GetMissionInformation;

            // Several icons are used for And or Or conditions or more than one target; each icon
            // reads the target of its own index.
            if (getCurrentMission.fishConditionType == GameManager.FishConditionType.And || getCurrentMission.fishConditionType == GameManager.FishConditionType.Or ||getCurrentMission.targetFishName.Length > 1)
            {
                for (int fishIcon = 0; fishIcon < m_FishIcon.Length; fishIcon++)
                {
                    m_FishIcon[fishIcon].SetSprite(m_IconName + ((int)getCurrentMission.targetFishName[fishIcon]).ToString("D2"));
                    m_FishIcon[fishIcon].GetComponent<tk2dButton>().ButtonPressedEvent += PushFishInfoButton;
                    mFishInfoButton[fishIcon] = m_FishIcon[fishIcon].gameObject;
                }

                // The single large icon is hidden in the multi-icon case.
                m_FishIconOnes.gameObject.SetActive(false);
                IsActive = true;
            }
            else
            {
                // A single plain target hides the small icons and uses the large one instead.
                for (int fishIcon = 0; fishIcon < m_FishIcon.Length; fishIcon++)
                {
                    m_FishIcon[fishIcon].gameObject.SetActive(false);
                }
                // The large icon uses its own "fish_icon_l_" prefix with the two-digit fish type,
                // not m_IconName.
                m_FishIconOnes.SetSprite("fish_icon_l_" + ((int)getCurrentMission.targetFishName[0]).ToString("D2"));
                m_FishIconOnes.GetComponent<tk2dButton>().ButtonPressedEvent += PushFishInfoButton;
                mFishInfoButton[0] = m_FishIconOnes.gameObject;
                // A target of Any names no particular fish, so the panel is hidden and marked
                // inactive.
                if (getCurrentMission.targetFishName[0] == FishManager.FishType.Any)
                {
                    this.gameObject.SetActive(false);
                    IsActive = false;
                }
                else
                {
                    IsActive = true;
                }
            }
			
			// The targets are stored in both branches so PushFishInfoButton can resolve the press.
			mFishType = getCurrentMission.targetFishName;
            

        }
        else
        {
            // Other game modes never show this panel.
            IsActive = false;
            this.gameObject.SetActive(false);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 魚情報表示ボタンを押したとき呼び出される
    /// </summary>
    /// <param name="source"></param>
    private void PushFishInfoButton(tk2dButton source)
    {
        //何の魚
        FishManager.FishType fishIndex = FishManager.FishType.Any;
        // Searches by index up to the target count; if no stored button matches, the fish stays
        // Any.
        for (int fishNum = 0; fishNum < mFishType.Length; fishNum++)
        {
            if (mFishInfoButton[fishNum] == source.gameObject)
            {
                fishIndex = mFishType[fishNum];
                break;
            }

        }
        // Set before Open because the solo window reads its fish type when it is enabled.
        TargetInfo.Instance.FishType = fishIndex;

        TargetInfo.Instance.Open(TargetInfo.TargetInfoType.Solo);
    }
}
