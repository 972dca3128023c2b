/*
 * While TackleManager is alive, draws the ratio of current to maximum Elektel volume each frame.
 * It uses the Image fill when an Image is set, and otherwise the bar's x scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockOnGauge : MonoBehaviour
{
  [SerializeField]
  private tk2dSprite m_LockOnGaugeBar;
  [SerializeField]
  private Image m_LockOnGaugeImage;

  private void Awake()
  {
  }

  private void Update()
  {
    if (!Singleton<TackleManager>.IsAlive)
      return;
    float ratio = Singleton<TackleManager>.Instance.NowElektelVolume / Singleton<TackleManager>.Instance.MaxElektelVolume;
    if (this.m_LockOnGaugeImage)
    {
      // Mathf.Lerp clamps the ratio: 0 fills fully, 1 leaves 0.305, and 0.5 gives 0.6525.
      this.m_LockOnGaugeImage.fillAmount = Mathf.Lerp(1f, 0.305f, ratio);
    }
    else
    {
      this.m_LockOnGaugeBar.transform.localScale = new Vector3(ratio, 1f, 1f);
    }
  }
}
