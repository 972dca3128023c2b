/*
 * Opens the buy or upgrade dialog for one lure row, but only on a tap. Update records the press
 * position, and the open handlers do nothing when the pointer has moved vertically by the scroll
 * margin or more, as it does while scrolling.
 */
using UnityEngine;

public class LureListGUI : MonoBehaviour
{
  [SerializeField]
  private LureStrengtheningDialogGUI m_StrengtheDialogGUI;
  [SerializeField]
  private int m_LureIndex;
  private Vector3 m_InitPushPos;

  private void Start()
  {
  }

  private void Update()
  {
    if (!Input.GetMouseButtonDown(0))
      return;
    this.m_InitPushPos = Input.mousePosition;
  }

  private void OpenStrengtheningDialog()
  {
    // For example, with a margin of 20, a press at y = 300 and a release at y = 330 differ by 30,
    // so nothing opens.
    if (Mathf.Abs(Input.mousePosition.y - this.m_InitPushPos.y) >= Singleton<GameManager>.Instance.getScrollViewPosMargin())
      return;
    int lureLv = Singleton<GameManager>.Instance.PlayerData.getLureLv(this.m_LureIndex);
    // Level 0 opens the buy dialog instead of the upgrade dialog.
    if (lureLv == 0)
      this.m_StrengtheDialogGUI.OpenLureBuyDialogGUI(this.m_LureIndex);
    else
      this.m_StrengtheDialogGUI.OpenLureStrengtheningDialogGUI(this.m_LureIndex);
    Singleton<SoundManager>.Instance.PlaySE("seButton");
  }

  private void OpenStrengtheningDialogMax()
  {
    if (Mathf.Abs(Input.mousePosition.y - this.m_InitPushPos.y) >= Singleton<GameManager>.Instance.getScrollViewPosMargin())
      return;
    this.m_StrengtheDialogGUI.OpenLureStrengtheningDialogMaxGUI(this.m_LureIndex);
    Singleton<SoundManager>.Instance.PlaySE("seButton");
  }
}
