/*
 * A singleton that switches between the solo and multi fish info windows and a filter behind them.
 * Open shows exactly one window by type, and Close hides both windows and the filter.
 */
using UnityEngine;

public class TargetInfo : Singleton<TargetInfo> {

    public enum TargetInfoType
    {
        Solo,
        Multi,
    }
	/// <summary>
	/// ソロ魚画面
	/// </summary>
	[SerializeField,Header("魚画面1(ソロの時)")]
	private TargetInfoWindow m_TargetInfoWindow_Solo = null;
	/// <summary>
	/// マルチ魚画面
	/// </summary>
	[SerializeField,Header("魚画面2(マルチの時)")]
	private TargetInfoWindow m_TargetInfoWindow_Multi = null;
	/// <summary>
	/// フィルターオブジェクト
	/// </summary>
	[SerializeField,Header("フィルター")]
	private GameObject m_Filter = null;


	/// <summary>
	/// 表示する魚情報を分けるための
	/// </summary>
	private TargetInfoType m_TargetInfoType;

    public TargetInfoType InfoType
    {
        set
        {
            m_TargetInfoType = value;
        }
    }

    /// <summary>
    /// The value is passed on to the solo window only; the multi window reads its targets from the
    /// game data.
    /// </summary>
    public FishManager.FishType FishType
    {
        set
        {
            m_TargetInfoWindow_Solo.FishType = value;
        }
    }

	/// <summary>
	/// 閉じるボタンを押したより呼ばれる
	/// </summary>
	private void Close()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		m_TargetInfoWindow_Solo.SetActive(false);
		m_TargetInfoWindow_Multi.SetActive(false);
		m_Filter.SetActive(false);
	}


	/// <summary>
	/// 対象の魚ボタンを押した時に呼ばれる
	/// </summary>
    public void Open(TargetInfoType infoType)
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
        m_TargetInfoType = infoType;
        // Activating a window runs its OnEnable, which fills in the contents, so FishType must be
        // set before Open.
        m_TargetInfoWindow_Solo.SetActive(m_TargetInfoType == TargetInfoType.Solo);
        m_TargetInfoWindow_Multi.SetActive(m_TargetInfoType == TargetInfoType.Multi);
		m_Filter.SetActive(true);
	}
}
