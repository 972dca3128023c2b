// Stand-in for the game's rectangle ad plug-in (the one with its own close button): nothing is displayed
// here, so IsDisplay is false and the game shows its own close button; the rectangle counts as closed at
// once: on the next frame the object set with SetSendObject is sent its method, as the ad's close button does.
using UnityEngine;

public class TormeToRectangle
{
	private static readonly TormeToRectangle sInstance = new TormeToRectangle();

	public static TormeToRectangle Instance
	{
		get { return sInstance; }
	}

	public bool IsDisplay
	{
		get { return false; }
	}

	public void Display()
	{
		Debug.Log("[Ads] rectangle display: nothing to show (stand-in)");
	}

	/// <summary>広告の閉じるボタンで methodName を送る相手（何も出ないので次のフレームで送る）</summary>
	public void SetSendObject(GameObject target, string methodName)
	{
		Debug.Log("[Ads] rectangle: nothing shown, closes at once (stand-in)");
		EngineLoop.Post(() =>
		{
			if (target != null && !string.IsNullOrEmpty(methodName))
			{
				target.SendMessage(methodName);
			}
		});
	}
}
