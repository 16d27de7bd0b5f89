// The scenes that the game loads by name, built in code in place of Unity's scene files, with
// every object and scripted field that the scripts use. Art and sound are blank placeholders with
// names only.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;

static class Scenes {

	/// <summary>
	/// Engine.Load calls this while Engine.building is set, so objects made here get no Awake or
	/// OnEnable until the whole scene exists. By then, the previous scene's root objects that were
	/// not kept have already been removed.
	/// </summary>
	public static void Build (string scene) {
		switch (scene) {
		case "MainMenu":
			MainMenu ();
			break;
		case "Store":
			Store ();
			break;
		case "Asphalt2":
			Asphalt2 ();
			break;
		default:
			// An unknown name leaves only the objects that were kept from before the load.
			Debug.LogError ("There is no scene " + scene);
			break;
		}
	}

	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		var go = new GameObject (name);
		// A null parent, or a destroyed one that tests false, makes the new object a root.
		go.transform.parent = parent ? parent.transform : null;
		go.SetActive (active);
		return go;
	}

	static T Make<T> (string name, GameObject parent = null, bool active = true) where T : Component {
		return Make (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// The button sends function to target, with the button's own object as the argument. Host's
	/// tap finds a button by name only while it is shown, so an inactive button cannot be tapped.
	/// </summary>
	static GameObject Button (string name, GameObject parent, GameObject target, string function, bool active = true) {
		var button = Make<UIButtonMessage> (name, parent, active);
		button.target = target;
		button.functionName = function;
		return button.gameObject;
	}

	static void MainMenu () {
		GameObject common = Make ("CommonObjects");
		common.AddComponent<EternalCommonObjects> ();
		common.AddComponent<CheckID> ();
		Make ("Store", common);
		var pool = Make<ObjectPool> ("ObjectPool", common);
		// Prefabs: kept inactive, so only their clones run.
		GameObject respawn = Make ("RespawnEffect", pool.gameObject, false);
		respawn.AddComponent<RespawnEffect> ();
		var effect = respawn.AddComponent<PooledEffect> ();
		effect.emitters = new[] { respawn.AddComponent<ParticleEmitter> () };
		effect.audioSource = respawn.AddComponent<AudioSource> ();
		effect.audioSource.clip = new AudioClip ("respawn", 1);
		pool.objectPrefabs = new[] { Make<ParticleEmitter> ("SnowTrail", pool.gameObject, false).gameObject,
			Make<ParticleEmitter> ("SnowTap", pool.gameObject, false).gameObject, respawn };

		GameObject ui = Make ("UI");
		ui.AddComponent<EternalCommonUIObjects> ();
		var screens = ui.AddComponent<GameScreensController> ();
		screens.gameUICamera = Make<Camera> ("GameUICamera", ui);
		screens.menuCamera = Make<Camera> ("MenuCamera", ui);
		screens.menuCamera.enabled = false;
		screens.settingGO = Make ("Settings", ui, false);
		screens.resultsGO = Make ("Results", ui, false);
		screens.storeGO = Make ("StoreScreen", ui, false);
		screens.storeCoinsWarningWindowGO = Make ("CoinsWarning", ui, false);
		screens.coinsWindowGO = Make ("CoinsWindow", ui, false);
		screens.godModeScreenGO = Make ("GodMode", ui, false);
		screens.pauseScreenGO = Make ("Pause", ui, false);
		screens.loadingScreenGO = Make ("Loading", ui, false);
		screens.gameUIGO = Make ("RaceUI", ui, false);
		screens.namingGO = Make ("Naming", ui, false);
		screens.blackOutGO = Make ("BlackOut", ui, false);
		screens.fadeGO = Make ("Fade", ui, false);
		screens.fadeGO.AddComponent<GameFadeScreen> ();
		screens.fadeGO.AddComponent<TweenAlpha> ();
		screens.mainMenuGO = Make ("MainMenuScreen", ui);
		screens.LoadingT = Make<UILabel> ("LoadingLabel", screens.mainMenuGO);
		Button ("Play", screens.mainMenuGO, ui, "OpenStore");
		Button ("Rate", screens.mainMenuGO, ui, "Rate");
		// Each of these gets a button on UI named after the method it sends. For example, "tap
		// ShowPauseWindow" sends ShowPauseWindow to every component on UI.
		foreach (string method in new[] { "ShowPauseWindow", "HidePauseWindow", "ShowMenu", "HideMenu", "ShowOtionsPressed",
			"CloseOptionsScreenPressed", "ShowResultScreen", "HideResultScreen", "ShowTutorial", "HideTutorial",
			"ShowNamingScreen", "HideNamingScreen", "EnableFadeScreenTransparent", "DisableFadeScreen" }) {
			Button (method, ui, ui, method);
		}

		var ads = Make<MyAds> ("Ads", ui);
		ads.AdmobRew = ads.gameObject.AddComponent<GoogleAdMobTab> ();
		ads.ADM = ads.gameObject.AddComponent<AndroidAdMobBannerInterstitial> ();
		screens.Ads = ads;
		// A tap sends RewardedVideos to the Ads object. The RewardReceiver on this button only
		// logs when it receives AdsSuccess.
		GameObject reward = Button ("RewardedVideo", ui, ads.gameObject, "RewardedVideos");
		reward.AddComponent<UnityEngine.UI.Button> ();
		reward.AddComponent<RewardReceiver> ();
		ads.AdLoading = Make<Text> ("AdLoading", reward);

		var music = Make<AudioSource> ("Music");
		music.clip = new AudioClip ("music", 120);
		music.loop = true;
		music.gameObject.AddComponent<EternalMusicSource> ();
		Make<EternalObject> ("Persistent");

		var promotion = Make<CrossPromotion> ("CrossPromotion");
		promotion.Pic = Make ("Pic", promotion.gameObject);
		promotion.Pic.transform.localScale = new Vector3 (75.75f, 75.75f, 1);
		foreach (string link in new[] { "Bus_Parking", "Car_Parking", "FormulaRacing", "RallyOffRoad", "SpaceRace", "RealDrDriver" }) {
			// Each link button sends its own name as the function, so "tap SpaceRace" calls
			// SpaceRace on the CrossPromotion object.
			Button (link, promotion.gameObject, promotion.gameObject, link);
		}
		Button ("Cancel", promotion.gameObject, promotion.gameObject, "CancelPromo");
	}

	// Car1 to Car7 with rising prices and three colours each; Car1 swaps materials, Car4 paints its
	// first child, Car6 its child Object001, the others themselves.
	static GameObject[] Cars (GameObject parent, bool showFirst) {
		var cars = new GameObject[7];
		for (int i = 0; i < cars.Length; i++) {
			// Only Car1 can start active, and only when showFirst is set. Asphalt2 passes false,
			// so all seven cars start hidden there.
			GameObject car = cars[i] = Make ("Car" + (i + 1), parent, showFirst && i == 0);
			car.tag = "Car";
			var custom = car.AddComponent<CustomCars> ();
			// Prices rise by 10 per car, from Car1 at 0 to Car7 at 60.
			custom.MyPrice = i * 10;
			custom.MyColours = new Texture2D[3];
			// Only Car1 gets three materials, named "Car1 paint 0" to "Car1 paint 2". The other
			// cars get an empty array.
			custom.MyMat = new Material[i == 0 ? 3 : 0];
			for (int c = 0; c < 3; c++) {
				// The texture names read, for example, "Car3 colour 2".
				custom.MyColours[c] = new Texture2D (4, 4) { name = car.name + " colour " + c };
				if (i == 0) {
					custom.MyMat[c] = new Material { name = "Car1 paint " + c };
				}
			}
			GameObject body = i == 0 || i == 3 ? Make ("Body", car) : i == 5 ? Make ("Object001", car) : car;
			body.AddComponent<Renderer> ().material.mainTexture = custom.MyColours[0];
			if (i == 0) {
				// Car1's renderer then switches to its paint 0 material, which replaces the
				// material that was just given the colour texture.
				body.renderer.material = custom.MyMat[0];
			}
		}
		return cars;
	}

	static void Store () {
		var store = Make<StoreController> ("StoreController");
		// With no parent and showFirst set, Car1 to Car7 are root objects and only Car1 is shown.
		store.CarsToDisplay = Cars (null, true);
		store.MainSound = new AudioClip ("store", 60);
		store.status = Make<UILabel> ("Status");
		store.Lock = Make ("Lock");
		store.Price = Make<UILabel> ("Price");
		// The price label starts at "0", which matches Car1's price.
		store.Price.text = "0";
		store.PriceTag = Make ("PriceTag");
		store.TotalCoins = Make<UILabel> ("TotalCoins");
		store.Notify = Make<Notification> ("Notification", null, false);
		// Notification.MyText writes to the UILabel on its own object, and this line supplies that
		// label. The pop-up starts hidden.
		store.Notify.gameObject.AddComponent<UILabel> ();
		store.loadingT = Make ("LoadingText", null, false);
		foreach (string method in new[] { "Next", "Previous", "Select", "Back" }) {
			// Next, Previous, Select and Back become root buttons, each named after the method it
			// sends to the StoreController's object.
			Button (method, null, store.gameObject, method);
		}
		Button ("Colour", null, store.gameObject, "NextColour");
		Button ("StoreButton", null, null, null).AddComponent<StoreObjectKeeper> ();
	}

	static GameObject Car (string name, bool player, UISlider slider, Easyflow blur) {
		GameObject car = Make (name);
		// The car is tagged Vehicle and given a Collider, so Host's "enter Finish Player" can pass
		// this car's Collider to the trigger.
		car.tag = "Vehicle";
		car.AddComponent<Collider> ();
		var vehicle = car.AddComponent<SimpleVehicle> ();
		vehicle.ControlledByPlayer = player;
		var nitro = car.AddComponent<NitroController> ();
		nitro.playerCar = vehicle;
		// The opponent passes null for both slider and blur, so only the player's nitro has an
		// indicator and motion blur.
		nitro.isPlayer = player;
		nitro.indicator = slider;
		nitro.motionBlur = blur;
		return car;
	}

	static void Asphalt2 () {
		// The UI object from MainMenu must still be live here. If Find gives null, GetComponent
		// throws and the rest of this scene is not built.
		var screens = GameObject.Find ("UI").GetComponent<GameScreensController> ();
		var camera = Make<Camera> ("Camera");
		camera.gameObject.tag = "MainCamera";
		camera.transform.position = new Vector3 (0, 5, -10);

		GameObject hud = Make ("HUD");
		hud.AddComponent<HUDPanel> ();
		hud.AddComponent<GameUIPanel> ();
		var messages = Make<GameMessages> ("Messages", hud);
		messages.messageLabel = Make<UILabel> ("MessageLabel", messages.gameObject);
		messages.messageLabel.text = messages.FrozenMessage;
		var crash = Make<CrashScreen> ("Crash", hud);
		crash.tweenFadeIn = Make<TweenAlpha> ("FadeIn", crash.gameObject);
		crash.tweenFadeOut = Make<TweenAlpha> ("FadeOut", crash.gameObject);
		// TweenAlpha's ends default to 1, so FadeIn runs from 0 to 1 and FadeOut from 1 to 0. Both
		// stay disabled until they are played.
		crash.tweenFadeIn.from = crash.tweenFadeOut.to = 0;
		crash.tweenFadeIn.enabled = crash.tweenFadeOut.enabled = false;

		// The nitro slider sits on the HUD, and the Easyflow blur sits on the race camera.
		GameObject player = Car ("Player", true, Make<UISlider> ("NitroSlider", hud), camera.gameObject.AddComponent<Easyflow> ());
		player.GetComponent<NitroController> ().cam = camera;
		player.AddComponent<CarHealth> ();
		player.AddComponent<FreezeEffect> ().ice = Make ("Ice", player, false);
		player.AddComponent<CarEffects> ().isPlayer = true;
		var shield = Make<Renderer> ("ShieldEffect", Make ("Effects", player));
		shield.material.name = "Shield";
		var pulse = shield.gameObject.AddComponent<ShieldAnimation> ();
		pulse.iShield = shield.gameObject;
		pulse.iSpeed = 4;
		var sounds = player.AddComponent<PlayerSFX> ();
		// GetFields with no flags returns only public fields, and each one gets a clip named after
		// it. This works only while every public field of PlayerSFX can hold an AudioClip.
		foreach (FieldInfo clip in typeof (PlayerSFX).GetFields ()) {
			clip.SetValue (sounds, new AudioClip (clip.Name, 0.5f));
		}
		var trail = Make<TrailLight> ("TrailLight", player);
		trail.flare = Make<Renderer> ("Flare", trail.gameObject);
		trail.trail = trail.gameObject.AddComponent<TrailRenderer> ();
		GameObject wheels = Make ("Wheels", player);
		GameObject colliders = Make ("WheelColliders", player);
		foreach (string side in new[] { "Left", "Right" }) {
			var wheel = Make<Wheel> ("Wheel" + side, wheels);
			wheel.CorrespondingCollider = Make<WheelCollider> ("Collider" + side, colliders);
			wheel.CorrespondingCollider.transform.position = new Vector3 (side == "Left" ? -1 : 1, 0, 1);
			wheel.slideEmitter = Make<ParticleEmitter> ("Smoke" + side, wheel.gameObject);
		}
		Make<TyreRotate> ("SpareTyre", player);
		// The seven car models sit under a Models child of the player, and all of them start
		// inactive.
		player.AddComponent<CarsCustomization> ().Cars = Cars (Make ("Models", player), false);
		// The opponent sits 4 units along x from the origin and is not controlled by the player.
		Car ("Opponent", false, null, null).transform.position = new Vector3 (4, 0, 0);

		Make<CoinsManager> ("CoinsManager").CoinsLabel = Make<UILabel> ("CoinsLabel", hud);
		foreach (string name in new[] { "Chest1", "Chest2" }) {
			GameObject chest = Make<CoinsStrategy> (name).gameObject;
			chest.AddComponent<Collider> ();
			chest.AddComponent<Renderer> ();
		}
		var flow = Make<GameFlowController> ("GameFlow");
		flow.gameScreens = screens;
		var tutorial = flow.gameObject.AddComponent<GameTutorial> ();
		tutorial.gameScreens = screens;
		tutorial.gameController = flow;
		var finish = Make<FinishCollider> ("Finish");
		finish.gameObject.AddComponent<Collider> ();
		// Finish reports each crossing to GameFlow. GameFlow's handler shows the results only for
		// a SimpleVehicle with ControlledByPlayer set.
		finish.finishMessageReceiver = flow.gameObject;

		var signal = Make<SignalLight> ("SignalLight");
		signal.transform.position = new Vector3 (0, 5, 50);
		signal.flashRenderer = Make<Renderer> ("Flash", signal.gameObject);
		Make<CameraFacingBillboard> ("Billboard").transform.position = new Vector3 (10, 5, -10);

		var screen = Make<TutorialScreen> ("Tutorial", null, false);
		screen.eventsReceiver = flow.gameObject;
		screen.screens = new[] { Make ("Page1", screen.gameObject), Make ("Page2", screen.gameObject, false), Make ("Page3", screen.gameObject, false) };
		// Previous and Quit start hidden and Next starts shown. The whole Tutorial object is
		// inactive, though, so none of these buttons can be tapped until it is shown.
		screen.prevButton = Button ("Previous", screen.gameObject, screen.gameObject, "PreviousButtonPressed", false);
		screen.nextButton = Button ("Next", screen.gameObject, screen.gameObject, "NextButtonPressed");
		screen.quitButton = Button ("Quit", screen.gameObject, screen.gameObject, "QuitButtonPressed", false);
		// This is assigned on the GameScreensController that came from MainMenu, so that
		// controller now points into this scene.
		screens.tutorGO = screen.gameObject;
	}
}

// Stands for the game code, not in this project, that gives a reward for a watched video.
class RewardReceiver : MonoBehaviour {
	void AdsSuccess () {
		Debug.Log ("Reward given to " + name);
	}
}
