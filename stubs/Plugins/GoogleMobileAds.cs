// Stand-in for the Google Mobile Ads SDK (plug-in), written for this game's scripts: it shows no ads and only logs.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public void Hide()
		{
			Debug.Log("GoogleMobileAds: banner hidden");
		}
	}

	public class InterstitialAd
	{
	}

	public class AdFailedToLoadEventArgs : System.EventArgs
	{
		public string Message { get; }
	}
}
