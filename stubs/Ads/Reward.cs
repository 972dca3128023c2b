// Stand-in for the Google Mobile Ads plug-in's Reward (namespace GoogleMobileAds.Api): the arguments of a
// rewarded ad's reward event, which never comes here.
using System;

namespace GoogleMobileAds.Api
{
	public class Reward : EventArgs
	{
	}
}
