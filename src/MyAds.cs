/*
 * Shows ads from Unity Ads, AppLovin and two AdMob components in a fixed rotation, and sends
 * "AdsSuccess" to a caller object when a rewarded ad pays out. The rotation position for each ad
 * kind is kept in PlayerPrefs, so it carries over between calls and sessions. RewardedVideos
 * stores the caller in RewardCaller, which all three reward paths use: Update polling the AdMob
 * flag, the Unity Ads result callback, and AppLovin event strings. RewardedVideos must therefore
 * run before any reward can arrive. AppLovin events also pause and resume game time and audio.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GoogleMobileAds;
using GoogleMobileAds.Api;

using System;
public class MyAds : MonoBehaviour {
	public GoogleAdMobTab AdmobRew;
	public AndroidAdMobBannerInterstitial ADM;


	private GameObject RewardCaller;
	private string AdText;

	public Text AdLoading;




	void Start () {
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
	}
	void Update () {
		AdmobCallBack ();
	}

	public void Interstitials()
	{
		int step = PlayerPrefs.GetInt ("INTAd", 0);
		// The step advances before it is used, so a fresh install starts at step 1. The five-step
		// cycle is Unity, AppLovin, ADM, Unity, ADM; for example, a stored 4 becomes 0 and shows
		// Unity Ads.
		step= (step+1) % 5;
		PlayerPrefs.SetInt ("INTAd",step);
		switch (step) {
		case 0: 	Advertisement.Show ();break;
		case 1:		AppLovin.ShowInterstitial();break;
		case 2:		ADM.ShowBanner();break;
		case 3:		Advertisement.Show ();break;
		case 4:		ADM.ShowBanner();break;
		}

	}



	public void LoadAllRewards()
	{
		// Passes this object's name as the AppLovin listener, then asks each network to preload a
		// rewarded ad.
		AppLovin.SetUnityAdListener (gameObject.name);
		AppLovin.LoadRewardedInterstitial ();

		AdmobRew.LoadRewardedVideoAd ();

		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
	}

	public bool CheckAvailability()
	{
		// True if any one network is ready, which says nothing about which network RewardedVideos
		// will reach first.
		if (AdmobRew.HasRewardedVideoAd () || Advertisement.IsReady ("rewardedVideo") || AppLovin.IsIncentInterstitialReady ()) {
			return true;
		} else {
			return false;
		}
	}
	public void RewardedVideos(GameObject RC)
	{
		// The text is saved so it can be restored if no ad is found; when an ad is shown, the
		// button is not re-enabled here.
		if (AdLoading) {
			AdLoading.transform.parent.GetComponent<Button> ().enabled = false;
			AdText = AdLoading.text;
			AdLoading.text = "Loading...";
		}
		RewardCaller = RC;
		bool watching = true;
		int TimesTaken = 0;
		while (watching) {
			// RewAd is a counter separate from INTAd.
			int step = PlayerPrefs.GetInt ("RewAd", 0);
			step = (step + 1) % 5;
			PlayerPrefs.SetInt ("RewAd", step);
			// Only steps 0 to 2 try a network. Steps 3 and 4 neither show an ad nor count a miss,
			// so the loop just moves on. Five misses in a row end the loop with no ad shown, and give
			// the button back.
			switch (step) {
			case 0: 	{if (AdmobRew.HasRewardedVideoAd ())
					{TimesTaken = 0;watching=false;
						AdmobRew.ShowRewardedVideoAd ();
					} else {TimesTaken++;}
				
				
				break;}
			case 1: 	{if (Advertisement.IsReady ("rewardedVideo")) {
						TimesTaken = 0;watching=false;
						var options = new ShowOptions{ resultCallback = HandleShowResult ,};
						Advertisement.Show ("rewardedVideo", options);
					} else {TimesTaken++;}
				
				break;}
			case 2: 	{if (AppLovin.IsIncentInterstitialReady ()) {
						TimesTaken = 0;
					watching=false;
						AppLovin.ShowRewardedInterstitial ();
					} else {TimesTaken++;}
					
					break;}
			}
			// Example: with RewAd at 4 and nothing ready, steps 0 to 2 give three misses, 3 and 4
			// pass, and 0 and 1 reach five, leaving RewAd at 1.
			if(TimesTaken>=5){TimesTaken=0;watching=false;
				if (AdLoading) {
					AdLoading.transform.parent.GetComponent<Button> ().enabled = true;
					AdLoading.text = AdText;
				}
			}
		}



	}

	private void AdmobCallBack()
	{
		if (AdmobRew.RewardUser) {
			// Clearing the flag before SendMessage means each reward from AdmobRew is delivered
			// once.
			AdmobRew.RewardUser = false;
			RewardCaller.SendMessage ("AdsSuccess");
		}
	}

	void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("Ad Finished. Rewarding player...");
			// Only a finished view rewards; skipped or failed views are only logged.
			RewardCaller.SendMessage ("AdsSuccess");
			break;
		case ShowResult.Skipped:
			Debug.Log ("Ad Skipped");
			break;
		case ShowResult.Failed:
			Debug.Log ("Ad failed");
			break;
		}
	}



	public void onAppLovinEventReceived(string ev)
	{
		Debug.Log(ev);
		if (ev.Contains("REWARDAPPROVEDINFO")) {
			char[] charSeparators = new char[] {'|'};
			string[] result;
			result = ev.Split(charSeparators);
			// Needs at least three '|'-separated fields, and field 1 must parse as a double, or an
			// exception occurs before the reward is sent.
			double amount=double.Parse( result[1] );
			string name = result[2];
			RewardCaller.SendMessage ("AdsSuccess");
		}


		// Exact matches: time and audio stop while an interstitial or video is up and resume when
		// it is hidden or stopped.
		if( String.Equals( ev, "DISPLAYEDINTER" ) )
		{
			Time.timeScale=0;
			AudioListener.pause=true;
		}
		else if( String.Equals( ev, "VIDEOBEGAN" ) )
		{
			Time.timeScale=0;
			AudioListener.pause=true;
		}
		else if( String.Equals( ev, "HIDDENINTER" ) )
		{
			Time.timeScale=1;
			AudioListener.pause=false;
		}
		else if( String.Equals( ev, "VIDEOSTOPPED" ) )
		{
			Time.timeScale=1;
			AudioListener.pause=false;
		}
		else if( String.Equals( ev, "LOADEDINTER" ) )
		{
		}
		else if( String.Equals( ev, "LOADFAILED" ) )
		{
		}


	}

}
