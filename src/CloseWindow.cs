/*
 * Plays the button sound, then hides this object on PushClose.
 */
using UnityEngine;

public class CloseWindow : MonoBehaviour {

	void PushClose()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		this.gameObject.SetActive(false);
	}
}
