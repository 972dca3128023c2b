// Stand-in for the Google Mobile Ads plug-in's AdFailedToLoadEventArgs (namespace GoogleMobileAds.Api):
// the arguments of an ad's failed-to-load event, with the reason.
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}
}
