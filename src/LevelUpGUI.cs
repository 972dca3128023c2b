/*
 * Fills a level-up popup each time it is enabled. It shows the player's level, plays the pop
 * animation and picks one of two level-up texts. It shows the rank-up text only when the new level
 * equals the ReleaseLv of some entry in PlayerRankStatus.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpGUI : MonoBehaviour
{
  [SerializeField]
  private Text mLevelText;
  [SerializeField]
  private Animator mAnimator;
  [SerializeField]
  private AutoTextSetter m_LevelUpText;
  [SerializeField]
  private AutoTextSetter m_RankUPText;

  private void Start()
  {
  }

  private void OnEnable()
  {
    this.mLevelText.text = "Lv " + Singleton<GameManager>.Instance.PlayerLV;
    this.mAnimator.Play("PopAnimation");
    // Levels up to and including 80 load the energy variant of the message; 81 and above load the
    // plain one.
    if (Singleton<GameManager>.Instance.PlayerLV <= 80)
      this.m_LevelUpText.LoadText(0, "common/level_up_text_energy");
    else
      this.m_LevelUpText.LoadText(0, "common/level_up_text");
    bool flag = false;
    for (int index = 0; index < Singleton<GameManager>.Instance.PlayerRankStatus.Length; ++index)
    {
      if (Singleton<GameManager>.Instance.PlayerLV == Singleton<GameManager>.Instance.PlayerRankStatus[index].ReleaseLv)
      {
        // A match at index 2 loads text entry 1, one below the index of the matched rank.
        if (this.m_RankUPText)
          this.m_RankUPText.LoadText(index - 1);
        flag = true;
        break;
      }
    }
    if (flag)
    {
      if (!this.m_RankUPText)
        return;
      this.m_RankUPText.gameObject.SetActive(true);
    }
    else
    {
      if (!this.m_RankUPText)
        return;
      this.m_RankUPText.gameObject.SetActive(false);
    }
  }

  private void Update()
  {
  }
}
