/*
 * When its icon is pressed, equips the rod given by RodIndex, storing it in both the live player
 * and the saved player data. It then moves the selection cursor onto the icon and refreshes the
 * equip window's name and description texts.
 */
using UnityEngine;

public class TackleIconSelect : MonoBehaviour {

    //選択するロッド番号
    [SerializeField]
    private int RodIndex;

    //選択カーソル
    [SerializeField]
    private GameObject m_SelectCursor;

    //ロッド用親オブジェクト
    [SerializeField]
    private GameObject m_RodEquip;

    //ロッドの装備ウィンドウクラス
    [SerializeField]
    private TackleEquipWindow m_TackleEquipWindow;

	// Use this for initialization
	void Start () {
	
	}
	
    /// <summary>
    /// タックルアイコンを押した時の処理
    /// </summary>
    public void pushTackleIcon()
    {
        Singleton<PlayerManager>.Instance.Player.CurrentEquipRod = (TackleManager.TackleType)RodIndex;
        Singleton<GameManager>.Instance.PlayerData.setEquipTackle(Singleton<PlayerManager>.Instance.Player.CurrentEquipRod);
        GameObject iconObject = m_RodEquip.transform.Find("Icon_" + RodIndex).gameObject;
        m_SelectCursor.transform.localPosition = new Vector3(iconObject.transform.localPosition.x, iconObject.transform.localPosition.y, m_SelectCursor.transform.localPosition.z);
        // Only the texts change here; TackleManager.ChangeRod runs later, when TackleEquipWindow
        // closes with a different rod selected.
        m_TackleEquipWindow.SetText(RodIndex);
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }

}
