/*
 * Shows or hides the lock mark, the field icon and the click collider for each course slot on the
 * stage-select screen. SettingLockGUI runs on every enable and every frame. For each slot it
 * unlocks when the player level reaches OpenNeedLv[i] or the course's release flag is set. The
 * upgrade purchase and the debug flag then force the slot unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ステージセレクトタイプごとに解放が必要なGUIを制御する
/// </summary>
public class StageSelctGUI : MonoBehaviour
{
    /*解放が必要なGUIの追加*/
    // ロック状態のGUI
    [SerializeField]
    private GameObject[] m_LockGUI;

    /// <summary>
    /// Not read here; m_FishIcon, by contrast, is indexed in step with m_LockGUI, so it needs at
    /// least as many entries.
    /// </summary>
    [SerializeField]
    private Text[] m_LookCoinNum;

    [SerializeField]
    private GameObject[] m_FishIcon;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Running on enable refreshes the state as soon as the screen opens, before its first Update.
    /// </summary>
    void OnEnable()
    {
        // 起動時にロック状態を設定する
        SettingLockGUI();
        
    }

    /// <summary>
    /// ロック状態を設定する
    /// </summary>
    void SettingLockGUI()
    {
        // Each lock object's parent must carry a BoxCollider, which is turned on or off together
        // with the lock.
        for(int i=0;i<m_LockGUI.Length;++i)
        {
			// Slots 0 and 1 read each other's release flags (slot 0 checks flag 1, slot 1 checks
			// flag 0), and slot 2 and above read their own.
			int courseTypeIndex = (i == 0)? 1:
				(i == 1)? 0:
				i;
			

            // 解放条件を達成しているなら
            if (Bass3Define.OpenNeedLv[i] <= Singleton<GameManager>.Instance.PlayerData.LV || Singleton<GameManager>.Instance.CourseReleaseFlag[courseTypeIndex])
            {
                // 釣り場アイコンを表示状態にする
                m_FishIcon[i].SetActive(true);
                // ロックマークを非アクティブにする
                m_LockGUI[i].SetActive(false);

                // 当たり判定を許可する
                m_LockGUI[i].transform.parent.GetComponent<BoxCollider>().enabled = true;
            }
            // 達成していないなら
            else
            {
                // 釣り場アイコンを非表示状態にする
                m_FishIcon[i].SetActive(false);
                // ロックマークを表示にする
                m_LockGUI[i].SetActive(true);
                // 当たり判定を消去する
                m_LockGUI[i].transform.parent.GetComponent<BoxCollider>().enabled = false;
            }

            // 課金状態による上書き
            if(Singleton<GameManager>.Instance.PlayerData.BuyUpgrade)
            {
                // 釣り場アイコンを表示状態にする
                m_FishIcon[i].SetActive(true);
                // ロックマークを非アクティブにする
                m_LockGUI[i].SetActive(false);

                // 当たり判定を許可する
                m_LockGUI[i].transform.parent.GetComponent<BoxCollider>().enabled = true;
            }

            // デバッグ時にロック状態を表示しない設定になっている時はロック状態を強制解除
            if(Singleton<DebugManager>.Instance.DebugParams.IsNotDrawLockIconFlag)
            {
                // 釣り場アイコンを表示状態にする
                m_FishIcon[i].SetActive(true);
                // ロックマークを非アクティブにする
                m_LockGUI[i].SetActive(false);

                // 当たり判定を許可する
                m_LockGUI[i].transform.parent.GetComponent<BoxCollider>().enabled = true;
            }

        }
    }

	// Update is called once per frame
	void Update () {
        
        // 表示状態のGUIの設定
        SettingLockGUI();
        
    }
}
