// Stand-in for the AppLovin SDK: shows nothing. A load makes the rewarded video ready, a show uses
// it up, and each show sends the listener object's onAppLovinEventReceived the events that the
// ad raises, from display to hide.
using UnityEngine;

public static class AppLovin {
	static string listener;
	static bool incentReady;

	internal static void Reset () {
		listener = null;
		incentReady = false;
	}

	public static void SetUnityAdListener (string gameObjectName) { listener = gameObjectName; }
	public static void LoadRewardedInterstitial () { incentReady = true; }
	public static bool IsIncentInterstitialReady () { return incentReady; }

	public static void ShowRewardedInterstitial () {
		incentReady = false;
		Show ("a rewarded video", "VIDEOBEGAN", "REWARDAPPROVEDINFO|10|coins", "VIDEOSTOPPED");
	}

	public static void ShowInterstitial () { Show ("an interstitial", "DISPLAYEDINTER", "HIDDENINTER"); }

	static void Show (string ad, params string[] events) {
		Engine.Output ("AppLovin shows " + ad);
		GameObject target = listener == null ? null : GameObject.Find (listener);
		foreach (string e in events) {
			target?.SendMessage ("onAppLovinEventReceived", e);
		}
	}
}
