// Stand-in for the SocialConnector sharing plug-in: Share writes the call to the log; nothing is shared.
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url, string imagePath)
	{
		Debug.Log("[Share] text=" + text + " url=" + url + " image=" + imagePath);
	}
}
