/*
 * Runs the start banner of a mission or VS match: on enable it pauses the stage timer, hides one
 * object, picks the description text for the current course and mission, and shows the first NPC's
 * face and clothes. The remaining methods advance the banner in steps: they start two groups of
 * alpha-bouncing animations after a two-second delay, swap the first decoration for the last, and
 * finally close the banner, resume the timer and show the hidden object again. None of these step
 * methods is called within this class.
 */
using UnityEngine;

public class VSStartGUI : MonoBehaviour
{
    [SerializeField]
    AutoTextSetter m_DescriptionText = null;

    [SerializeField]
    SpriteAlphaBouncingAnimation[] m_MissionStartAlphaBouncing = null;

    [SerializeField]
    SpriteAlphaBouncingAnimation[] m_MissionStartAlphaBouncing2 = null;

    [SerializeField]
    SpriteAlphaBouncingAnimationUnityText m_MissionStartAlphaBouncingText = null;

    [Header("タッチフィルター")]
    [SerializeField]
    GameObject m_MissionFilter = null;

    [Header("最初の飾り")]
    [SerializeField]
    GameObject m_FirstEffect = null;

    [Header("最後の飾り")]
    [SerializeField]
    GameObject m_LastEffect = null;

    [Header("Npcの顔")]
    [SerializeField]
    tk2dSprite m_NpcFace = null;

    [Header("Npcの服")]
    [SerializeField]
    tk2dSprite m_NpcClothes = null;

    [Header("消すオブジェクト")]
    [SerializeField]
    GameObject m_HideObject = null;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
        m_HideObject.SetActive(false);

        Singleton<StageFlow>.Instance.IsTimeTimer = false; // フレームを止める

        NPCInfoTbl NpcInfoTable = Singleton<NPCManager>.Instance.BaseNPCData.NpcInfoTable;
        MissionInfoTbl.MissionInfo currentMissionInfo = Singleton<GameManager>.Instance.GetMissionInformation;
        // Text file names combine course, mode and mission, e.g. course 3 with Mission status and
        // mission 2 gives mission/hr03_mission_02; any other status uses _vs_.
        var courseIndex = "hr" + ((int)Singleton<GameManager>.Instance.getCourseType()).ToString("D2");
        var missionIndex = Singleton<GameManager>.Instance.MissionNum.ToString("D2");
        var modeName = Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ? "_mission_" : "_vs_";

        // Outside US English, a non-Japanese language whose mission has a weight, gross weight or
        // length target gets Bass3Define.ChangeText appended to the file name; every other case
        // uses the plain name.
        if (!LanguageManager.Instance.CheckUSAEnglish())
        {
            if (Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishWeight != 0
             || Singleton<GameManager>.Instance.GetMissionInformation.fishGrossWeight != 0
             || Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishLength != 0)
            {
                if (LanguageManager.Instance.inLanguage != SystemLanguage.Japanese)
                {
                    m_DescriptionText.setTextFileName("mission/" + courseIndex + modeName + missionIndex + Bass3Define.ChangeText);
                }
                else
                {
                    m_DescriptionText.setTextFileName("mission/" + courseIndex + modeName + missionIndex);
                }
            }
            else
            {
                m_DescriptionText.setTextFileName("mission/" + courseIndex + modeName + missionIndex);
            }
        }
        else
        {
            if (Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishWeight != 0
             || Singleton<GameManager>.Instance.GetMissionInformation.fishGrossWeight != 0
             || Singleton<GameManager>.Instance.GetMissionInformation.necessaryFishLength != 0)
            {
                m_DescriptionText.setTextFileName("mission/" + courseIndex + modeName + missionIndex);
            }
            else
            {
                m_DescriptionText.setTextFileName("mission/" + courseIndex + modeName + missionIndex);
            }
        }

        // A mission without NPCs keeps whatever face and clothes sprites were shown before.
        if (currentMissionInfo.npcDataNum.Length == 0) return; // NPC のいないミッション
        // npcの顔を差し替えをする
        int face = NpcInfoTable.getFishInfo(currentMissionInfo.npcDataNum[0].npcActorNum).npcFaceNumber;
        m_NpcFace.SetSprite("icon_l_character" + face.ToString("D3"));

        // npcの服を差し替えをする
        int clothes = NpcInfoTable.getFishInfo(currentMissionInfo.npcDataNum[0].npcActorNum).npcClothesNumber;
        m_NpcClothes.SetSprite("icon_l_character_body" + clothes.ToString("D3"));

    }

    void MissionStartScaleBouncingComp()
    {
        // Invoke finds the target by method name, so renaming InvokeScaleBouncingComp would break
        // this delayed start.
        Invoke("InvokeScaleBouncingComp", 2f);
    }

    void InvokeScaleBouncingComp()
    {
        for (var i = 0; i < m_MissionStartAlphaBouncing.Length; i++)
        {
            m_MissionStartAlphaBouncing[i].StartAnimation();
        }
        m_MissionStartAlphaBouncingText.StartAnimation();
    }

    void MissionStartScaleBouncingComp2()
    {
        Invoke("InvokeScaleBouncingComp2", 2f);
    }

    void InvokeScaleBouncingComp2()
    {
        for (var i = 0; i < m_MissionStartAlphaBouncing2.Length; i++)
        {
            m_MissionStartAlphaBouncing2[i].StartAnimation();
        }
    }

    void AlphaBouncingComp()
    {
        m_FirstEffect.SetActive(false);
        m_LastEffect.SetActive(true);
    }

    /// <summary>
    /// Undoes OnEnable: the timer resumes and m_HideObject returns once the banner is gone.
    /// </summary>
    void LastAlphaBouncingComp()
    {
        m_LastEffect.SetActive(false);
        m_MissionFilter.SetActive(false);
        transform.gameObject.SetActive(false);

        Singleton<StageFlow>.Instance.IsTimeTimer = true; // フレームを動かす

        m_HideObject.SetActive(true);
    }
}
