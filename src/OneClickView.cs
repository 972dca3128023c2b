/*
 * Holds a target URL and a click sprite. OpenURL picks a platform name ("iphone", "android", else
 * "ipad") and a language suffix ("_jp" for Japanese, else "_en").
 */
using UnityEngine;

public class OneClickView : MonoBehaviour {

	[SerializeField] string targetURL;
	[SerializeField] tk2dSprite clickSprite;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenURL() {
		string terminal;
		
		switch(Application.platform) {
		case RuntimePlatform.IPhonePlayer:
			terminal = "iphone";
			break;
		case RuntimePlatform.Android:
			terminal = "android";
			break;
		default:
			terminal = "ipad";
			break;
		}
		
		string language = "_en";
		switch (LanguageManager.Instance.inLanguage)
		{
		case SystemLanguage.Japanese:
			language = "_jp";
			break;
		}
		
		return;
	}
}
