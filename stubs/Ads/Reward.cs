// Stand-in for the Google Mobile Ads plug-in's Reward (namespace GoogleMobileAds.Api): the arguments of a
// rewarded ad's reward event. The game reads nothing from them.
using System;

namespace GoogleMobileAds.Api
{
	public class Reward : EventArgs
	{
	}
}
