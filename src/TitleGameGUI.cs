/*
 * Drives the title screen's branches. A tap loads the main menu when FirstStart is set and
 * otherwise opens the first-start shop. The restore button requests the server time before opening
 * its window, and StartTutorial fills in GameManager's tutorial settings before loading the game
 * scene.
 */
using UnityEngine;

/// <summary>
/// タイトル画面の GUI。タイトルにいる間だけ Singleton&lt;TitleGameGUI&gt;.IsAlive が真になる
/// （MenuCamera がタイトルかどうかの判定に使う）。
/// 起動時に一日一回のボーナスの時間を確かめ、タップでチュートリアルを終えたプレイヤーは
/// メインメニューへ、初めてのプレイヤーは顔と服の店（FirstStartShopGUIManager）から名前、操作説明、
/// チュートリアルへ進む。復元のボタンは StartRestoreGUI を開く。
/// </summary>
public class TitleGameGUI : Singleton<TitleGameGUI> {
	[SerializeField] private GameObject m_TitleGUI;			// タイトルのボタン（タップと復元）
	[SerializeField] private GameObject m_FirstStartShop;	// 初めての起動の顔と服の店
	[SerializeField] private GameObject m_StartRestoreGUI;	// 復元の窓

	void Awake()
	{
		// Instance を引いて登録する（二つ目は消す）
		if(Instance != this)
		{
			// Destroy(this) removes only this component, so a duplicate's GameObject and its other
			// components remain.
			Destroy(this);
		}
	}

	void Start()
	{
		// 一日一回の通知（大会の報酬、イベントの結果）の確認
		Singleton<NCMBEventManager>.Instance.GetNiftyBonusTime();
	}

	// タイトルのタップ
	private void TouchTitle()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		m_TitleGUI.SetActive(false);
		if(Singleton<GameManager>.Instance.PlayerData.FirstStart)
		{
			Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
		}
		else
		{
			m_FirstStartShop.SetActive(true);
		}
	}

	// 復元のボタン。「はい」の接続の確認はサーバーの時間の ID を使うので、先に取っておく
	private void OpenRestore()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		Singleton<NCMBEventManager>.Instance.GetNiftyTime();
		m_StartRestoreGUI.SetActive(true);
	}

	// 操作説明の次（HowToPlayGUI が送る）: オプションからと同じチュートリアルを、初めての起動として始める
	private void StartTutorial()
	{
		// These settings are written before LoadNextScene, so the game scene starts as the
		// tutorial on course HR_01.
		GameManager.Instance.IsTutorialStartFlag = true;
		GameManager.Instance.GameStatus = GameManager.GameStatusNum.Tutorial;
		GameManager.Instance.setCourseType(GameManager.CourseType.HR_01);
		GameManager.Instance.StartPlaceTutorialFlag = true;
		GameManager.Instance.LoadNextScene("Game");
	}
}
