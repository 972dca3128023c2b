/*
 * Drives the in-game tackle equip panel. Start copies the saved equipped tackle into the player
 * and builds the icon grid, and startButtonAnimation toggles the panel through mState. Opening
 * records the equipped index, rebuilds the grid, hides the other in-game controls and shows the
 * panel; while it is open, icon presses change CurrentEquipRod and call SetText. Closing compares
 * the current index with the recorded one, and only on a change calls TackleManager.ChangeRod and
 * saves, then restores the hidden controls. RandomSelectEquipWindow is a separate path that picks
 * a random lure and locks the icons outside a mission or tournament lure restriction.
 */
using UnityEngine;
using UnityEngine.UI;

public class TackleEquipWindow : MonoBehaviour {

    /// <summary>
    /// Close is the start value; while the value is Animation, startButtonAnimation ignores
    /// presses.
    /// </summary>
    public enum State
    {
        Open,
        Close,
        Animation,
    };

    /// <summary>
    /// ロッド開くボタン
    /// </summary>
    [SerializeField]
    private GameObject m_OpenButton;
    /// <summary>
    /// ロッド閉じるボタン
    /// </summary>
    [SerializeField]
    private GameObject m_CloseButton;
    /// <summary>
    /// ロッド選択カーソル
    /// </summary>
    [SerializeField]
    private GameObject m_SelectCursor;
    /// <summary>
    /// ロッド装備メッシュ
    /// </summary>
    [SerializeField]
    private GameObject m_TackleEquip;
    /// <summary>
    /// 戻る説明テキスト
    /// </summary>
    [SerializeField]
    private tk2dSprite m_PushBackIcon;
    /// <summary>
    /// タッチカバー
    /// </summary>
    [SerializeField]
    private GameObject m_TouchCover;
    /// <summary>
    /// タックルデータを閉じるボタン
    /// </summary>
    [SerializeField]
    private GameObject m_TouchBackButton;

    /// <summary>
    /// ロッド開く時に非表示にするボタンたち
    /// </summary>
    [SerializeField]
    private GameObject[] m_HideEquipButtonPress;

    /// <summary>
    /// 非表示にするボタン
    /// </summary>
    [SerializeField,Header("非表示にするボタン")]
    private GameObject[] m_HideButton;
    /// <summary>
    /// タックルメッシュモデル
    /// </summary>
    [SerializeField]
    private SkinnedMeshRenderer m_TackleModel;
    /// <summary>
    /// 共有GUI
    /// </summary>
    [SerializeField]
    private CommonGUI mCommonGUI;
    /// <summary>
    /// ボートGUI
    /// </summary>
    [SerializeField]
    private GameObject m_BoatGUI;
    /// <summary>
    /// タックルアイコン
    /// </summary>
    [SerializeField]
    private tk2dSprite[] m_TackleIcon;
    /// <summary>
    /// タックルの鍵アイコン
    /// </summary>
    [SerializeField]
    private GameObject[] m_TackleLockIcon;
    /// <summary>
    /// ルアー装備のフレーム
    /// </summary>
    [SerializeField]
    private tk2dSprite[] m_TackleFrame;
    /// <summary>
    /// タックルLVのText
    /// </summary>
    [SerializeField]
    private Text[] m_TackleText;
    /// <summary>
    /// ルアー成長終了ダイアログスクリーン
    /// </summary>
    [SerializeField]
    private GameObject m_BuyEndWindow;
    /// <summary>
    /// ルアー使用アクティブウィンドウ
    /// </summary>
    [SerializeField]
    private GameObject m_BuyActiveWindow;
    /// <summary>
    /// コイン不足ウィンドウ
    /// </summary>
    [SerializeField]
    private GameObject m_BuyCoinshortWindow;

    /// <summary>
    /// 親オブジェクト
    /// </summary>
    [SerializeField,Header("親オブジェクト")]
    private GameObject m_ParentObject;
    /// <summary>
    /// ロッドの名前
    /// </summary>
    [SerializeField,Header("ロッドの名前")]
    private AutoTextSetter m_TackleName;
    /// <summary>
    /// ロッドの説明
    /// </summary>
    [SerializeField,Header("ロッドの説明")]
    private AutoTextSetter m_TackleDescription;
	
