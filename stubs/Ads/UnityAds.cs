// Stand-in for the Unity Ads SDK: shows nothing. Initialize makes the "rewardedVideo" placement
// ready, a rewarded show uses it up and reports the video as watched to the end.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		internal static bool ready;

		public static void Initialize (string gameId) { ready = true; }
		public static bool IsReady (string placementId) { return ready && placementId == "rewardedVideo"; }
		public static void Show () { Engine.Output ("Unity Ads shows an interstitial"); }

		public static void Show (string placementId, ShowOptions options) {
			ready = false;
			Engine.Output ("Unity Ads shows " + placementId);
			options.resultCallback (ShowResult.Finished);
		}
	}
}
