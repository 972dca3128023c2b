/*
 * Lure button that takes its index from the digits in its GameObject name. When pressed and not
 * locked by IsSpecificLook, it opens the strengthening dialog for that lure.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class PushReleaseLure : MonoBehaviour {

	[Header("購入ウインドウ")]
	[SerializeField]
	LureStrengtheningDialogGUI	m_PurchaseWindowGUI;

	[Header("ルアーのウインドウ")]
	[SerializeField]
	EquipWindow	m_EquipWindow;

	bool	isLooked;

	/// <summary>
	/// 特定のルアーしだけ押せるようにするためのフラグ
	/// </summary>
	bool isSpecificLook;

	public bool IsSpecificLook
	{
		set { this.isSpecificLook = value; }
	}
	int	mIndex;

	// Use this for initialization
	void Awake () {
		isLooked = true;

		Regex regex = new Regex("[^0-9]");
		// Non-digits are stripped, so lure_12 gives 12; a name without digits makes int.Parse
		// throw.
		mIndex = int.Parse(regex.Replace(gameObject.name, string.Empty));
		mIndex = LureSegmentManager.Instance.Get_DisplayNumber(mIndex);
	}

	// Update is called once per frame
	void Update () {	
	}

	void PushButton(){
		if (isLooked && !this.isSpecificLook) {
			SoundManager.Instance.PlaySE ("seButton");
			StageFlow.Instance.IsTimeTimer = false;
			m_PurchaseWindowGUI.gameObject.SetActive (true);
			m_EquipWindow.ReleaseIndex = mIndex;
			m_PurchaseWindowGUI.OpenLureBuyDialogGUI( mIndex );
		}
	}
}
