// Stand-in for the vibration plug-in's HandheldUtil: Vibrate writes the call to the log.
using UnityEngine;

public class HandheldUtil
{
	private static readonly HandheldUtil sInstance = new HandheldUtil();

	public static HandheldUtil Instance
	{
		get { return sInstance; }
	}

	public void Vibrate(long milliseconds)
	{
		Debug.Log("[Vibration] " + milliseconds + " ms");
	}
}
