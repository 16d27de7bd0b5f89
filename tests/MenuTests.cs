/*
 * Drives the booted menu through host commands and checks screen visibility, camera and time-scale
 * switching, interstitial and rewarded-ad rotation, promotion links and the objects kept across
 * scene loads. Each test issues commands through Run, then reads objects by path with Find and
 * Get, or filters the lines Run returns. Several checks match printed wording by prefix, suffix or
 * substring, so changing the game's log or output text breaks them.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest {

	[Fact]
	public void ScreensOpenAndCloseAndMenuModeFreezesTime () {
		// Taken once before any tap, so every later camera check reads the same controller
		// instance.
		var screens = Get<GameScreensController> ("UI");
		// Run clears the printed list first, so this only sees lines from ShowPauseWindow, not
		// from the boot.
		Assert.Contains ("shows an interstitial", Run ("tap ShowPauseWindow"));
		Assert.True (Find ("Pause").activeSelf);
		Run ("tap HidePauseWindow");
		Assert.False (Find ("Pause").activeSelf);
		Run ("tap ShowMenu");
		Assert.True (Find ("Settings").activeSelf && screens.menuCamera.enabled);
		Assert.False (screens.gameUICamera.enabled);
		// Menu mode is expected to stop time completely; HideMenu must put the scale back to
		// exactly 1.
		Assert.Equal (0f, Time.timeScale);
		Run ("tap HideMenu");
		Assert.False (Find ("Settings").activeSelf || screens.menuCamera.enabled);
		Assert.True (screens.gameUICamera.enabled);
		Assert.Equal (1f, Time.timeScale);
		Run ("tap ShowOtionsPressed");
		Assert.True (Find ("Settings").activeSelf);
		Run ("tap CloseOptionsScreenPressed", "tap ShowNamingScreen");
		Assert.False (Find ("Settings").activeSelf);
		Assert.True (Find ("Naming").activeSelf);
		Run ("tap HideNamingScreen", "post ShowWaitingScreen");
		Assert.False (Find ("Naming").activeSelf);
		Assert.True (Find ("BlackOut").activeSelf);
		Run ("post HideWaitingScreen", "tap EnableFadeScreenTransparent");
		// The transparent fade shows the Fade object but with its alpha tween switched off.
		Assert.False (Find ("BlackOut").activeSelf || Get<TweenAlpha> ("Fade").enabled);
		Assert.True (Find ("Fade").activeSelf);
		// The race scene is loaded in the middle of the command list, so the tutorial and result
		// taps act on that scene's screens.
		Run ("tap DisableFadeScreen", "load Asphalt2", "tap ShowTutorial", "tap ShowResultScreen");
		Assert.False (Find ("Fade").activeSelf || Find ("RaceUI").activeSelf);
		Assert.True (Find ("Tutorial").activeSelf && Find ("Results").activeSelf);
		Run ("tap HideTutorial", "tap HideResultScreen");
		Assert.False (Find ("Tutorial").activeSelf || Find ("Results").activeSelf);
	}

	[Fact]
	public void TheRaceFindsItsCameraAndMovesItsHudUnderTheUi () {
		Run ("load Asphalt2");
		// Reads the non-public field by name through reflection, so renaming gameCamera breaks
		// this test at run time rather than at compile time.
		FieldInfo camera = typeof (GameScreensController).GetField ("gameCamera", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Same (Get<Camera> ("Camera"), camera.GetValue (Get<GameScreensController> ("UI")));
		// Same compares references: the HUD's transform must be reparented under the persistent UI
		// transform.
		Assert.Same (Find ("UI").transform, Find ("HUD").transform.parent);
	}

	[Fact]
	public void InterstitialsRotateOverTheNetworksBySavedCounter () {
		string printed = Run ("tap ShowPauseWindow", "tap ShowResultScreen", "tap ShowPauseWindow", "tap ShowResultScreen", "tap ShowPauseWindow", "tap ShowPauseWindow");
		// Keeps lines ending in "shows an interstitial" and takes the first space-separated word
		// as the network, so each network must print a one-word name first.
		string[] shown = printed.Split ('\n').Where (line => line.EndsWith ("shows an interstitial")).Select (line => line.Split (' ')[0]).ToArray ();
		// Not a plain three-step cycle: after six shows the order pins the game's exact pick rule,
		// and the saved INTAd counter must end at 1.
		Assert.Equal (new[] { "AppLovin", "AdMob", "Unity", "AdMob", "Unity", "AppLovin" }, shown);
		Assert.Equal (1, PlayerPrefs.GetInt ("INTAd", -1));
	}

	[Fact]
	public void RewardedVideosRotateOverTheReadyNetworksAndRewardTheCaller () {
		// The rewards are loaded before any tap; the closing wait of 0.02 s gives delayed reward
		// callbacks a frame to run.
		string printed = Run ("call Ads MyAds.LoadAllRewards", "tap RewardedVideo", "tap RewardedVideo", "tap RewardedVideo", "wait 0.02");
		string[] shown = printed.Split ('\n').Where (line => line.Contains (" shows ")).ToArray ();
		Assert.Equal (new[] { "Unity Ads shows rewardedVideo", "AppLovin shows a rewarded video", "AdMob shows a rewarded video" }, shown);
		Assert.Equal (3, printed.Split ('\n').Count (line => line == "log: Reward given to RewardedVideo"));
		Assert.Equal ("Loading...", Get<UnityEngine.UI.Text> ("AdLoading").text);
		// A fourth tap, after the three networks have each shown once, must show nothing and leave
		// the button state and label text exactly as set.
		Assert.DoesNotContain (" shows ", Run ("set RewardedVideo Button.enabled true", "set AdLoading Text.text Watch", "tap RewardedVideo", "wait 0.02"));
		Assert.True (Get<UnityEngine.UI.Button> ("RewardedVideo").enabled);
		Assert.Equal ("Watch", Get<UnityEngine.UI.Text> ("AdLoading").text);
	}

	[Fact]
	public void AppLovinAdsPauseAndResumeTimeAndSound () {
		// Both open/close pairs run in one test, so each close event must undo the pause that its
		// own open event set.
		foreach (string[] pair in new[] { new[] { "DISPLAYEDINTER", "HIDDENINTER" }, new[] { "VIDEOBEGAN", "VIDEOSTOPPED" } }) {
			Run ("send Ads onAppLovinEventReceived " + pair[0]);
			Assert.Equal (0f, Time.timeScale);
			Assert.True (AudioListener.pause);
			Run ("send Ads onAppLovinEventReceived " + pair[1]);
			Assert.Equal (1f, Time.timeScale);
			Assert.False (AudioListener.pause);
		}
	}

	[Fact]
	public void PromotionOpensStorePagesAndPulsesThePicture () {
		string printed = Run ("tap Bus_Parking", "tap Car_Parking", "tap FormulaRacing", "tap RallyOffRoad", "tap SpaceRace", "tap RealDrDriver");
		foreach (string game in new[] { "busparking", "carparking", "formularacing", "rallyoffroad", "spacerace", "driverparking" }) {
			// Each of the six promotion buttons must print an open line for its own store page.
			Assert.Contains ("open https://play.google.com/store/apps/details?id=com.example." + game + "game", printed);
		}
		Run ("wait 1");
		// The narrow ranges pin the pulse's x scale at one and two seconds; z must stay exactly 1.
		Assert.InRange (Find ("Pic").transform.localScale.x, 10f, 10.1f);
		Run ("wait 1");
		Assert.InRange (Find ("Pic").transform.localScale.x, 75.6f, 75.75f);
		Assert.Equal (1f, Find ("Pic").transform.localScale.z);
		Run ("tap Cancel");
		Assert.False (Find ("CrossPromotion").activeSelf);
	}

	[Fact]
	public void FirstCopiesOutliveSceneLoadsAndLaterCopiesAreDestroyed () {
		string[] names = { "CommonObjects", "UI", "Music", "Persistent", "Default Notification Center" };
		GameObject[] first = names.Select (Find).ToArray ();
		// The boot log must carry a CheckID error that names the first CommonObjects' instance ID.
		Assert.Contains ("error: CheckID " + first[0].GetInstanceID (), booted);
		Assert.DoesNotContain ("CheckID", Run ("load Store", "load MainMenu", "load Store", "load MainMenu"));
		// The Unity-style bool and == used here make a destroyed object false, so each first copy
		// must still be live and be what Find returns by name.
		Assert.All (first, o => Assert.True (o && o == Find (o.name)));
		foreach (GameObject o in first) {
			Object.DestroyImmediate (o);
		}
		// After DestroyImmediate, a lookup by name must find nothing, so no second copy survived
		// anywhere.
		Assert.All (names, name => Assert.Null (Find (name)));
	}

	[Fact]
	public void PlayLoadsTheStoreAndRateOpensTheGamesPage () {
		string printed = Run ("tap Play");
		// The label changes as soon as Play is tapped; the store scene load shows up as the
		// printed "scene Store" line.
		Assert.Equal ("LOADING", Get<UILabel> ("LoadingLabel").text);
		Assert.Contains ("scene Store", printed);
		Assert.Contains ("open https://play.google.com/store/apps/details?id=com.example.racinggame", Run ("tap Rate"));
		bool raised = false;
		// Subscribes straight to the controller's event, then calls the handler through the host,
		// to show that the handler raises the event.
		Get<GameScreensController> ("UI").playButtonPressed += () => raised = true;
		Run ("call UI GameScreensController.MMPlayButtonPressed");
		Assert.True (raised);
	}
}
