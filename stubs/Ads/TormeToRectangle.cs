// Stand-in for the game's rectangle ad plug-in (the one with its own close button): it is never
// displayed here, so IsDisplay is false and the game shows its own close button; the object set with
// SetSendObject hears nothing from it.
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

	/// <summary>広告の閉じるボタンで methodName を送る相手（広告が出ないので送られない）</summary>
	public void SetSendObject(GameObject target, string methodName)
	{
		Debug.Log("[Ads] rectangle close callback " + methodName + ": no ad, not sent (stand-in)");
	}
}
