// Stand-in for the game's AdMob rectangle (medium rectangle) ad plug-in manager: no rectangle is ever
// ready, and show/hide show nothing.
using UnityEngine;

public class AdmobRectangleManager
{
	private static readonly AdmobRectangleManager sInstance = new AdmobRectangleManager();

	public static AdmobRectangleManager Instance
	{
		get { return sInstance; }
	}

	public bool IsRectangleReady()
	{
		return false;
	}

	public void show()
	{
		Debug.Log("[Ads] AdMob rectangle show: nothing to show (stand-in)");
	}

	public void hide()
	{
		Debug.Log("[Ads] AdMob rectangle hide (stand-in)");
	}
}
