/*
 * Handles the in-game casting screen. The left and right move buttons forward to the current
 * Player, and startCasting switches the game from aiming to retrieving. startCasting resets fight
 * and reel state, clears the chased fish, starts the cast loop and moves the camera to casting
 * mode. It then hides the casting, pause and other GUI, counts the cast, and finally sets
 * IsRetrieve. Update keeps the casting button's collider disabled while the equipped lure's owned
 * count is zero.
 */
using UnityEngine;

public class CastingGUI : GUIBase
{
	private GameObject mainInfo;
	private GameObject limitInfo;
	private NumberCounter limitMinutes;
	private NumberCounter limitSeconds;
	private tk2dSprite targetName;
	private NumberCounter targetWeight;
	private NumberCounter totalWeightDenominator;
	private NumberCounter totalWeightNumberrator;
	private NumberCounter totalNumDenominator;
	private NumberCounter totalNumNumberrator;
	private GameObject guideWindow;

	[SerializeField] private GameObject m_FishingGUI;
	[SerializeField] private GameObject m_CastingGUI;
	[SerializeField] private GameObject m_ItemWindow;
	[SerializeField] private GameObject[] m_HideGUI;
	[SerializeField] private GameObject m_PauseButton;
	[SerializeField] private GameObject m_TutorialGUI;
	[SerializeField] private BoxCollider m_CastingButton;

	public override void OpenStart ()
	{
		Singleton<InGameGUIManager>.Instance.TargetGUIActive(true);
	}

	public override void CloseStart ()
	{
	}

	public void PlayerLeftMove()
	{
		Player player = Singleton<PlayerManager>.Instance.Player;
		if(player != null)
		{
			player.LeftMove();
		}
	}
	public void PlayerRightMove()
	{
		Player player = Singleton<PlayerManager>.Instance.Player;
		if(player != null)
		{
			player.RightMove();
		}
	}
	public void startCasting()
	{
		// このGUIが有効でないなら処理しない
		if(!gameObject.activeInHierarchy)
		{
			return;
		}

		// チュートリアルではない場合
		if(Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Preview)
		{
			Singleton<SoundManager>.Instance.PlaySE("seButton");
		}
		// 覚醒合わせの回数を初期化
		Singleton<InGameGUIManager>.Instance.ReStartFightNum = 0;
		
		// 食いの浅い合わせではないフラグをオフ
		Singleton<FishManager>.Instance.IsJump = false;
		
		// パッドに触れていない位置に移動させる
		Singleton<VirtualPad>.Instance.setInitAnalogKeyPoint();
		
		// キャスティング開始
		Singleton<PlayerManager>.Instance.Player.StartCastLoop();

		// 巻き上げ擬態の停止
		Singleton<PlayerManager>.Instance.Player.ReelIn = false;
		
		// 巻き下げ擬態の停止
		Singleton<PlayerManager>.Instance.Player.ReelOut = false;
		
		// 追いかけられている場合
		Singleton<FishManager>.Instance.FightFish = null;

		// UI
		Singleton<InGameGUIManager>.Instance.hideRitriaveGameObject();
		
		// The cast camera is initialised before ChangeCamera switches to CastingMoveCamera.
		Singleton<InGameGUIManager>.Instance.m_CommonGUI.InitCastCamera();
		
		// カメラをキャスティング状態にする
		Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.CastingMoveCamera);

		m_CastingGUI.SetActive(false);

		// GUIをすべて非表示
		Singleton<InGameGUIManager>.Instance.hideButton();

		// 通常キャスト数を増やす
		Singleton<PlayerManager>.Instance.Player.AddCastingNum();

		// キャスティング条件
		string lg = Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure.ToString();

		m_PauseButton.SetActive(false);

		// In the tutorial, the tutorial overlay is hidden and the fish is forced to move.
		if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
		{
			m_TutorialGUI.SetActive(false);

			Singleton<FishManager>.Instance.TutorialForcedMoveFish();
		}

		// 魚の確率を初めてプレイヤーに示していれば
		if(Singleton<FishManager>.Instance.NoticeProbabilityFlag)
		{
			// 魚の確率を初めてプレイヤーに示すフラグを下げる
			Singleton<FishManager>.Instance.NoticeProbabilityFlag = false;
		}

		Singleton<InGameGUIManager>.Instance.TargetGUIActive(false);
		// Set last, after every GUI and camera change for the cast.
		Singleton<PlayerManager>.Instance.IsRetrieve = true;
	}

	public void Update()
	{
		// The owned count is looked up with the equipped lure's enum value as index; zero disables
		// the collider so the button cannot be pressed.
		if(Singleton<GameManager>.Instance.PlayerData.getLureOwned((int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure) == 0)
		{
			m_CastingButton.enabled = false;
		}
		else
		{
			m_CastingButton.enabled = true;
		}
	}

	public void ItemWindowClose()
	{
		// Closing goes through ItemWindowGUI's own close method rather than deactivating the
		// window directly.
		m_ItemWindow.GetComponent<ItemWindowGUI>().CloseItemWindow_Script();
	}

	private void ItemWindowOpen()
	{
		m_ItemWindow.SetActive(true);	// アイテムウインドウ起動
		// 非表示にするGUI達
		for ( int i = 0; i < m_HideGUI.Length; i++ )
		{
			// Null entries in m_HideGUI are skipped.
			if ( m_HideGUI[i] != null )m_HideGUI[i].SetActive(false);
		}
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		// 魚を動かさないように操作しているフラグを下げる
		Singleton<VirtualPad>.Instance.setInitAnalogKeyPoint();
	}
}
