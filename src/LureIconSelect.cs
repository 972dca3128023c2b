/*
 * Handles a tap on one lure icon. It equips the lure type mapped from the icon's index, moves the
 * shared selection cursor onto the icon, resets the fish range box to its wait phase, plays a
 * sound and refreshes the equip window's text.
 */
using UnityEngine;

public class LureIconSelect : MonoBehaviour
{
  [SerializeField]
  private int LureIndex;
  [SerializeField]
  private GameObject m_SelectCursor;
  [SerializeField]
  private GameObject m_LureEquip;
  [SerializeField]
  private EquipWindow m_EquipWindow;

  private void Start()
  {
  }

  private void Update()
  {
  }

  public void pushLureIcon()
  {
    Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure = (BassLure.LureType) Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber(this.LureIndex);
    // Keeps the cursor's own z value, so only its x and y follow the icon.
    this.m_SelectCursor.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.m_SelectCursor.transform.localPosition.z);
    Singleton<FishManager>.Instance.fishRangeBox.changeBox();
    Singleton<FishManager>.Instance.fishRangeBox.setPhaseWait();
    Singleton<SoundManager>.Instance.PlaySE("seButton");
    this.m_EquipWindow.ChangeText();
  }

  public int getLureIndex
  {
    get
    {
      return this.LureIndex;
    }
  }
}