    /// <summary>
    /// 状態
    /// </summary>
    private State mState = State.Close;
    /// <summary>
    /// ロッドの開いている時のインデックス数値
    /// </summary>
    private int mEquipOpenTackleIndex;
    /// <summary>
    /// 解放するルアーのインデックス
    /// </summary>
    private int mReleaseIndex;
	/// <summary>
	/// The order matters: EquipWindowSetUp reads CurrentEquipRod, so the saved tackle is copied in
	/// first.
	/// </summary>
	void Start () {
        Singleton<PlayerManager>.Instance.Player.CurrentEquipRod = Singleton<GameManager>.Instance.PlayerData.getEquipTackle();
        EquipWindowSetUp();
	}
	
    void Update()
    {
        
    }

    /// <summary>
    /// ロッド装備ウィンドウのセットアップ
    /// </summary>
    private void EquipWindowSetUp()
    {
        // The same index names the cursor's target child (for example 2 gives "Icon_2") and
        // selects the name and description texts.
        int index = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipRod;
        
        //カーソルセットアップ
        string iconName = "Icon_" + index;
        // A child with exactly that name must exist under m_TackleEquip. The cursor takes its x
        // and y and keeps its own z, so its draw depth is unchanged.
        var iconIn = m_TackleEquip.transform.Find(iconName);
        m_SelectCursor.transform.localPosition = new Vector3(iconIn.localPosition.x, iconIn.localPosition.y, m_SelectCursor.transform.localPosition.z);

        m_TackleName.LoadText(index);
        m_TackleDescription.LoadText(index);

        //全てのロッドの解放状態取得
        for(int i = 0; i < m_TackleIcon.Length; i++)
        {
            //解放されているか判定
            if (Singleton<GameManager>.Instance.PlayerData.getTacklePurchased((TackleManager.TackleType)i))
            {
                // m_TackleLockIcon and m_TackleText are read with the same index as m_TackleIcon,
                // so each needs at least as many entries. For a purchased tackle the sprite name
                // takes a two-digit index (for example tackle 3 gives "tackle_icon03"), and the
                // enabled collider makes the icon touchable.
                m_TackleIcon[i].SetSprite("tackle_icon" + i.ToString("D2"));
                m_TackleLockIcon[i].SetActive(false);
                m_TackleIcon[i].boxCollider.enabled = true;
				// Text entries may be left empty in the inspector, hence the check; purchased
				// tackles show no level text.
				if(m_TackleText[i])
					m_TackleText[i].gameObject.SetActive(false);
            }
            else
            {

                // Locked tackles get the "_lock" variant and a disabled collider, so they cannot
                // be touched and selected.
                m_TackleIcon[i].SetSprite("tackle_icon" + i.ToString("D2") + "_lock");
                m_TackleLockIcon[i].SetActive(true);
				m_TackleIcon[i].boxCollider.enabled = false;
                m_TackleLockIcon[i].GetComponent<tk2dSprite>().SetSprite("lure_equip_look");
				if(m_TackleText[i])
				{
					m_TackleText[i].gameObject.SetActive(true);
					// Shows the level prefix text followed by the tackle's release level, taken
					// from the player's TackleStatus at the same index.
					m_TackleText[i].text = DefineTable.Instance.GameParame.GetTackleLevelText() + PlayerManager.Instance.PlayerInfoData.TackleStatus[i].ReleaseLevel.ToString();
				}
            }
        }
    }

