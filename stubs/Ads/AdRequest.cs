// Stand-in for the Google Mobile Ads plug-in's AdRequest (namespace GoogleMobileAds.Api): an ad request,
// made with AdRequest.Builder; it carries nothing, as the stand-in fetches no ad.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
