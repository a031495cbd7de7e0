// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api). There is no ad network: a
// requested interstitial is loaded at once, and showing it prints "ad shown".
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd (string adUnitId)
		{
		}

		public void LoadAd (AdRequest request) => loaded = true;

		public bool IsLoaded () => loaded;

		public void Show () => Console.WriteLine ("ad shown");
	}
}
