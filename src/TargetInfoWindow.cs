/*
 * Fills in fish icons and description texts when the window is enabled. A window with one icon
 * shows the fish set through FishType, and a window with more icons shows the current tournament
 * or mission targets.
 */
using UnityEngine;

public class TargetInfoWindow : MonoBehaviour {

	/// <summary>
	/// 魚の画像
	/// </summary>
	[SerializeField,Header("魚の画像")]
	private tk2dSprite[] m_FishIcon;

	/// <summary>
	/// 魚の紹介文テキスト
	/// </summary>
	[SerializeField,Header("魚のテキスト")]
	private AutoTextSetter[] m_Fishtext;

	private FishManager.FishType m_FishType;

    public FishManager.FishType FishType
    {
        set
        {
            m_FishType = value;
        }
    }

    private void OnEnable()
	{
        // The layout is chosen by icon count, not by TargetInfoType.
        if (m_FishIcon.Length == 1)
        {
            SoloOpen();
        }
        else
        {
            MultiOpen();
        }
        
    }


    /// <summary>
    /// The icon name is FishIconName plus the two-digit fish type, and the text id is the fish type
    /// value.
    /// </summary>
    private void SoloOpen()
    {
        //魚アイコン登録
        m_FishIcon[0].SetSprite(DefineTable.Instance.FishParame.FishIconName + ((int)m_FishType).ToString("D2"));

        //魚のテキスト表示
        m_Fishtext[0].LoadText((int)m_FishType);
    }

    private void MultiOpen()
    {
        FishManager.FishType[] fish;
        // Uses the tournament targets in a tournament, otherwise the mission's target list.
        if (GameManager.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
        {
            fish = GameManager.Instance.GetTournamentData.target;

        }
        else
        {
            fish = GameManager.Instance.GetMissionInformation.targetFishName;
        }
        // With three targets the first two slots are hidden and slot i shows target i - 2; for
        // example, five slots show targets 0, 1 and 2 in slots 2, 3 and 4.
        if (fish.Length == 3)
        {
            for (int i = 0; i < m_FishIcon.Length; i++)
            {
                if (i < 2)
                {
                    m_FishIcon[i].gameObject.SetActive(false);
                    m_Fishtext[i].gameObject.SetActive(false);
                    continue;
                }
                //魚アイコン登録
                m_FishIcon[i].SetSprite(DefineTable.Instance.FishParame.FishIconName + ((int)fish[i - 2]).ToString("D2"));

                //魚のテキスト表示
                m_Fishtext[i].LoadText((int)fish[i - 2]);

            }
        }
        else if (fish.Length == 4)
        {
            // With four targets, slots 0 to 3 show them in order and any later slots are hidden.
            for (int i = 0; i < m_FishIcon.Length; i++)
            {
                if (i >= 4)
                {
                    m_FishIcon[i].gameObject.SetActive(false);
                    m_Fishtext[i].gameObject.SetActive(false);
                    continue;
                }

                //魚アイコン登録
                m_FishIcon[i].SetSprite(DefineTable.Instance.FishParame.FishIconName + ((int)fish[i]).ToString("D2"));

                //魚のテキスト表示
                m_Fishtext[i].LoadText((int)fish[i]);
            }
        }
        else
        {
            // Other counts map slot i to target i, so the target list needs at least as many
            // entries as m_FishIcon.
            for (int i = 0; i < m_FishIcon.Length; i++)
            {
                //魚アイコン登録
                m_FishIcon[i].SetSprite(DefineTable.Instance.FishParame.FishIconName + ((int)fish[i]).ToString("D2"));

                //魚のテキスト表示
                m_Fishtext[i].LoadText((int)fish[i]);
            }
        }

    }

    public void SetActive(bool active)
    {
        this.gameObject.SetActive(active);
    }
}
