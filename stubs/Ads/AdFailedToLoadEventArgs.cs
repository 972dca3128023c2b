// Stand-in for the Google Mobile Ads plug-in's AdFailedToLoadEventArgs (namespace GoogleMobileAds.Api):
// the arguments of an ad's failed-to-load event, with the reason (the stand-in's ads always load).
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}
}
