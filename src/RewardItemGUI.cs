/*
 * Offers a reward-ad button and grants one random item out of ten. Update calls DisplayButton
 * every frame, so the button appears only while an ad is loaded and m_DisplayWindow is active in
 * the hierarchy. OnRewardAdsMove shows the ad; GetRewardItem picks the item, fills in its
 * localized name and icon, adds it to the player's data, saves and opens m_RewardWindow;
 * CloseWindow hides that window and rechecks the button.
 */
using UnityEngine;
using System;
using System.Collections.ObjectModel;
using Random = UnityEngine.Random;

/*******************************************************************************
 * @brief			リワード用のアイテムGUI
 *
 ******************************************************************************/
public class RewardItemGUI : MonoBehaviour
{
#region CONSTANT -----------------------------------------------------------
	/// <summary>
	/// アイテムの名前
	/// </summary>
	private const string IconName	= "item_icon";
	#endregion CONSTANT -------------------------------------------------------


#region READONLY -----------------------------------------------------------
	/// <summary>
	/// 言語名
	/// </summary>
	private readonly ReadOnlyCollection< string >	LanguageName	= Array.AsReadOnly ( new string[]{ "Text/jp/common/item_name_", "Text/en/common/item_name_" } );
#endregion READONLY --------------------------------------------------------


#region VARIABLE -----------------------------------------------------------
	[Header( "リワードのボタン" )]
	[SerializeField] 
	private tk2dSprite      m_RewardButton          = null;

	[Header( "リワードのウインドウ" )]
	[SerializeField] 
	private GameObject      m_RewardWindow          = null;

	[Header( "アイテムアイコン" )]
	[SerializeField] 
	private tk2dSprite		m_ItemIcon              = null;

	[SerializeField]
	[Header( "アイテムの名前" )]
	private UnityEngine.UI.Text		m_ItemName              = null;

	/// <summary>
	/// The reward button is shown only while this window is active in the hierarchy.
	/// </summary>
	[SerializeField]
	[Header( "表示するウインドウ" )]
	private GameObject		m_DisplayWindow         = null;


	#endregion VARIABLE -------------------------------------------------------

	#region METHOD -------------------------------------------------------------




	void Awake () 
	{
	}

	void OnEnable()
	{
	}

	private void Update()
	{
		// リワード用の広告を持っていたら
		DisplayButton();
	}


	/**
	 * @brief リワード広告へ行く
	 */
	void OnRewardAdsMove()
	{
		// Nothing happens when no ad has loaded.
		if( AdmobRewardManager.Instance.IsLode )
		{
			AdmobRewardManager.Instance.Show ( AdmobRewardManager.RewardState.ItemPresents );
		}
	}


	/**
	 * @brief 矩形ウインドウを閉じる
	 */
	void CloseWindow ()
	{
		SoundManager.Instance.PlaySE( "seButton" );
		m_RewardWindow.SetActive( false );
		DisplayButton();
	}


	public void GetRewardItem()
	{
		// Seeds Unity's global generator with milliseconds since midnight; e.g. 13:05:07.250 gives
		// 46800000 + 300000 + 7000 + 250 = 47107250. This reseeds Random for all other code using
		// it too.
		Random.InitState( DateTime.Now.Hour * 60 * 60 * 1000 + DateTime.Now.Minute * 60 * 1000 + DateTime.Now.Second * 1000 + DateTime.Now.Millisecond );
		// The int overload excludes the upper bound, so the result is 0 to 9.
		int	itemName	= Random.Range ( 0, 10 );
		// もしも10以上だったら９になるように修正
		if( itemName == 10 ) itemName	= 9;

		// 名前の設定
		string	itemTextPath = LanguageName[ LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? 0 : 1 ] + itemName.ToString( "D2" );
		// Index 0 is the Japanese path and 1 the English one for any other language; e.g. item 3
		// in English loads Text/en/common/item_name_03.
		TextAsset	item	= Resources.Load( itemTextPath ) as TextAsset;
		m_ItemName.text		= item.text;

		// アイテムアイコンの設定
		m_ItemIcon.SetSprite( IconName + itemName.ToString( "D2" ) );

		// The same number is used as the item index when adding one to the player's stock.
		GameManager.Instance.PlayerData.addItemPossessionNum( itemName, 1 );
		GameManager.Instance.Save();

		m_RewardWindow.SetActive( true );
		
	}

	/// <summary>
	/// ボタンを描くかを判定
	/// </summary>
	public void DisplayButton()
	{
		// m_RewardButton is checked before use, so an unassigned button only skips showing it.
		if( AdmobRewardManager.Instance.IsLode && m_RewardButton && m_DisplayWindow.activeInHierarchy )
		{
			m_RewardButton.gameObject.SetActive( true );
		}else{
			if( m_RewardButton )
			{
				m_RewardButton.gameObject.SetActive( false );
			}
		}
	}

	#endregion METHOD ----------------------------------------------------------

}