    /// <summary>
    /// Moves only the cursor onto the named icon; the equipped rod and the texts stay as they are.
    /// </summary>
    public void tutorialChangeLureSerectCursor(int lureNum)
    {
        string iconName = "Icon_" + lureNum;
        var iconIn = m_TackleEquip.transform.Find(iconName);
        m_SelectCursor.transform.localPosition = new Vector3(iconIn.localPosition.x, iconIn.localPosition.y, m_SelectCursor.transform.localPosition.z);
    }

	
    /// <summary>
    /// アニメーションスタート
    /// </summary>
    public void startButtonAnimation()
    {
        // Presses during Animation are dropped, so a second press cannot start another open or
        // close.
        if (mState == State.Animation)
        {
            return;
        }
        if (mState == State.Close)
        {
            // Recorded before opening so the close path can tell whether the player picked a
            // different rod.
            mEquipOpenTackleIndex = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipRod;

            startLureEquipButtonOpenAnimation();
        }
        else if (mState == State.Open)
        {
            startTackleEquipButtonCloseAnimation();
        }

        // Set after the open or close call, which has already set Open or Close; the open or close
        // button's fall calls OnEndShowAnimation or OnEndHideAnimation when it ends, which sets
        // Open or Close again.
        mState = State.Animation;
    }

    /// <summary>
    /// タックル装備閉じるアニメーション
    /// </summary>
    public void startTackleEquipButtonCloseAnimation()
	{
        // Reads the index again because icon presses while the panel is open may have changed
        // CurrentEquipRod.
        int index = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipRod;
		m_TackleName.LoadText(index);
		m_TackleDescription.LoadText(index);


        // The rod swap and save happen only when the selection differs from the one recorded at
        // open, so closing without a change does no save.
        if (mEquipOpenTackleIndex != index)
        {
            Singleton<TackleManager>.Instance.ChangeRod();
            Singleton<GameManager>.Instance.Save();
        }
        m_TouchBackButton.SetActive(false);
        FallBouncingAnimation fallOpen = m_CloseButton.GetComponent<FallBouncingAnimation>();
        AutoScalePosition autoScalePosOpen = m_CloseButton.GetComponent<AutoScalePosition>();

        // The fall animation plays only when both components are present; the hide steps below run
        // at once in either case.
        if (fallOpen && autoScalePosOpen)
        {
            fallOpen.StartAnimation(autoScalePosOpen.Scale);
        }
        OnEndHideAnimation();
    }

    /// <summary>
    /// In free fishing, or in a mission or tournament with no lure restriction, picks a random lure
    /// index and equips it. It then places the cursor. Under a restriction, it then unlocks only
    /// the icons of the allowed lure type.
    /// </summary>
    public void RandomSelectEquipWindow()
    {
		//クエスト、大会、フリー時
		if((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission && Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction == GameManager.LureConditionType.ALL) ||
			(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament && Singleton<GameManager>.Instance.GetTournamentData.lureCondition == GameManager.LureConditionType.ALL) ||
			Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing)
		{
	        // The int overload of Random.Range excludes the upper bound, so the result runs from 0
	        // to LureFastSelectRandomNum - 1.
	        int randamIndex = UnityEngine.Random.Range(0, Bass3Define.LureFastSelectRandomNum);
	        mEquipOpenTackleIndex = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipRod;

			//持ってなかったら、1Lvルアーにしておく
			randamIndex = (Singleton<GameManager>.Instance.PlayerData.getLureLv(randamIndex) == 0 ? randamIndex - 1 : randamIndex);
	        // A lure with level 0 is replaced by the index below it before this comparison; unlike
	        // the close path, no save follows the swap.
	        if (mEquipOpenTackleIndex != randamIndex)
	        {
	            Singleton<PlayerManager>.Instance.Player.CurrentEquipRod = (TackleManager.TackleType)randamIndex;
	            Singleton<TackleManager>.Instance.ChangeRod();
	        }
		}



        // Reads the index after the possible random swap, so the cursor matches the equipped lure.
        int index = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipRod;
        //カーソルセットアップ
        string iconName = "Icon_" + index;
        var iconIn = m_TackleEquip.transform.Find(iconName);
        m_SelectCursor.transform.localPosition = new Vector3(iconIn.localPosition.x, iconIn.localPosition.y, m_SelectCursor.transform.localPosition.z);


		//クエスト、大会時
		if((Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission && Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction != GameManager.LureConditionType.ALL) ||
			(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament && Singleton<GameManager>.Instance.GetTournamentData.lureCondition != GameManager.LureConditionType.ALL))
		{
			// The restriction's enum value picks the allowed lure type; the enclosing condition
			// ensures one of the two branches below sets it.
			int lureTypeIndex = 0;
			if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission)
			{
				lureTypeIndex = (int)Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction;
			}
			else if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament)
			{
				lureTypeIndex = (int)Singleton<GameManager>.Instance.GetTournamentData.lureCondition;
			}
			
