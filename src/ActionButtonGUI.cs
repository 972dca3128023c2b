/*
 * Drives the five lure-action buttons for the currently equipped lure. Every frame it reads that
 * lure's appeal-point table and, for each button slot, picks a sprite, switches the BoxCollider
 * that receives presses on or off, and shows a lock icon with the required level when the action
 * is not yet available at the player's lure level. The public press handlers turn a slot index
 * into that slot's action type from the same table and pass it to LureAction, which also owns the
 * button-lock flag that the refresh reads. The refresh assumes the button, lock and level-text
 * arrays are indexed in parallel and that the table has an entry for every slot.
 */
using UnityEngine;

/// <summary>
/// ルアーアクションのタイプを変えるボタン
/// </summary>
public class ActionButtonGUI : MonoBehaviour {
	
	public enum LureButton
	{
		LureButton1,
		LureButton2,
		LureButton3,
		LureButton4,
		LureButton5,
	}

	/// <summary>
	/// The serialized arrays are indexed together by slot number, so m_ActionButton,
	/// m_ActionButtonLock and m_ActionLvText must hold entries in the same order and be at least as
	/// long as m_ActionButton.
	/// </summary>
	[SerializeField]
	private tk2dSprite[] m_ActionButton;
	[SerializeField]
	private tk2dSprite[] m_ActionButtonLock;
	[SerializeField]
	private UnityEngine.UI.Text[] m_ActionLvText;
	
	[SerializeField]
	private tk2dSprite[] m_ActionLureLv;
	[SerializeField]
	private LureAction m_LureAction;
	
	private string[] ButtonTexName = new string[]{
		"none",
		"reeling",
		"stop_go",
		"slow",
		"fast",
		"dog_walk",
		"skating",
		"twitch",
		"jerk",
		"lift_fall",
		"bottombumping",
		"dancing",
		"diving",
		"hopping",
		"search",
		"wave",
		"step",
		"snake",
		"slalom",
		"flash",
		"jigging",
		"dive",
		"tornado",
	};
	// Use this for initialization
	void Start () 
	{
	
	}
	
	void OnEnable()
	{
		// Returns before any refresh while no Player exists. Otherwise it refreshes at once so the
		// buttons are already right on the first frame they show, before Update runs.
		if(Singleton<PlayerManager>.Instance.Player == null )
		{
			return;
		}
		setActionButtonType();

		BassLure.LureType lureJupe = Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		int p = Singleton<GameManager>.Instance.PlayerData.getLureLv((int)lureJupe);
	}

