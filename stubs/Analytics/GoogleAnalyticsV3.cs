// Stand-in for the Google Analytics plug-in's GoogleAnalyticsV3: each event is written to the log with
// Debug.Log; nothing is sent.
using UnityEngine;

public class GoogleAnalyticsV3
{
	public static readonly GoogleAnalyticsV3 instance = new GoogleAnalyticsV3();

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log("[Analytics] " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}
}
