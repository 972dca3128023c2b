using UnityEngine;

/// <summary>
/// ステージセレクトに表示する要素のスクリプト
/// </summary>
public class StageSelectIcon : MonoBehaviour
{
	// ステージセレクト番号
	[SerializeField]
	private int mStageSelectIndex;

	// 現在表示中のステージセレクトGUI
	[SerializeField]
	private GameObject m_CurrentStageSelectGUI;

	// ミッションGUIマネージャー
	[SerializeField]
	private MissionGUI m_MissionGUI;

	// 条件選択GUIマネージャー
	[SerializeField]
	private GameObject m_ConditionSelectGUI;

	// ミッションGUIの背景オブジェクト
	[SerializeField]
	private GameObject m_RotationMissionGUI;

	//解放GUIマネージャー
	[SerializeField]
	private CourseReleaseGUI m_CourseReleaseGUI;



	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// ステージセレクトIconが押された時の動き
	/// </summary>
	private void PressedStageSelectIcon()
	{
		//開かれてないコースの場合
		int segmentNum = mStageSelectIndex == 0 ? 1 : mStageSelectIndex == 1 ? 0 : mStageSelectIndex; //最初の2つのコースは並びが入れ替わっているので修正
		// The button sound plays even when the press only opens the release dialog.
		Singleton<SoundManager>.Instance.PlaySE ("seButton");
		// The level check uses the swapped segment index; the release flags are kept by the icon's
		// course index (CourseReleaseGUI undoes the swap when it stores one, StageSelctGUI reads them
		// the same way), so the flag check uses mStageSelectIndex.
		if (Bass3Define.OpenNeedLv [segmentNum] > Singleton<GameManager>.Instance.PlayerData.LV && !Singleton<GameManager>.Instance.PlayerData.BuyUpgrade && 
			!Singleton<GameManager>.Instance.CourseReleaseFlag [mStageSelectIndex]) {
			// A locked course is never set as the current course type; only the release dialog
			// opens.
			m_CourseReleaseGUI.Open (segmentNum);
			return;
		}

		// 現在のコースセレクト情報に選んだコースを登録
		Singleton<GameManager>.Instance.setCourseType((GameManager.CourseType)mStageSelectIndex);

		// ゲームステータスによって挙動を変更する。
		// ミッションの場合は、ミッションGUIを開く
		if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
		{
			// Any status other than Mission or FreeFishing sets the course type and then does
			// nothing more.
			PressMissionStageSelectIcon();
		}
		// フリー釣りの場合は「仕掛け選択GUI」を開く
		else if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
		{
			PressFreeFishingSelectIcon();
		}
	}

	/// <summary>
	/// ミッションのステージセレクトがタップされた時の挙動
	/// </summary>
	private void PressMissionStageSelectIcon()
	{
		// 現在のステージセレクトGUIを削除する
		if(m_CurrentStageSelectGUI)
		{
			// The rotation mission GUI is registered on m_MissionGUI without a null check, so it
			// needs m_MissionGUI assigned whenever m_RotationMissionGUI is.
			m_CurrentStageSelectGUI.SetActive(false);
		}

		// ミッションGUIを表示する
		if(m_MissionGUI)
		{

			// The info is refreshed before the GUI is activated, so its OnEnable sees the new
			// data.
			m_MissionGUI.MissionInfoUpdate();

			m_MissionGUI.gameObject.SetActive(true);
		}

		// ミッションGUI背景を表示する
		if(m_RotationMissionGUI)
		{
			m_RotationMissionGUI.SetActive(true);

			// ミッションの背景をGUIに登録する
			m_MissionGUI.CurrentRotationGUI = m_RotationMissionGUI;
		}
	}

	/// <summary>
	/// フリー釣りのフィールドタップ時の挙動
	/// </summary>
	private void PressFreeFishingSelectIcon()
	{
		// 条件選択GUIを開く
		m_ConditionSelectGUI.SetActive(true);

		// ステージセレクトを閉じる
		m_CurrentStageSelectGUI.SetActive(false);

	}


}
