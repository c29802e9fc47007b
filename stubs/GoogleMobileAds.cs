// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad service is reached; each
// ad prints the line of what it would show.
using System;

namespace GoogleMobileAds.Api {

	public enum AdPosition { Top, Bottom }

	public class BannerView {
		readonly AdPosition Position;

		public BannerView (AdPosition Position)
		{
			this.Position = Position;
		}

		public void Show ()
		{
			Console.WriteLine ("ad: banner at " + Position);
		}
	}

	public class InterstitialAd {
		public void Show ()
		{
			Console.WriteLine ("ad: interstitial");
		}
	}

	public class RewardedAd {
		public void Show ()
		{
			Console.WriteLine ("ad: rewarded video");
		}
	}
}