			//開いてるルアーだけ制限にかかっていなければOnにする
			//その他はLockIconを押せば解放ウィンドウが開くようにする
	        for (int i = 0; i < m_TackleIcon.Length; i++)
	        {
				// Each lure type owns two adjacent icons: type k maps to icons 2k and 2k + 1, so
				// for example type 2 maps to icons 4 and 5.
				if(i == lureTypeIndex * 2
					 || i == lureTypeIndex * 2 + 1)
				{
		            //解放されているか判定
		            if (Singleton<GameManager>.Instance.PlayerData.getLureLv(i) != 0)
		            {
		                // Within the allowed type, a lure with a non-zero level is shown unlocked
		                // and touchable.
		                m_TackleIcon[i].SetSprite("lure_icon" + i.ToString("D2"));
		                m_TackleLockIcon[i].SetActive(false);
		                m_TackleIcon[i].boxCollider.enabled = true;
		            }
		            else
		            {

		                m_TackleIcon[i].SetSprite("lure_icon" + i.ToString("D2") + "_lock");
		                m_TackleLockIcon[i].SetActive(true);
		                // An allowed but unowned lure keeps its lock icon, switched to the buy
		                // sprite.
		                m_TackleLockIcon[i].GetComponent<tk2dSprite>().SetSprite("lure_equip_buy");
		                m_TackleIcon[i].boxCollider.enabled = false;
					}
				}
				else
				{
					// Icons outside the allowed type are locked, and the lock icon's
					// PushReleaseLure gets IsSpecificLook set; each lock icon must carry that
					// component.
					m_TackleIcon[i].SetSprite("lure_icon" + i.ToString("D2") + "_lock");
					m_TackleLockIcon[i].SetActive(true);
                    m_TackleLockIcon[i].GetComponent<PushReleaseLure>().IsSpecificLook = true;
					m_TackleIcon[i].boxCollider.enabled = false;
				}
	        }

