/*
 * On enable, reads FishManager's hook-off status. LineBreakImpossible selects the line-break text
 * directory and shows only the line-break objects. Any other status selects the reward text and
 * shows only the reward objects.
 */
using UnityEngine;

public class HookOffRewardGUI : MonoBehaviour { 	//!< バレ時にUIを操作するクラス

  [Header("リワード用テキスト")]
  [SerializeField] private AutoTextSetter   m_RewardText      ;

  [Header("リワード用テキストディレクトリ")]
  [SerializeField] private string           m_RewardText_Directory ;

  [Header("ラインブレイク用テキストディレクトリ")]
  [SerializeField] private string           m_LineBreakText_Directory;

  [Header("リワード用オブジェクト")]
  [SerializeField] private GameObject[]     m_RewardObject ;

  [Header("ラインブレイク用オブジェクト")]
  [SerializeField] private GameObject[]     m_LineBreakObject ;

  void OnEnable()
  {
    m_RewardText.setTextFileName( Singleton<FishManager>.Instance.HookOffStatus== FishManager.HookOffState.LineBreakImpossible ? m_LineBreakText_Directory : m_RewardText_Directory, 0 );

    for(int i =0; i< m_RewardObject.Length; i++)
    {
      // Each reward object takes the opposite active state of the line-break objects, so only one
      // group is visible.
      m_RewardObject[i].SetActive (Singleton<FishManager>.Instance.HookOffStatus!= FishManager.HookOffState.LineBreakImpossible );
    }
    for(int i =0; i< m_LineBreakObject.Length; i++)
    {
      m_LineBreakObject[i].SetActive (Singleton<FishManager>.Instance.HookOffStatus== FishManager.HookOffState.LineBreakImpossible );
    }
  }
}
