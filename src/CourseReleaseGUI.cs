/*
 * Shows the unlock price for a locked course and lets the player buy it. Open stores the segment
 * number and fills in the icon, level and price. The buy button then either charges Price, sets
 * the release flag, saves and shows the done window, or shows the shortage window when coins are
 * short. Open must run before the buttons, because Price and the flag index both come from
 * mSegmentNum.
 */
using UnityEngine;

/// <summary>
/// まだ開いていないコースの解放の窓。StageSelectIcon がレベルの足りないコースで開く。
/// 要るレベルと、その場でコインで開ける値段(要るレベル × ReleaseCoinPerLv)を見せ、
/// 買えばコースを開いて保存する。足りなければコイン不足の窓(閉じるとこの窓に戻る)を出す。
/// </summary>
public class CourseReleaseGUI : MonoBehaviour
{
	[SerializeField] private GameObject mParent;
	[SerializeField] private tk2dSprite m_CourseIcon;
	[SerializeField] private tk2dTextMesh m_NeedLvText;
	[SerializeField] private tk2dTextMesh m_PriceText;
	[SerializeField] private GameObject m_CoinShortageGUI;
	[SerializeField] private GameObject m_ReleaseEndGUI;

	// 1レベルあたりの解放の値段
	private const int ReleaseCoinPerLv = 300;

	/// <summary>
	/// This stays -1 until Open sets it, and Price indexes OpenNeedLv with it.
	/// </summary>
	private int mSegmentNum = -1;

	private int Price
	{
		// Example: a needed level of 5 gives 5 × 300 = 1500 coins.
		get { return Bass3Define.OpenNeedLv[mSegmentNum] * ReleaseCoinPerLv; }
	}

	/// <summary>
	/// segmentNum はコースの並びの番号(StageSelectIcon で最初の二つを入れ替えた後の番号)。
	/// </summary>
	public void Open(int segmentNum)
	{
		mSegmentNum = segmentNum;
		m_CourseIcon.SetSprite("stage_icon_" + Bass3Define.StageNameTbl[segmentNum]);
		m_NeedLvText.text = "Lv " + Bass3Define.OpenNeedLv[segmentNum].ToString();
		m_PriceText.text = Price.ToString();
		gameObject.SetActive(true);
		mParent.SetActive(true);
	}

	// 解放する(ボタン)
	private void PressReleaseButton()
	{
		GameManager gm = Singleton<GameManager>.Instance;
		// The main window is hidden before either branch, so the done window or the shortage
		// window appears on its own.
		mParent.SetActive(false);
		if (gm.PlayerMoney >= Price)
		{
			gm.AddPlayerMoney(-Price);
			// 解放フラグはアイコンの番号で引かれる(最初の二つの入れ替えを戻す)
			int courseIndex = (mSegmentNum == 0) ? 1 : (mSegmentNum == 1) ? 0 : mSegmentNum;
			gm.AddCourseReleaseFlag((GameManager.CourseType)courseIndex);
			gm.Save();
			m_ReleaseEndGUI.SetActive(true);
			Singleton<SoundManager>.Instance.PlaySE("seButton");
			GoogleAnalyticsV3.instance.LogEvent("BuyItem", "Course_" + courseIndex.ToString(), "Label", 0);
		}
		else
		{
			m_CoinShortageGUI.SetActive(true);
			Singleton<SoundManager>.Instance.PlaySE("seCancel");
		}
	}

	// 閉じる(ボタン)
	private void CloseCourseRelease()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel");
		mParent.SetActive(false);
		gameObject.SetActive(false);
	}

	private void CloseReleaseEndGUI()
	{
		m_ReleaseEndGUI.SetActive(false);
		gameObject.SetActive(false);
	}
}