			//制限ないルアーはすべて買えないように
			for(int i = 0; i < m_TackleFrame.Length; i++)
			{
				// There is one frame per lure type, so the frame index is compared with
				// lureTypeIndex itself; the level check uses the same index i.
				if(i == lureTypeIndex 
					&& Singleton<GameManager>.Instance.PlayerData.getLureLv(i) != 0)
				{
					m_TackleFrame[i].SetSprite("lure_equip_" + i.ToString("D2"));
				}
				else
				{
					m_TackleFrame[i].SetSprite("lure_equip_" + i.ToString("D2") + "_lock");

				}
			}
		}
		
    }

    #region Close Lure Strengthening End Dialog GUI

    /// <summary>
    /// ルアーの成長終了ダイアログ＞閉じる
    /// </summary>
    private void CloseLureStrengtheningEndDialogGUI()
    {
        // Sets StageFlow's IsTimeTimer back to true before hiding the dialog.
        Singleton<StageFlow>.Instance.IsTimeTimer = true;

        m_BuyEndWindow.SetActive(false);
    }

    #endregion

    #region Show Animation

    /// <summary>
    /// 装備画面表示アニメーション終了呼び出し処理
    /// </summary>
    private void OnEndShowAnimation()
    {
        // Enables the back button that is hidden again on close, and marks the panel Open.
        m_TouchBackButton.SetActive(true);
        mState = State.Open;
    }

    /// <summary>
    /// ルアー装備ボタンを開いたときのアニメーション処理
    /// </summary>
    private void startLureEquipButtonOpenAnimation()
    {

        // The grid is rebuilt on each open so the purchase state and cursor reflect current player
        // data.
        EquipWindowSetUp();
        //ボタンを押させないように
        for(int i = 0;i < m_HideEquipButtonPress.Length;i++)
        {
            // Empty entries are skipped; OnEndHideAnimation turns the same objects back on.
            if (m_HideEquipButtonPress[i])
            {
                m_HideEquipButtonPress[i].SetActive(false);
            }
        }

        //カメラアイコンを非表示
        Singleton<InGameGUIManager>.Instance.m_CommonGUI.IsCameraIconDisplay = false;

		// Only one of the two hide buttons is touched, chosen by full-screen mode; the close path
		// uses the same test to restore it.
		if(!Singleton<StageCameraManager>.Instance.IsFullScreen)
		{
	        m_HideButton[0].SetActive(false);
		}
		else
		{
			m_HideButton[1].SetActive(false);
		}

        Singleton<InGameGUIManager>.Instance.TargetGUIActive(false);
        // The virtual pad is hidden only while the boat GUI is active, and the close path restores
        // it under the same test.
        if (m_BoatGUI.activeSelf)
        {
            VirtualPad.Instance.gameObject.SetActive(false);
        }

        //各タッチカバーＯｎ
        m_TouchCover.SetActive(true);

        //開くボタンアニメーション
        FallBouncingAnimation fallOpen = m_OpenButton.GetComponent<FallBouncingAnimation>();
        AutoScalePosition autoScalePosOpen = m_OpenButton.GetComponent<AutoScalePosition>();

        // Plays only when both components exist; the panel is shown and OnEndShowAnimation runs
        // right after, without waiting for the animation.
        if (fallOpen && autoScalePosOpen)
        {
            fallOpen.StartAnimation(autoScalePosOpen.Scale);
        }
       

        //親オブジェクト表示
        m_ParentObject.SetActive(true);

        //開く処理終了呼び出し処理
        OnEndShowAnimation();
    }

    #endregion

    #region Hide Animation
    /// <summary>
    /// 装備画面非表示アニメーション終了呼び出し
    /// </summary>
    private void OnEndHideAnimation()
    {
        //ボタン押せるように
        for (int i = 0; i < m_HideEquipButtonPress.Length;i++ )
        {
            // Re-enables the objects disabled on open, skipping empty entries.
            if (m_HideEquipButtonPress[i])
            {
                m_HideEquipButtonPress[i].SetActive(true);
            }
        }

        //他のボタン表示
		if(!Singleton<StageCameraManager>.Instance.IsFullScreen)
		{
	        m_HideButton[0].SetActive(true);
		}
		else
		{
			m_HideButton[1].SetActive(true);
		}
        // The targets GUI and the camera icon come back, reversing what the open path turned off.
        Singleton<InGameGUIManager>.Instance.TargetGUIActive(true);
        //カメラアイコン活性
        Singleton<InGameGUIManager>.Instance.m_CommonGUI.IsCameraIconDisplay = true;
        //ボートのボタンが有効になっていたらこちらも表示にする
        if (m_BoatGUI.activeSelf)
        {
            VirtualPad.Instance.gameObject.SetActive(true);
        }
        //タッチカバー非表示
        m_TouchCover.SetActive(false);
        mState = State.Close;

        if(Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial)
        {

            // During the tutorial the whole window object is deactivated after closing, not just
            // the parent panel.
            this.gameObject.SetActive(false);
        }

        //親オブジェクト非表示
        m_ParentObject.SetActive(false);
    }
  

    #endregion

    public void SetText(int num)
    {
        // Updates the name and description for the given index without equipping anything;
        // TackleIconSelect calls it on each icon press.
        m_TackleName.LoadText(num);
        m_TackleDescription.LoadText(num);
    }

    /// <summary>
    /// ルアー使用出来ないダイアログを閉じる
    /// </summary>
    private void closeCoinShortageWindow()
    {
        // Plays the button sound, then goes back from the coin shortage window to the active lure
        // window.
        Singleton<SoundManager>.Instance.PlaySE("seButton");

        m_BuyActiveWindow.SetActive(true);
        m_BuyCoinshortWindow.SetActive(false);
    }


    /// <summary>
    /// 解放するルアーのインデックスを登録
    /// </summary>
    public int ReleaseIndex
    {
        // This property is write-only; the stored index is kept in mReleaseIndex.
        set
        {
            mReleaseIndex = value;
        }
    }
}
