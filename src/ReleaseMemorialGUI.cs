/*
 * Shows a gift window and grants its configured items while the remaining release time is under
 * mReceiptPeriod. openReleaseMemorialGUI checks that time, darkens the screen through OpenFilter,
 * adds every PresentItemData entry to the player's items, sets the saved flag and saves;
 * closeReleaseMemorialGUI hides the window again.
 */
using UnityEngine;
using System.Collections;

/*******************************************************************************
 * @brief : リリース記念ギフトを配布
 *
 ******************************************************************************/
public class ReleaseMemorialGUI : MonoBehaviour
{
	/// <summary>
	/// アイテム名
	/// </summary>
	public enum ItemName
	{
		/// <summary>
		/// The numeric value of each name is passed as the item index to addItemPossessionNum, so
		/// reordering these changes which item is granted.
		/// </summary>
		TargetSonar,
		Bait_Small,
		AppealUP,
		Bait_Middle,
		BigFishSonar,
		Bait_Big,
		XPUP,
		LineSavaer,
		StrongHook,
		RestoreEnergy
	}

	/// <summary>
	/// 貰うアイテムデータ
	/// </summary>
	[System.Serializable]
	public struct PresentItemData
	{
		public ItemName	itemName;
		public int		itemNum;
	}

	[SerializeField] GameObject			mFilter;		// フィルター
	[SerializeField] GameObject			mParent;		// ペアレント
	/// <summary>
	/// Compared with NCMBEventManager's RemainReleaseTime; the gift is shown only while that value
	/// is strictly smaller.
	/// </summary>
	[SerializeField] int				mReceiptPeriod;	// 受け取れる期間[sec]
	[SerializeField] PresentItemData[]	mPresentItemData;


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// フィルターを開く
	/// </summary>
	public void OpenFilter ()
	{
		Hashtable hashTable		= new Hashtable();
		// From and to are the same value, so every alpha UpdateFade receives is FilterAlphaRate
		// rather than a fade.
		hashTable.Add( "from",				Bass3Define.FilterAlphaRate );
		hashTable.Add( "to",				Bass3Define.FilterAlphaRate );
		hashTable.Add( "time",				0f );
		hashTable.Add( "ignoretimescale",	true );
		hashTable.Add( "oncompletetarget",	gameObject );
		hashTable.Add( "onupdate",			"UpdateFade" );
		hashTable.Add( "oncomplete",		"CompleteFadeOut" );
		iTween.ValueTo( gameObject, hashTable );
		mFilter.SetActive( true );
	}

	/// <summary>
	/// フィルターのフェードを行う
	/// </summary>
	/// <param name="alpha">フィルターのアルファ値</param>
	private void UpdateFade( float alpha )
	{
		// Called by name through the tween's onupdate entry, so renaming it stops the filter alpha
		// from being set.
		Color	color		= mFilter.GetComponent<Renderer>().material.color;
		// Alpha is taken from the value the tween passes in.
		color.a				= alpha;
		mFilter.GetComponent<Renderer>().material.color	= color;
	}

	/// <summary>
	/// フィルターを閉じる
	/// </summary>
	public void closeFilter ()
	{
		mFilter.SetActive( false );
	}


	public void openReleaseMemorialGUI()
	{
		int	restNum	= NCMBEventManager.Instance.RemainReleaseTime;

		if ( NCMBEventManager.Instance.RemainReleaseTime < mReceiptPeriod )
		{
			OpenFilter();
			mParent.SetActive( true );
					
			for ( int i = 0; i < mPresentItemData.Length; i++ )
			{
				int		setItemName	= (int)mPresentItemData[i].itemName;
				int		setItemNum	= mPresentItemData[i].itemNum;
				GameManager.Instance.PlayerData.addItemPossessionNum( setItemName, setItemNum );
			}


			GameManager.Instance.PlayerData.ReleaseMemorialFlag = true;
			GameManager.Instance.Save();
		}else{
			closeFilter();
			mParent.SetActive( false );
		}
	}

	/// <summary>
	/// リリース記念ギフト画面を閉じる
	/// </summary>
	public void closeReleaseMemorialGUI()
	{
		SoundManager.Instance.PlaySE( "seButton" );
		closeFilter();
		mParent.SetActive( false );
		// This GameManager flag is cleared only here, not when openReleaseMemorialGUI hides the
		// window in its else branch.
		GameManager.Instance.DrawReleaseMemorialFlag = false;
	}


	/// <summary>
	/// 受け取れる期間を取得
	/// </summary>
	public int ReceiptPeriod
	{
		get { return mReceiptPeriod; }
	}
}
