/*
 * Runs the in-game lure equip window, keeping the equipped lure in PlayerManager, the lure model
 * under m_LureModel, the fishing line's parent and the icon, frame, level and count UI in step.
 * Start sets the initial lure, EquipWindowSetUp draws icons and the cursor, then InitCursor
 * re-equips the first usable lure when a mission, VS or tournament restricts lure types.
 * startButtonAnimation switches between open and closed through mState, and closing swaps the lure
 * model if the equipped lure changed while open. Restrictions come as a bitmask from
 * GetLureConditionSet, where icons 2k and 2k+1 share bit k. The buy and strengthening dialogs
 * pause the stage timer and record mReleaseIndex, which CloseLureStrengtheningEndDialogGUI uses to
 * reselect that lure.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipWindow : MonoBehaviour
{
	[SerializeField]
	LureInfoTbl m_LureInfoTbl;
	
	[SerializeField]
	private LureDistanceRangeTbl	m_LureDistanceRangeTbl;
	
	[SerializeField]
	private GameObject m_OpenButton;
	[SerializeField]
	private GameObject m_CloseButton;

	/// <summary>
	/// Cursor that marks the equipped lure; only its x and y are moved onto an icon, its own z is
	/// kept.
	/// </summary>
	[SerializeField]
	private GameObject m_SelectCursor;

	[SerializeField]
	private GameObject m_LureEquip;

	[SerializeField]
	private tk2dSprite m_PushBackIcon;
	
	[SerializeField]
	LureInfoTbl m_LureInfoTable;
	
	[SerializeField]
	private GameObject m_TouchCover;

	[SerializeField]
	private GameObject m_TouchBackButton;

	[SerializeField]
	private GameObject[] m_HideEquipButtonPress;


	/// <summary>
	/// Element 0 is hidden and restored in windowed mode and element 1 in full-screen mode, chosen
	/// by StageCameraManager.IsFullScreen.
	/// </summary>
	[SerializeField, Header("非表示にするボタン")]
	private GameObject[] m_HideButton;	
	
	/// <summary>
	/// Parent of the instantiated lure models; clones are found again by the name "gt3_lure" plus a
	/// two-digit plugin segment plus "(Clone)", the suffix Unity gives to instantiated objects.
	/// </summary>
	[SerializeField]
	private GameObject m_LureModel;

	/// <summary>
	/// The line is reparented onto SummaryLure before a model swap and onto CurrentEquipLureRoot
	/// after it.
	/// </summary>
	[SerializeField]
	private GameObject m_Line;

	[SerializeField]
	private LureAction m_LureAction;
	
	[SerializeField]
	private BassLure	m_BassLure;
	
	[SerializeField]
	private CommonGUI mCommonGUI;

	[SerializeField]
	private GameObject m_BoatGUI;
	
	/// <summary>
	/// Icon sprites in pairs: icon i tests bit (int)(i * 0.5f) of the restriction mask, so icons 4
	/// and 5 both test bit 2.
	/// </summary>
	[SerializeField]
	private tk2dSprite[] m_LureIcon;

	[SerializeField]
	private GameObject[] m_LureLockIcon;

	[SerializeField]
	private tk2dSprite[] m_LureFrame;
	
	[SerializeField]
	private UnityEngine.UI.Text[] m_LureLvText;
	
	[SerializeField]
	private GameObject m_BuyEndWindow;

	[SerializeField]
	private GameObject m_BuyActiveWindow;

	[SerializeField]
	private GameObject m_BuyCoinshortWindow;

	[SerializeField, Header("親オブジェクト")]
	private GameObject m_ParentObject;

	[SerializeField, Header("ルアー名")]
	private AutoTextSetter m_LureName;

	[SerializeField, Header("ルアーの説明文")]
	private AutoTextSetter m_LureDescriptionText;

	[SerializeField, Header("ルアーのアピール値")]
	private UnityEngine.UI.Text m_LureAppeal;
	
	[SerializeField, Header("ルアーのフック強度")]
	private UnityEngine.UI.Text m_LureHookStrange;

	[SerializeField, Header("ルアーのアピール値(英語)")]
	private UnityEngine.UI.Text m_LureAppeal_en;
	
	[SerializeField, Header("ルアーのフック強度(英語)")]
	private UnityEngine.UI.Text m_LureHookStrange_en;

	[SerializeField, Header("ルアー強化ボタン")]
	private tk2dSprite m_LureStrangeButton;

	[SerializeField, Header("ルアーの数テキスト")]
	private UnityEngine.UI.Text[] m_LureNumText;

	/// <summary>
	/// Searched for the entry whose getLureIndex equals a lure's display number; the index of that
	/// entry is where the cursor goes.
	/// </summary>
	[SerializeField, Header("ルアーのアイコンスクリプト")]
	private LureIconSelect[] m_LureIconSelect;

	[SerializeField, Header("戻るボタン")]
	private GameObject[] m_ReturnButton;

	/// <summary>
	/// Lets other code set which lure CloseLureStrengtheningEndDialogGUI reselects after a purchase
	/// or strengthening.
	/// </summary>
	public int ReleaseIndex {
		set { mReleaseIndex = value; }
	}

	/// <summary>
	/// Lure equipped when the window was opened or re-equipped; closing compares it with the
	/// current lure to decide whether to swap the model.
	/// </summary>
	private int mEquipOpenLureIndex = 0;
	/// <summary>
	/// Lure to reselect when the strengthening end dialog closes.
	/// </summary>
	private int	mReleaseIndex = 0;

	public enum State
	{
		Open,
		Close,
		Animation,
	}

	/// <summary>
	/// Starts as Close, so the first press of the toggle opens the window.
	/// </summary>
	private State	mState = State.Close;
	/// <summary>
	/// Sets the initial lure before EquipWindowSetUp, because the setup reads the equipped lure to
	/// place the cursor and fill the texts; InitCursor runs last so a restricted mode can replace
	/// that lure.
	/// </summary>
	void Start()
	{
		//ルアーのイコール設定	
		Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure = Singleton<DefineTable>.Instance.LureParame.Common_InitEquipLure;
		
		EquipWindowSetUp();
		
		InitCursor();
	}

	void Update()
	{

	}

	/// <summary>
	/// Only acts under a lure restriction: picks the first icon whose bit is allowed and whose lure
	/// level is not zero, equips it, builds its model if not yet present, then moves the cursor and
	/// refreshes the text.
	/// </summary>
	private void InitCursor()
	{
		// True for Mission or VS with a mission restriction other than ALL, or Tournament with a
		// lure condition other than ALL.
		if( ( ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
		        Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS )		&&
		      Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction != GameManager.LureConditionType.ALL ) ||
		    ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament &&
		      Singleton<GameManager>.Instance.GetTournamentData.lureCondition != GameManager.LureConditionType.ALL
		) )
		{
			int lure_condition = 0;

			if( ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
				  Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) )
			{
				lure_condition =  ( int )Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction;
			}
			else if( ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ) )
			{
				lure_condition = ( int )Singleton<GameManager>.Instance.GetTournamentData.lureCondition;
			}

			// The condition value is turned into a bitmask of allowed lure groups.
			int confitionSet = Singleton<DefineTable>.Instance.LureParame.GetLureConditionSet( lure_condition );

			for( int i = 0; i < m_LureIcon.Length; ++i )
			{
			
				if( ( confitionSet & ( 1 << ( int )( i * 0.5f ) ) ) != 0 && Singleton<GameManager>.Instance.PlayerData.getLureLv( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( i ) ) != 0 )
				{
					Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure = ( BassLure.LureType )Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( i );
					
					mEquipOpenLureIndex = ( int ) Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
					
					//最初に装備しているルアー以外のルアーに交換した場合に
					//二回目は削除しない
					if( m_LureModel.transform.Find( ( "gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment( mEquipOpenLureIndex ).ToString( "D2" ) + "(Clone)" ) ) != null )
				  	{
						// A clone of this lure already sits under m_LureModel, so the loop stops
						// without creating a second one.
						break;
					}
				  	
			   		string path = "Lure_GT3/gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( i ) ).ToString( "D2" );
			   
			   		// Loads the prefab from Resources under Lure_GT3 and places it at the parent's
			   		// origin with no rotation.
			   		GameObject lure_model = Instantiate( Resources.Load<GameObject>( path ) ,  Vector3.zero , Quaternion.Euler(0 ,0 , 0) ) as GameObject; 
			   		lure_model.transform.parent = m_LureModel.transform;
			   		lure_model.transform.localPosition = Vector3.zero;
			   		lure_model.transform.localRotation = Quaternion.Euler(0 ,0,0);
					
					Singleton<PlayerManager>.Instance.CurrentEquipLure = lure_model;
			   		
			   		// The line follows the new model's root so it stays attached to the equipped
			   		// lure.
			   		m_Line.transform.parent = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform;

		   			//ダブルチャターチェック
		   			m_LureAction.DoubleSwisher0 = null;
		   			m_LureAction.DoubleSwisher1 = null;
					
					//デバッグモードではルアー検知の表示
					if ( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.DebugParams.isDebuglureColliderDisp )
					{
						m_BassLure.setAppealRangeCollider( lure_model );
					}					
					// Only the first matching icon is equipped.
					break;
				}
			}
			
			int current_lure_num = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
			
			int temp_index = 0;

			for( int i = 0; i < m_LureIconSelect.Length; i++ )
			{
				if (!m_LureIconSelect[i]) continue;
				if( m_LureIconSelect[ i ].getLureIndex == Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( current_lure_num ) )
				{
					temp_index = i;
					break;
				}
			}
			
			// If no icon matches, temp_index stays 0 and the cursor goes to the first icon.
			Transform icon = m_LureIconSelect[ temp_index ].transform;

			m_SelectCursor.transform.localPosition = new Vector3( icon.localPosition.x, icon.localPosition.y, m_SelectCursor.transform.localPosition.z );
			
			ChangeText();
		}
	}
	
	/// <summary>
	/// Refreshes the text, moves the cursor to the equipped lure's icon, then redraws icons,
	/// levels, counts and, under a restriction, the group frames.
	/// </summary>
	private void EquipWindowSetUp()
	{
		int current_lure_model = ( int ) Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		
		ChangeText();
		
		// Default 0 puts the cursor on the first icon when no entry matches the equipped lure.
		int temp_index = 0;

		for( int i = 0; i < m_LureIconSelect.Length; i++ )
		{
			if (!m_LureIconSelect[i]) continue;
			if( m_LureIconSelect[ i ].getLureIndex == Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( current_lure_model ) )
			{
				temp_index = i;
				break;
			}
		}

		Transform icon = m_LureIconSelect[ temp_index ].transform;
		
		m_SelectCursor.transform.localPosition = new Vector3( icon.localPosition.x, icon.localPosition.y, m_SelectCursor.transform.localPosition.z );

		// Same restriction test as InitCursor; the else branch draws every lure as allowed.
		if( ( ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
		        Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS		)	&&
		        Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction != GameManager.LureConditionType.ALL ) ||
		    ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament &&
		      Singleton<GameManager>.Instance.GetTournamentData.lureCondition != GameManager.LureConditionType.ALL 
		) )
		{

			int lure_condition = 0;

			if( ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
				  Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) )
			{
				lure_condition =  ( int )Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction;
			}
			else if( ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ) )
			{
				lure_condition = ( int )Singleton<GameManager>.Instance.GetTournamentData.lureCondition;
			}

			int confitionSet = Singleton<DefineTable>.Instance.LureParame.GetLureConditionSet( lure_condition );
			
			for( int i = 0; i < m_LureIcon.Length; ++i )
			{
				// Returning here also skips the frame loop below, so frames are drawn only when
				// every icon exists.
				if( !m_LureIcon[i] )
				{
					//アイコンを生成してない
					return;
				}
				
				// Maps icon index to display index for the ownership check: 0→0, 1→1, 2→4, 3→5,
				// 4→8, 5→9.
				int disp_lure_index = ( i >= 4 ) ? i + 4 : ( i >= 2 ) ? i + 2 : i;
				// Even icons use the sprite "bait_icon00" and odd ones "bait_icon01"; the "_n"
				// variant is the disabled look.
				int j = i % 2;
				
				// An icon is tappable only when its group bit is set and the lure is owned;
				// otherwise its collider is switched off.
				if( ( confitionSet & ( 1 << ( int )( i * 0.5f ) ) ) != 0 )
				{
					if( Singleton<GameManager>.Instance.PlayerData.getLureOwned( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( disp_lure_index ) ) != 0 )
					{
						m_LureIcon[ i ].SetSprite( "bait_icon" + j.ToString( "D2" ) );
						( ( Collider ) m_LureIcon[ i ].boxCollider ).enabled = true;
					}
					else
					{
						m_LureIcon[ i ].SetSprite( "bait_icon" + j.ToString( "D2" ) + "_n" );
						( ( Collider ) m_LureIcon[ i ].boxCollider ).enabled = false;
					}
				}
				else
				{
					m_LureIcon[ i ].SetSprite( "bait_icon" + j.ToString( "D2" ) + "_n" );
					( ( Collider ) m_LureIcon[ i ].boxCollider ).enabled = false;
				}

				// The level label is written for index i, then shown only when that lure's level
				// is not zero and its group is allowed.
				if( m_LureLvText[ i ] )
				{
					int lure_lv = Singleton<GameManager>.Instance.PlayerData.getLureLv( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( i ) );
					m_LureLvText[ i ].text = "Lv" + lure_lv.ToString();
				}
				
				//所持ルアー数表示
				if( Singleton<GameManager>.Instance.PlayerData.getLureLv( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( i ) ) != 0 &&
				    ( confitionSet & ( 1 << ( int )( i * 0.5f ) ) ) != 0 )
				{
					m_LureLvText[ i ].gameObject.SetActive( true );
				}
				else
				{
					m_LureLvText[ i ].gameObject.SetActive( false );
				}
				
				if(m_LureNumText[ i ])
				{
					m_LureNumText[ i ].GetComponent<UnityEngine.UI.Text>().text = Singleton<GameManager>.Instance.PlayerData.getLureOwned_String( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( i ) ).ToString();
				}
			}

			// Five groups: GetLureConditionSetNum maps a group bit to a frame index, which is
			// drawn open or locked; frame 0 has its own lock sprite, the others share
			// "lure_equip_00_01_lock".
			for (int i = 0; i < 5; ++i)
			{
				int num = Singleton<DefineTable>.Instance.LureParame.GetLureConditionSetNum( i );
				if ((confitionSet & (1 << i)) != 0)
				{
					m_LureFrame[ num ].SetSprite("lure_equip_" + num.ToString("D2"));
				}
				else
				{
					if (num == 0)
					{
						m_LureFrame[ num ].SetSprite("lure_equip_00_lock");
					}
					else
					{
						m_LureFrame[ num ].SetSprite("lure_equip_00_01_lock");
					}
				}
			}
			
		}
		else
		{
			// Unrestricted case: level labels show whenever the level is not zero, and count texts
			// are always filled.
			for( int i = 0; i < m_LureLvText.Length; ++i )
			{
				if( m_LureLvText[ i ] )
				{
					int lure_lv = Singleton<GameManager>.Instance.PlayerData.getLureLv( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( i ) );
					m_LureLvText[ i ].text = "Lv" + lure_lv.ToString();
				}
				
				//所持ルアー数表示
				if( m_LureLvText[ i ] && Singleton<GameManager>.Instance.PlayerData.getLureLv( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( i ) ) != 0 )
				{
					m_LureLvText[i].gameObject.SetActive( true );
				}
				else if( m_LureLvText[ i ] )
				{
					m_LureLvText[i].gameObject.SetActive( false );
				}

				if(m_LureNumText[ i ])
				{
					m_LureNumText[ i ].GetComponent<UnityEngine.UI.Text>().text = Singleton<GameManager>.Instance.PlayerData.getLureOwned_String( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( i ) ).ToString();
				}
			}

			for( int i = 0; i < m_LureIcon.Length; ++i )
			{
				if( !m_LureIcon[i] )
				{
					//アイコンを生成してない
					return;
				}

				int disp_lure_index = ( i >= 4 ) ? i + 4 : ( i >= 2 ) ? i + 2 : i;
				int j = i % 2;

				// Owned lures get the normal sprite and an enabled collider; unowned ones get the
				// "_n" sprite and their collider is left as it was.
				if( Singleton<GameManager>.Instance.PlayerData.getLureOwned( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( disp_lure_index ) ) != 0 )
				{
					m_LureIcon[ i ].SetSprite( "bait_icon" + j.ToString( "D2" ) );
					( ( Collider ) m_LureIcon[ i ].boxCollider ).enabled = true;
				}
				else
				{					
					m_LureIcon[ i ].SetSprite( "bait_icon" + j.ToString( "D2" ) + "_n" );
				}
			}
		}
	}
	
	/// <summary>
	/// Moves the cursor onto the child of m_LureEquip named "Icon_" plus the given number.
	/// </summary>
	public void tutorialChangeLureSerectCursor( int lureNum )
	{
		string iconname = "Icon_" + lureNum.ToString();
		Transform icon = m_LureEquip.transform.Find(iconname);
	  	m_SelectCursor.transform.localPosition = new Vector3( icon.localPosition.x, icon.localPosition.y, m_SelectCursor.transform.localPosition.z );
	}
	
	/// <summary>
	/// Toggles the window. Presses are ignored while the state is Animation. State is set to
	/// Animation last, after both paths have set Open or Close; the open or close button's fall
	/// (FallBouncingAnimation) calls OnEndShowAnimation or OnEndHideAnimation when it ends, which
	/// sets Open or Close again.
	/// </summary>
	public void startButtonAnimation()
	{
		if( mState == State.Animation ) return;

		if( mState == State.Close )
		{
			//ルアーのイコール設定	
		    mEquipOpenLureIndex = ( int ) Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
			
			// When the lure is neither infinite nor owned, the equip falls back to the lure one
			// icon slot before it: a lure found at slot 3 leads to Get_PluginDisplaySegment(2).
			if (!Singleton<DefineTable>.Instance.LureParame.Common_InfiniteLureFlag[mEquipOpenLureIndex] && Singleton<GameManager>.Instance.PlayerData.getLureOwned(mEquipOpenLureIndex) == 0)
			{
				int check_count = 0;
				
				for( int i = 0; i < m_LureIconSelect.Length; i++ )
				{
					if (!m_LureIconSelect[i]) continue;
					if( m_LureIconSelect[ i ].getLureIndex == Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( mEquipOpenLureIndex ) )
					{
						check_count = i;
						break;
					}
				}

				check_count--;
				
				Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure = ( BassLure.LureType )Singleton_Data<LureSegmentManager>.Instance.Get_PluginDisplaySegment(check_count);
			}
			
			startLureEquipButtonOpenAnimation();
		}
		else
		if( mState == State.Open )
		{
			startLureEquipButtonCloseAnimation();	
		}
		
		// The open and close paths call OnEndShowAnimation or OnEndHideAnimation before returning,
		// so this assignment runs after them and the state is Animation when this method returns.
		mState = State.Animation;		
	}
	
	/// <summary>
	/// Closes the window; if the equipped lure differs from the one recorded at opening, the old
	/// model is replaced by the new lure's model before the close button animation starts.
	/// </summary>
	public void startLureEquipButtonCloseAnimation()
	{
		int current_lure_model = ( int ) Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		
		// No change of lure means the existing model and line are kept.
		if( mEquipOpenLureIndex != current_lure_model )
		{
			// The line is moved off the lure root before the old model is destroyed and reattached
			// to the new root below.
			m_Line.transform.parent = Singleton<PlayerManager>.Instance.SummaryLure.transform;

			//最初に装備しているルアー以外のルアーに交換した場合に
			//二回目は削除しない
			if( m_LureModel.transform.Find( ( "gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment( mEquipOpenLureIndex ).ToString( "D2" ) + "(Clone)" ) ) !=null )
			{
				GameObject temp = m_LureModel.transform.Find( ( "gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment(mEquipOpenLureIndex).ToString( "D2" ) + "(Clone)" ) ).gameObject;
				GameObject.Destroy(temp);
			}
			else
			{
				// Fallback when no clone of the opening lure is found: any clone for plugin
				// segments 0 to 9 is removed.
				for (int i = 0; i < 10; ++i)
				{
					if (m_LureModel.transform.Find(("gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment(i).ToString("D2") + "(Clone)")) != null)
					{
						GameObject temp = m_LureModel.transform.Find(("gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment(i).ToString("D2") + "(Clone)")).gameObject;
						Destroy(temp);
					}
				}
			}
			string path = "Lure_GT3/gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment(current_lure_model).ToString( "D2" );
			
			GameObject lure_model = Instantiate( Resources.Load<GameObject>( path ) ,  Vector3.zero , Quaternion.Euler(0 ,0 , 0) ) as GameObject; 
			lure_model.transform.parent = m_LureModel.transform;
			lure_model.transform.localPosition = Vector3.zero;
			lure_model.transform.localRotation = Quaternion.Euler(0 ,0,0);
			
			Singleton<PlayerManager>.Instance.CurrentEquipLure = lure_model;
			
			m_Line.transform.parent = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform;
			
			//ダブルチャターチェック
			m_LureAction.DoubleSwisher0 = null;
			m_LureAction.DoubleSwisher1 = null;
			//デバッグモードではルアー検知の表示
			if ( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.DebugParams.isDebuglureColliderDisp )
			{
				m_BassLure.setAppealRangeCollider( lure_model );
			}
			
			// The new model's animator is switched off after the swap.
			LureAnimController LureAnim = Singleton<PlayerManager>.Instance.CurrentEquipLure.GetComponent<LureAnimController>();
			LureAnim.AnimatorEnabled(false);
		}
		
		m_TouchBackButton.SetActive(false);

		//CloseButtonのアニメーションを開始
		FallBouncingAnimation fpa_script = m_CloseButton.GetComponent<FallBouncingAnimation>();
		AutoScalePosition asp_script = m_CloseButton.GetComponent<AutoScalePosition>();
		// The fall animation starts only when both components are present on the close button.
		if( fpa_script && asp_script )
		{
			fpa_script.StartAnimation( asp_script.Scale );
		}

		// Restores the hidden GUI and sets the state to Close straight away.
		OnEndHideAnimation();
	}
	
	/// <summary>
	/// In unrestricted modes or free fishing, equips a random lure, swapping the model when it
	/// differs; then, in every mode, moves the cursor, refreshes the text and, under a restriction,
	/// redraws icons and frames.
	/// </summary>
	public void RandomSelectEquipWindow()
	{
		if( ( ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
		        Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS )	     &&
		      Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction == GameManager.LureConditionType.ALL )				 ||
		    ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament &&
		      Singleton<GameManager>.Instance.GetTournamentData.lureCondition == GameManager.LureConditionType.ALL ) ||
		    ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.FreeFishing ) )
		{
			// The int overload of Random.Range excludes its upper bound, so the result runs from 0
			// to LureFastSelectRandomNum minus 1.
			int random_lure_num = UnityEngine.Random.Range(0, Bass3Define.LureFastSelectRandomNum );
			
			mEquipOpenLureIndex = ( int ) Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;

			//ルアーのレベルが0なら
			//ルアーを外す
			if (Singleton<GameManager>.Instance.PlayerData.getLureLv(random_lure_num) == 0)
				random_lure_num--;
			
			// Model swap follows the same destroy, instantiate and reparent steps as
			// startLureEquipButtonCloseAnimation.
			if (mEquipOpenLureIndex != random_lure_num )
			{
				m_Line.transform.parent = Singleton<PlayerManager>.Instance.SummaryLure.transform;

				//最初に装備しているルアー以外のルアーに交換した場合に
				//二回目は削除しない
				if( m_LureModel.transform.Find( ( "gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment( mEquipOpenLureIndex ).ToString( "D2" ) + "(Clone)" ) ) !=null )
				{
					GameObject temp = m_LureModel.transform.Find(( "gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment(mEquipOpenLureIndex).ToString( "D2" ) + "(Clone)" ) ).gameObject;
					GameObject.Destroy(temp);
				}
				else
				{
					for (int i = 0; i < 10; ++i)
					{
						if (m_LureModel.transform.Find(("gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment(i).ToString("D2") + "(Clone)")) != null)
						{
							GameObject temp = m_LureModel.transform.Find(("gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment(i).ToString("D2") + "(Clone)")).gameObject;
							Destroy(temp);
						}
					}
				}
			
				// The equipped lure is set before the model is built, so CurrentEquipLureRoot
				// below refers to the new lure.
				Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure = ( BassLure.LureType )random_lure_num;
				
				string path = "Lure_GT3/gt3_lure" + Singleton_Data<LureSegmentManager>.Instance.Get_PluginSegment(random_lure_num).ToString( "D2" );
				
				GameObject lure_model = Instantiate( Resources.Load<GameObject>( path ) ,  Vector3.zero , Quaternion.Euler(0 ,0 , 0) ) as GameObject; 
				lure_model.transform.parent = m_LureModel.transform;
				lure_model.transform.localPosition = Vector3.zero;
				lure_model.transform.localRotation = Quaternion.Euler(0 ,0,0);

				Singleton<PlayerManager>.Instance.CurrentEquipLure = lure_model;
				
				m_Line.transform.parent = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform;
				
				// Lure 1 gets its two swisher parts looked up under body/swisher_0 and
				// body/swisher_1 of the new root; any other lure clears both.
				if( random_lure_num == 1 )
				{
					m_LureAction.DoubleSwisher0 = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform.Find( "body/swisher_0" ).gameObject;
					m_LureAction.DoubleSwisher1 = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot.transform.Find( "body/swisher_1" ).gameObject;
				}
				else
				{
					m_LureAction.DoubleSwisher0 = null;
					m_LureAction.DoubleSwisher1 = null;					
				}
				//デバッグモードではルアー検知の表示
				if ( Singleton<DebugManager>.Instance.DebugParams.IsDebugMode && Singleton<DebugManager>.Instance.DebugParams.isDebuglureColliderDisp )
				{
					m_BassLure.setAppealRangeCollider( lure_model );
				}
			}			
		}
		
		{
			//ルアーのアイコンの位置を現在装備しているルアーにする
			
			int current_lure_model = ( int ) Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;

			// Unlike the other cursor moves, this one finds the icon by child name "Icon_" plus
			// the lure number.
			string iconname = "Icon_" + current_lure_model;
			
			Transform icon = m_LureEquip.transform.Find( iconname );
			
			m_SelectCursor.transform.localPosition = new Vector3( icon.localPosition.x, icon.localPosition.y, m_SelectCursor.transform.localPosition.z );
		}
		
		ChangeText();
		
		// Restricted branch indexes icons, locks and levels directly by i, not through a display
		// number.
		if( ( ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
		        Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS )		 &&
		      Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction != GameManager.LureConditionType.ALL ) ||
		    ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament &&
		      Singleton<GameManager>.Instance.GetTournamentData.lureCondition != GameManager.LureConditionType.ALL ) )
		{
			int lure_condition = 0;

			if( ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Mission ||
				  Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.VS ) )
			{
				lure_condition =  ( int )Singleton<GameManager>.Instance.GetMissionInformation.lureTypeRestriction;
			}
			else if( ( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tournament ) )
			{
				lure_condition = ( int )Singleton<GameManager>.Instance.GetTournamentData.lureCondition;
			}

			int confitionSet = Singleton<DefineTable>.Instance.LureParame.GetLureConditionSet( lure_condition );
			// Holds the same mask as confitionSet and is used only for the frames.
			int confitionSetLER = Singleton<DefineTable>.Instance.LureParame.GetLureConditionSet( lure_condition );
			for( int i = 0; i < m_LureIcon.Length; ++i )
			{
				if( ( confitionSet & ( 1 << ( int )( i * 0.5f ) ) ) != 0  )
				{
					// Allowed and levelled lures get the normal sprite and no lock cover; allowed
					// but level 0 lures show the cover with the "lure_equip_buy" sprite.
					if( Singleton<GameManager>.Instance.PlayerData.getLureLv(i) != 0 )
					{
						m_LureIcon[i].SetSprite( "lure_icon" + i.ToString( "D2" ) );
						
						//ルアーアイコングレーカバー
						m_LureLockIcon[i].SetActive(false);
						
						( ( Collider ) m_LureIcon[i].boxCollider ).enabled = true;
					}
					else
					{
						m_LureIcon[i].SetSprite( "lure_icon" + i.ToString( "D2" ) + "_n" );
						
						//ルアーアイコングレーカバー
						m_LureLockIcon[i].SetActive(true);
						m_LureLockIcon[i].GetComponent<tk2dSprite>().SetSprite("lure_equip_buy");
						
						( ( Collider ) m_LureIcon[i].boxCollider ).enabled = false;
					}
				}
				else
				{
					// Lures outside the allowed groups get the "_lock" sprite, a cover flagged
					// IsSpecificLook and a disabled collider.
					m_LureIcon[i].SetSprite( "lure_icon" + i.ToString( "D2" ) + "_lock" );
					
					//ルアーアイコングレーカバー
					m_LureLockIcon[i].SetActive(true);
					
					//特定使用は被らないため
					m_LureLockIcon[i].GetComponent<PushReleaseLure>().IsSpecificLook = true;
					
					( ( Collider ) m_LureIcon[i].boxCollider ).enabled = false;
				}			
			}

			for (int i = 0; i < 5; ++i)
			{
				int num = Singleton<DefineTable>.Instance.LureParame.GetLureConditionSetNum(i);
				if ((confitionSetLER & (1 << i)) != 0)
				{
					m_LureFrame[num].SetSprite("lure_equip_" + num.ToString("D2"));
				}
				else
				{
					// Here the frame lock sprite is chosen by the group bit i, whereas
					// EquipWindowSetUp chooses it by the frame index num.
					if (i == 0)
					{
						m_LureFrame[ num ].SetSprite("lure_equip_00_lock");
					}
					else
					{
						m_LureFrame[ num ].SetSprite("lure_equip_00_01_lock");
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs when the strengthening end dialog closes: redraws the window, rewrites levels and
	/// counts, re-presses the icon of mReleaseIndex, resumes the stage timer and hides the end
	/// dialog.
	/// </summary>
	private void CloseLureStrengtheningEndDialogGUI()
	{		
		EquipWindowSetUp();
		
		// Runs after EquipWindowSetUp, so level labels end up shown by level alone, even for
		// groups the setup hid under a restriction.
		for( int i = 0; i < m_LureLvText.Length; ++i )
		{
			if( m_LureLvText[ i ] )
			{
				int lure_lv = Singleton<GameManager>.Instance.PlayerData.getLureLv( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( i ) );
				m_LureLvText[ i ].text = "Lv" + lure_lv.ToString();
			}
			
			//所持ルアー数表示
			if( m_LureLvText[ i ] && Singleton<GameManager>.Instance.PlayerData.getLureLv( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( i ) ) != 0 )
			{
				m_LureLvText[i].gameObject.SetActive( true );
			}
			else if( m_LureLvText[ i ] )
			{
				m_LureLvText[i].gameObject.SetActive( false );
			}

			if(m_LureNumText[ i ])
			{
				m_LureNumText[ i ].GetComponent<UnityEngine.UI.Text>().text = Singleton<GameManager>.Instance.PlayerData.getLureOwned_String( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( i ) ).ToString();
			}
		}

		int specific_num = Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber(mReleaseIndex);

		int seledct_num = 0;

		// No break, so the last matching entry wins; with no match, entry 0 is pressed.
		for( int i = 0; i < m_LureIconSelect.Length; i++ )
		{
			if (!m_LureIconSelect[i]) continue;
			if (m_LureIconSelect[i].getLureIndex == specific_num )
			{
				seledct_num = i;
			}
		}

		// Pressing the icon again reselects the lure that was bought or strengthened.
		m_LureIconSelect[ seledct_num ].GetComponent<LureIconSelect> ().pushLureIcon ();

		//ルアーを購入する処理
		Singleton<StageFlow>.Instance.IsTimeTimer = true;
		
		//ウィンドウ消去
		m_BuyEndWindow.SetActive(false);
	}
	
	/// <summary>
	/// Enables the back button and marks the window as open.
	/// </summary>
	private void OnEndShowAnimation()
	{
		m_TouchBackButton.SetActive(true);
		
		mState = State.Open;
	}
	
	/// <summary>
	/// Hides the in-game buttons, camera icon, target GUI and possibly the virtual pad, covers the
	/// screen against touches, starts the open button animation, fills the window, then marks it
	/// open.
	/// </summary>
	private void startLureEquipButtonOpenAnimation()
	{
		//ボタン類を隠す(左下メニュー、黒い丸ボタン等)		
		for (int i = 0; i < m_HideEquipButtonPress.Length; i++ )
		{
			if ( m_HideEquipButtonPress[ i ] ) m_HideEquipButtonPress[ i ].SetActive(false);
		}

		// カメラボタンを非表示にする
		Singleton<InGameGUIManager>.Instance.m_CommonGUI.IsCameraIconDisplay = false;

		//照準、中止、ゲームステータス表示ボタン類を隠す
		if( !Singleton<StageCameraManager>.Instance.IsFullScreen )
		{
			// The element hidden depends on the screen mode now; OnEndHideAnimation makes the same
			// choice when restoring.
			m_HideButton[ 0 ].SetActive( false );
		}
		else
		{
			m_HideButton[ 1 ].SetActive( false );
		}
		
		Singleton<InGameGUIManager>.Instance.TargetGUIActive( false );

		// The virtual pad is hidden only while the boat GUI is active, and OnEndHideAnimation
		// restores it under the same test.
		if(m_BoatGUI.activeSelf)
		{
			Singleton<VirtualPad>.Instance.gameObject.SetActive(false);
		}
		
		Singleton<VirtualPad>.Instance.setInitAnalogKeyPoint();
		
		//カバーを追加
		m_TouchCover.SetActive(true);
		
		//OpenButtonのアニメーションを開始
		FallBouncingAnimation fpa_script = m_OpenButton.GetComponent<FallBouncingAnimation>();
		AutoScalePosition asp_script = m_OpenButton.GetComponent<AutoScalePosition>();
		if( fpa_script && asp_script )
		{
			fpa_script.StartAnimation( asp_script.Scale );
		}

		m_ParentObject.SetActive(true);
		
		for( int i = 0; i < m_LureLvText.Length; ++i )
		{
			if(m_LureNumText[ i ])
			{
				m_LureNumText[ i ].GetComponent<UnityEngine.UI.Text>().text = Singleton<GameManager>.Instance.PlayerData.getLureOwned_String( Singleton_Data<LureSegmentManager>.Instance.Get_DisplayNumber( i ) ).ToString();
			}
		}
		
		int current_lure_num = (int)Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		
		// Strengthening purchase button shows only for a lure that is not infinite and has an
		// owned count of 0.
		if( m_LureStrangeButton )
		{
			//ルアー強化購入ボタンの表示
			m_LureStrangeButton.gameObject.SetActive(!( ( Singleton<DefineTable>.Instance.LureParame.Common_InfiniteLureFlag[current_lure_num] )||
			                                           ( Singleton<GameManager>.Instance.PlayerData.getLureOwned( current_lure_num ) != 0 ) ));
		}
		
		//ルアーの情報初期化
		EquipWindowSetUp();

		// The window counts as open as soon as setup ends.
		OnEndShowAnimation();
	}
	
	/// <summary>
	/// Reverses startLureEquipButtonOpenAnimation: shows the hidden buttons, target GUI, camera
	/// icon and virtual pad again, removes the touch cover, sets Close and hides the window
	/// contents.
	/// </summary>
	private void OnEndHideAnimation()
	{
		//ボタン類を隠す(左下メニュー、黒い丸ボタン等)		
		for (int i = 0; i < m_HideEquipButtonPress.Length; i++ )
		{
			if ( m_HideEquipButtonPress[ i ] ) m_HideEquipButtonPress[ i ].SetActive(true);
		}

		Singleton<InGameGUIManager>.Instance.TargetGUIActive( true );

		//照準、中止、ゲームステータス表示ボタン類を出す
		if( !Singleton<StageCameraManager>.Instance.IsFullScreen )
		{
			// Chooses the element by the screen mode at close time.
			m_HideButton[ 0 ].SetActive( true );
		}
		else
		{
			m_HideButton[ 1 ].SetActive( true );
		}
		
		// カメラボタンを表示に戻す
		Singleton<InGameGUIManager>.Instance.m_CommonGUI.IsCameraIconDisplay = true;

		if(m_BoatGUI.activeSelf)
		{
			Singleton<VirtualPad>.Instance.gameObject.SetActive(true);	
		}
		
		//カバーを削除
		m_TouchCover.SetActive(false);
		
		mState = State.Close;
		
		// In the tutorial the whole window object is also deactivated.
		if( Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial )
		{
			gameObject.SetActive(false);
		}
		
		m_ParentObject.SetActive(false);
	}
	
	/// <summary>
	/// Flips the equip GUI flag on CommonGUI each call.
	/// </summary>
	private void PressedEquipButton()
	{
		mCommonGUI.IsLureEquipGUI = !mCommonGUI.IsLureEquipGUI;
	}
	
	/// <summary>
	/// Returns from the coin shortage window to the buy window.
	/// </summary>
	private void closeCoinShortageWindow()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		
		m_BuyActiveWindow.SetActive(true);
		
		m_BuyCoinshortWindow.SetActive(false);
	}
	
	/// <summary>
	/// Pauses the stage timer, opens the buy dialog for the equipped lure and records it in
	/// mReleaseIndex for reselection after the end dialog closes.
	/// </summary>
	private void OpenBuyDialog()
	{
		int lure_index = ( int ) Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;

		int lure_lv = Singleton<GameManager>.Instance.PlayerData.getLureLv(lure_index);
		
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		
		Singleton<StageFlow>.Instance.IsTimeTimer = false;
		
		m_BuyActiveWindow.GetComponent<LureStrengtheningDialogGUI>().OpenLureBuyDialogGUI( lure_index  );
		
		// Read again from the equipped lure, the same value that was passed to the dialog.
		mReleaseIndex = ( int ) Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;

	}
	
	/// <summary>
	/// Pauses the stage timer and opens the strengthening dialog for the equipped lure, or its max
	/// version when the lure is already strong enough.
	/// </summary>
	private void OpenStrengtheningDialog()
	{
		Singleton<StageFlow>.Instance.IsTimeTimer = false;
		
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		
		int lure_index = ( int ) Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		
		int lure_lv = Singleton<GameManager>.Instance.PlayerData.getLureLv(lure_index);
		
		// At level 10 or above the max dialog opens and mReleaseIndex keeps its previous value.
		if( lure_lv >= 10 )
		{
			m_BuyActiveWindow.GetComponent<LureStrengtheningDialogGUI>().OpenLureStrengtheningDialogMaxGUI( lure_index );
		}
		else
		{
			m_BuyActiveWindow.GetComponent<LureStrengtheningDialogGUI>().OpenLureStrengtheningDialogGUI( lure_index  );
		
			mReleaseIndex = ( int ) Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		}
	}

	/// <summary>
	/// Writes the equipped lure's name, description file, appeal and hook values, and sets the
	/// purchase and return buttons by whether the lure is infinite or owned.
	/// </summary>
	public void ChangeText()
	{
		//ルアーのイコール設定
		int current_lure_num = ( int ) Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure;
		
		//UI表示
		if( m_LureName )
		{
			m_LureName.LoadText( current_lure_num );
		}
		
		int courseType = ( int ) Singleton<GameManager>.Instance.getCourseType();

		//ルアーの説明文
		LureAction.LureShapeStatus LureShape = Singleton<DefineTable>.Instance.LureParame.GetLureShapeStatus(Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure);

		string hightext = "";
		
		// Big lures use a course-specific description: lure 3 on course type 1 loads
		// "common/beit_description_03_hr01", any other shape loads "common/beit_description_03".
		if (LureShape == LureAction.LureShapeStatus.Big)
		{
			hightext ="_hr" + courseType.ToString("D2");
		}
		
		if( m_LureDescriptionText )
		{
			m_LureDescriptionText.setTextFileName( "common/beit_description_" + current_lure_num.ToString( "D2" ) + hightext, 0 );
		}

		int lure_lv = Singleton<GameManager>.Instance.PlayerData.getLureLv(current_lure_num);
		//ルアーのアピール値
		if(m_LureAppeal_en)
		{
			Text Lure_Text = m_LureAppeal_en;

			// Appeal is (power level minus 1) over the max at 1, times 100; a power level of 3
			// with a max of 2 gives (3-1)/2*100 = 100, shown as "100" by the "f0" format.
			float temp_lure_distance = (Singleton<PlayerManager>.Instance.LureInfoData.GetPowerLevel(current_lure_num, lure_lv) - 1) / ( Singleton<DefineTable>.Instance.LureParame.StrengtheningLimitPower_Max( 1 ) ) * 100;
			
			string temp_string = temp_lure_distance.ToString("f0");
			
			m_LureAppeal.text = temp_string;
			Lure_Text.text = temp_string;

		}

		
		//ルアーのフック力
		if(m_LureHookStrange_en)
		{		
			// Hook is the hook level over the max at 1, times 100, formatted with no decimals and
			// written to both labels.
			string temp_string = (Singleton<PlayerManager>.Instance.LureInfoData.GetHookLevel(current_lure_num, lure_lv) / (Singleton<DefineTable>.Instance.LureParame.StrengtheningLimitHook_Max(1))*100).ToString("f0");

			m_LureHookStrange.text = temp_string;

			Text Lure_Text = m_LureHookStrange_en;
			Lure_Text.text = temp_string;
		}
		if( m_LureStrangeButton )
		{
			//ルアー強化購入ボタンの表示
			m_LureStrangeButton.gameObject.SetActive(!( ( Singleton<DefineTable>.Instance.LureParame.Common_InfiniteLureFlag[current_lure_num] )|| 
			                                           ( Singleton<GameManager>.Instance.PlayerData.getLureOwned( current_lure_num ) != 0 ) ));
		}
		
		// Return buttons show in the opposite case to the purchase button: when the lure is
		// infinite or owned.
		for (int i = 0; i < m_ReturnButton.Length; i++)
		{
			m_ReturnButton[i].SetActive(( Singleton<DefineTable>.Instance.LureParame.Common_InfiniteLureFlag[current_lure_num] ) ||
			                            ( Singleton<GameManager>.Instance.PlayerData.getLureOwned(current_lure_num) != 0 ));
		}
	}
}