	// Update is called once per frame
	void Update () 
	{		
		// Refreshing every frame picks up changes to the equipped lure, the lure level and the
		// button lock without needing any event.
		setActionButtonType(); 
	}
	
	
	/// <summary>
	/// Skips the refresh until PlayerManager is alive and has a Player, because everything below
	/// reads the equipped lure from it.
	/// </summary>
	private void setActionButtonType()
	{
        if (! Singleton<PlayerManager>.IsAlive )
        {
            return;
        }

        if (Singleton<PlayerManager>.Instance.Player == null)
        {
            return;
        }

		BassLure.LureType type = Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;

		LureAppealPoint lureAppealPoint = Singleton<PlayerManager>.Instance.LureInfoData.pLureAppealPoint[(int)type];
		
		// Each collider is first set from the lock flag alone. The branches below may assign it
		// again, and the last assignment in the loop body decides the result.
		for(int i=0;i < m_ActionButton.Length ; i++)
		{
			//ボタンロック中はボタンの当たり判定を無効にする
			m_ActionButton[i].GetComponent<BoxCollider>().enabled 
									= (m_LureAction.getIsActiongButtonLock())?false:true; 
									
			// Slots whose sprite name is "none" lose their hit area here. A later assignment in
			// the same pass can still change it.
			if( lureAppealPoint.LureActionTypeInfo[i].ActionSpriteName == "none" )
			{
				m_ActionButton[i].GetComponent<BoxCollider>().enabled = false;
			}
			
			
			// Reel-and-pause swaps its sprite by reel state and lure kind rather than using
			// ActionSpriteName.
			if( lureAppealPoint.LureActionTypeInfo[i].ActionType == BassLure.ActionType.LeeRingAndPause )
			{
				//slow fast
				string spriteName = string.Empty;
				// While reeling in with this action active, a fall lure shows "slow" (or "slow_n"
				// when locked) and any other lure shows "pose" (or "fast_n" when locked).
				// Otherwise both kinds of lure get "fast" or "fast_n".
				if(Singleton<PlayerManager>.Instance.Player.ReelIn && 
					m_LureAction.getCurrentLureAction() == BassLure.ActionType.LeeRingAndPause )
				{
					if( m_LureAction.getIsActiongButtonLock() )
					{
						spriteName = (Bass3Define.IsFallLure[(int)type])?"slow_n":"fast_n";
						m_ActionButton[i].SetSprite("button_action_"+spriteName);
						m_ActionButton[i].GetComponent<BoxCollider>().enabled = false;
					}
					else
					{
						spriteName = (Bass3Define.IsFallLure[(int)type])?"slow":"pose";
						m_ActionButton[i].SetSprite("button_action_"+spriteName);
						int level = Singleton<GameManager>.Instance.PlayerData.getLureLv((int)type);
						m_ActionButton[i].GetComponent<BoxCollider>().enabled = true;
					}
				}
				else
				{
					if( m_LureAction.getIsActiongButtonLock() )
					{
						spriteName = (Bass3Define.IsFallLure[(int)type])?"fast_n":"fast_n";
						m_ActionButton[i].SetSprite("button_action_"+spriteName);
						m_ActionButton[i].GetComponent<BoxCollider>().enabled = false;
					}
					else
					{
						spriteName = (Bass3Define.IsFallLure[(int)type])?"fast":"fast";
						m_ActionButton[i].SetSprite("button_action_"+spriteName);
						int level = Singleton<GameManager>.Instance.PlayerData.getLureLv((int)type);
						m_ActionButton[i].GetComponent<BoxCollider>().enabled = true;
					}
				}
			}
			else
			{
				string spriteBaseName = "button_action_";
				spriteBaseName += lureAppealPoint.LureActionTypeInfo[i].ActionSpriteName;
				
				// Records that "_n" was already appended, so the unavailable branch below does not
				// append it a second time. A "none" slot is never suffixed.
				bool isButtonLock = false;
				if( m_LureAction.getIsActiongButtonLock() )
				{
					if(spriteBaseName != "button_action_none"){
						spriteBaseName += "_n";
						isButtonLock = true;
					}
					
					m_ActionButton[i].GetComponent<BoxCollider>().enabled = false;
				}
				
				int level = Singleton<GameManager>.Instance.PlayerData.getLureLv((int)type);
				// The action counts as available when isLureActionCommand accepts the player's
				// level for this lure and this slot's action type.
				if( lureAppealPoint.isLureActionCommand(level,
											lureAppealPoint.LureActionTypeInfo[i].ActionType))
				{
					
					m_ActionButton[i].SetSprite(spriteBaseName);
					m_ActionButton[i].GetComponent<BoxCollider>().enabled = true;
					m_ActionButtonLock[i].gameObject.SetActive(false);
					m_ActionLvText[i].gameObject.SetActive(false);
					
					// The lock takes priority, so it turns the collider off again after it was
					// enabled above.
					if( m_LureAction.getIsActiongButtonLock() )
					{
						m_ActionButton[i].GetComponent<BoxCollider>().enabled = false; 
					}
				}
				else
				{
					if(!isButtonLock){
						spriteBaseName += "_n";
					}
					// Shows one more than the value GetReleaseLevel returns. For example, a return
					// of 2 is displayed as "Lv.3".
					int onlyLvindex = lureAppealPoint.GetReleaseLevel( lureAppealPoint.LureActionTypeInfo[i].ActionType ) + 1;
					m_ActionLvText[i].text = "Lv."+onlyLvindex.ToString();
					m_ActionButtonLock[i].SetSprite("button_action_lock");
					m_ActionLvText[i].gameObject.SetActive(true);
					m_ActionButtonLock[i].gameObject.SetActive(true);
					
					// An unavailable action shows the exclamation sprite under the lock icon and
					// cannot be pressed.
					m_ActionButton[i].SetSprite("button_action_exclamation");
					m_ActionButton[i].GetComponent<BoxCollider>().enabled = false; 
				}
			}
		}
	}
	
	//ボタンのアクションタイプを返す
	private BassLure.ActionType getSeleceButtonLureAction(int index)
	{
		// Looks up the action for a slot in the equipped lure's table. For the LeeRingAndPause
		// slot it also flips LureAction's reel-in button flag, so each call toggles that flag
		// once.
		BassLure.LureType type = Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		LureAppealPoint lureAppealPoint = Singleton<PlayerManager>.Instance.LureInfoData.pLureAppealPoint[(int)type];
		
		if( lureAppealPoint.LureActionTypeInfo[index].ActionType == BassLure.ActionType.LeeRingAndPause )
		{
			//機能としては、リールインの時しかポーズできないので、それを表現。
			m_LureAction.setIsReelInButton(!m_LureAction.getIsReelInButton());
		}
		
		return lureAppealPoint.LureActionTypeInfo[index].ActionType;
	}
	
	/// <summary>
	/// アクションボタンのタイプを変える
	/// </summary>

	public void pressActionButton1()
	{
		// The five handlers map to slots 0 through 4 in order.
		callLureAction(getSeleceButtonLureAction(0));
	}

	public void pressActionButton2()
	{
		callLureAction(getSeleceButtonLureAction(1));
	}

	public void pressActionButton3()
	{
		callLureAction(getSeleceButtonLureAction(2));
	}
	public void pressActionButton4()
	{
		callLureAction(getSeleceButtonLureAction(3));
	}	
	
	public void pressActionButton5()
	{
		callLureAction(getSeleceButtonLureAction(4));
	}	

	/// <summary>
	/// Passes the chosen action to LureAction. During the tutorial it also sets IsActionStart1 the
	/// first time any action button is pressed.
	/// </summary>
	private void callLureAction(BassLure.ActionType actionType)
	{		
		m_LureAction.setLureActionType(actionType);

		//前半チュートリアル リールしかできなかったところから・・のアクション１を開始。
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial
				  && Singleton<InGameGUIManager>.Instance.IsActionStart1 != true)
		{
			Singleton<InGameGUIManager>.Instance.IsActionStart1 = true;
		}
	}
}
