/*
 * Opens a web page at targetURL plus a platform name, a language suffix and ".html". For example,
 * Japanese on Android gives targetURL + "android_jp.html"; other platforms use "ipad" and other
 * languages "_en".
 */
using UnityEngine;

public class MoreGameView : MonoBehaviour {

	[SerializeField] string targetURL;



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
		
		Application.OpenURL(targetURL + terminal + language + ".html");

		return;
	}
}
