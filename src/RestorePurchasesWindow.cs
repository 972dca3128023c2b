/*
 * Confirmation window for restoring purchases. Open shows it with OK, Cancel and the confirm text,
 * OK asks PurchaseManager to start the restore, and Complete switches to the tap-next button and
 * the completion text.
 */
using UnityEngine;

public class RestorePurchasesWindow : MonoBehaviour {

	[SerializeField] tk2dTextMesh textMesh;
	
	[SerializeField] GameObject okButton;
	[SerializeField] GameObject cancelButton;
	[SerializeField] GameObject tapNextButton;
	
	[SerializeField] GameObject confirmText;
	[SerializeField] GameObject completeText;

	public void Open() {
		gameObject.SetActive(true);

		okButton.SetActive(true);
		cancelButton.SetActive(true);
		tapNextButton.SetActive(false);

		confirmText.SetActive(true);
		completeText.SetActive(false);
	}

	public void Close() {

		gameObject.SetActive(false);
	}

	public void OK() {

		PurchaseManager.Instance.StartRestore();

	}

	/// <summary>
	/// Only changes which children are shown; the window stays active until Close.
	/// </summary>
	public void Complete() {
		Singleton<DebugManager>.Instance.DebugLog("Complete Display");

		okButton.SetActive(false);
		cancelButton.SetActive(false);
		tapNextButton.SetActive(true);

		confirmText.SetActive(false);
		completeText.SetActive(true);
	}

	public void Cancel() {

	}

}
