/*
 * On each enable, finds the tackle whose release level equals the player's current level and shows
 * that tackle's name and icon.
 */
using UnityEngine;

public class TackleOpenGUI : MonoBehaviour {

    const string TackleSpriteName = "tackle_icon";
    /// <summary>
    /// タックルの名前テキスト
    /// </summary>
    [SerializeField, Header("タックルの名前テキスト")]
    private AutoTextSetter m_TackleNameText;
    /// <summary>
    /// タックルのアイコン
    /// </summary>
    [SerializeField,Header("タックルのアイコン")]
    private tk2dSprite m_TackleIcon;
    /// <summary>
    /// プレイヤーLVに応じてタックルの名前を取得
    /// </summary>
    private void OnEnable()
    {
        int releaseLV = 0;
        // The first match wins; if no tackle matches, index 0 is used.
        for (int i = 0; i < Singleton<GameManager>.Instance.Tackle_Status.Length; i++)
        {
            if (Singleton<GameManager>.Instance.PlayerLV == Singleton<GameManager>.Instance.Tackle_Status[i].ReleaseLevel)
            {
                releaseLV = i;
                break;
            }
        }

        m_TackleNameText.LoadText(releaseLV);
        
        // The sprite name takes a two-digit index, so for example index 2 gives "tackle_icon02".
        m_TackleIcon.SetSprite(TackleSpriteName + releaseLV.ToString("D2"));
    }
}
