/*
 * Shows or hides its GameObject according to the game language. Each object is tagged with one
 * enum value, and SwitchLanguage enables the object only when that value matches the current
 * language, using either the Japanese/other split or the USA/non-USA split from CheckUSAEnglish.
 * This runs on Awake unless startup is false; in that case a caller must invoke SwitchLanguage.
 */
using UnityEngine;

public class LanguageSwitch : MonoBehaviour
{
  /// <summary>
  /// Bits 2 and 3 together give 12, the mask that IsUSAActive tests against.
  /// </summary>
  private const LanguageSwitch.Langauge LanguageUSAMask = (LanguageSwitch.Langauge) (1 << (int) LanguageSwitch.Langauge.other_notUSA | 1 << (int) LanguageSwitch.Langauge.USA);
  [SerializeField]
  private LanguageSwitch.Langauge langauge;
  [SerializeField]
  private bool startup = true;

  public bool IsUSAActive
  {
    get
    {
      // For langauge = other (1) this tests 12 & 2 = 0, which gives false; only other_notUSA and
      // USA make it true.
      return 0 < ((int) LanguageSwitch.LanguageUSAMask & 1 << (int) this.langauge);
    }
  }

  private void Awake()
  {
    if (!this.startup)
      return;
    this.SwitchLanguage();
  }

  public void SwitchLanguage()
  {
    if (this.IsUSAActive)
    {
      bool flag = LanguageManager.Instance.CheckUSAEnglish();
      if (this.langauge == LanguageSwitch.Langauge.USA)
        this.gameObject.SetActive(flag);
      else
        this.gameObject.SetActive(!flag);
    }
    else
    {
      bool flag = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese;
      if (this.langauge == LanguageSwitch.Langauge.Japanese)
        this.gameObject.SetActive(flag);
      else
        this.gameObject.SetActive(!flag);
    }
  }

  private enum Langauge
  {
    Japanese,
    other,
    other_notUSA,
    USA,
  }
}
