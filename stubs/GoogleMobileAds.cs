// Stand-in for the Google Mobile Ads plug-in, not the plug-in itself: there is no network, an ad
// loads at once and showing it writes one line to standard error.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd (string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			loaded = true;
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Destroy () {
			loaded = false;
		}

		public void Show () {
			Console.Error.WriteLine ("Interstitial " + adUnitId + " shown");
		}
	}
}
