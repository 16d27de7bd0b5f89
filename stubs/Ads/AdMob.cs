// Stand-in for the AdMob plug-ins: shows nothing. The rewarded video (GoogleAdMobTab) is ready
// after a load, and a show uses it up and marks the user to be rewarded; the interstitial
// (AndroidAdMobBannerInterstitial) only says that it shows. They sit in the namespaces that MyAds
// names in its usings.
using UnityEngine;

namespace GoogleMobileAds {

	public class GoogleAdMobTab : MonoBehaviour {
		public bool RewardUser;
		bool loaded;

		public void LoadRewardedVideoAd () { loaded = true; }
		public bool HasRewardedVideoAd () { return loaded; }

		public void ShowRewardedVideoAd () {
			loaded = false;
			Engine.Output ("AdMob shows a rewarded video");
			RewardUser = true;
		}
	}
}

namespace GoogleMobileAds.Api {

	public class AndroidAdMobBannerInterstitial : MonoBehaviour {
		public void ShowBanner () { Engine.Output ("AdMob shows an interstitial"); }
	}
}
