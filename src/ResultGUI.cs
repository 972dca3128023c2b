/*
 * Fills the result screen's counters and comment icon when it opens, and sends weekly fish data
 * before loading the main menu.
 */
using UnityEngine;

/*******************************************************************************
 * @brief			リザルト画面を管理するスクリプト
 *
 ******************************************************************************/

public class ResultGUI : GUIBase {


	/***** SerializeField ********************************************/
	[SerializeField]	private	NumberCounter			CoinNumber;			// 貯金箱の金額全体
	[SerializeField]	private NumberCounter			minutesNumber;		// 残り時間分
	[SerializeField]	private	NumberCounter			seconsNumber;		// 残り時間秒
	[SerializeField]	private	tk2dSprite				guidIcon;			// 一言コメント用アイコン		
	[SerializeField]	private	string[]				guidIconName;		// 一言コメント用アイコンの名前



	/***** 基礎処理関連 ********************************************/

	/** 
	 * @brief ウィンドウオープン開始処理
	 * @detail 基礎稼働開始と共に行う処理を定義する
	 */
	public override void OpenStart()
	{
		CoinNumber.SetNum( 10 );							// 貯金箱表面値
		minutesNumber.SetNum( 10 );							// 残り時間
		seconsNumber.SetNum( 10 );							// 残り時間

		// Index 1 is read, so guidIconName needs at least two entries.
		guidIcon.SetSprite( guidIconName[1] );			// 一言メッセージ用アイコン
	}


	/** 
	 * @brief 次に行くシーン指定
	 * @detail 次に行くシーンを指定して起動手続きを行います
	 */
	public 	void NextScene()
	{
		// Weekly data is sent before the scene load is requested.
		GameManager.Instance.SendWeeklyFishData();
		GameManager.Instance.LoadNextScene( "MainMenu" );
	}
}
