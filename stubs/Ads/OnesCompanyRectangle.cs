// Stand-in for the game's in-house rectangle ad plug-in: Display shows nothing, so the ad counts as
// closed at once: on the next frame the object set with SetSendObject is sent its method, then forgotten.
using UnityEngine;

public class OnesCompanyRectangle
{
	private static readonly OnesCompanyRectangle sInstance = new OnesCompanyRectangle();

	private GameObject mTarget;
	private string mMethodName;

	public static OnesCompanyRectangle Instance
	{
		get { return sInstance; }
	}

	public void Display()
	{
		Debug.Log("[Ads] in-house rectangle display: nothing to show (stand-in), closes at once");
		EngineLoop.Post(Close);
	}

	/// <summary>閉じたときに methodName を送る相手</summary>
	public void SetSendObject(GameObject target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	private void Close()
	{
		GameObject target = mTarget;
		string methodName = mMethodName;
		mTarget = null;
		mMethodName = null;
		if (target != null && !string.IsNullOrEmpty(methodName))
		{
			target.SendMessage(methodName);
		}
	}
}
