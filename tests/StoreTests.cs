/*
 * Drives the store and track scenes by command strings passed to Run, then checks the resulting
 * objects, labels and PlayerPrefs. Each test writes any PlayerPrefs it depends on first, so the
 * scene reads them when it starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : HostTest {

	[Fact]
	public void BrowsingWrapsAtBothEndsAndShowsPriceAndLock () {
		// Previous from the first car wraps to the last car, Car7. Car7 is not owned, so it shows
		// price 60, BUY and the lock.
		Run ("tap Play", "tap Previous");
		Assert.True (Find ("Car7").activeSelf);
		Assert.False (Find ("Car1").activeSelf);
		Assert.Equal ("60", Get<UILabel> ("Price").text);
		Assert.Equal ("BUY", Get<UILabel> ("Status").text);
		Assert.True (Find ("Lock").activeSelf && Find ("PriceTag").activeSelf && Find ("Price").activeSelf);
		// Colour 2 and ownership of Car1 are stored before Next so the test can show two things:
		// moving resets MyColour to 0, and ownership is read for the newly shown car.
		PlayerPrefs.SetInt ("MyColour", 2);
		PlayerPrefs.SetString ("InCollectionCar1", "True");
		Run ("tap Next");
		Assert.True (Find ("Car1").activeSelf);
		Assert.False (Find ("Car7").activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("MyColour", -1));
		Assert.Equal ("RACE", Get<UILabel> ("Status").text);
		Assert.False (Find ("Lock").activeSelf || Find ("PriceTag").activeSelf || Find ("Price").activeSelf);
		Run ("tap Next");
		Assert.True (Find ("Car2").activeSelf);
		Assert.Equal ("10", Get<UILabel> ("Price").text);
	}

	[Fact]
	public void BuyingTakesTheCoinsOnlyWhenThereAreEnough () {
		PlayerPrefs.SetInt ("Coins", 15);
		// Two Nexts from Car1 reach Car3. With 15 coins the purchase is refused, so the coins stay
		// and no InCollection key is written.
		Run ("tap Play", "tap Next", "tap Next", "tap Select");
		Assert.Equal ("LESS COINS", Get<UILabel> ("Notification").text);
		Assert.Equal (15, PlayerPrefs.GetInt ("Coins", 0));
		Assert.Equal ("", PlayerPrefs.GetString ("InCollectionCar3", ""));
		Assert.Equal ("BUY", Get<UILabel> ("Status").text);
		// Car2 costs 10, as the first test shows, so 15 − 10 leaves 5 in both the pref and the
		// TotalCoins label.
		Run ("tap Previous", "tap Select");
		Assert.Equal ("PURCHASED", Get<UILabel> ("Notification").text);
		Assert.Equal (5, PlayerPrefs.GetInt ("Coins", 0));
		Assert.Equal ("5", Get<UILabel> ("TotalCoins").text);
		Assert.Equal ("True", PlayerPrefs.GetString ("InCollectionCar2", ""));
		Assert.Equal ("RACE", Get<UILabel> ("Status").text);
	}

	[Fact]
	public void SelectingAnOwnedCarRacesWithItAndBackLeavesTheStore () {
		PlayerPrefs.SetString ("InCollectionCar1", "True");
		Run ("tap Play");
		// Select is called directly. The following empty Run lets the load of Asphalt2 complete
		// and show up in its output.
		Get<StoreController> ("StoreController").Select ();
		Assert.True (Find ("LoadingText").activeSelf);
		Assert.Equal ("Car1", PlayerPrefs.GetString ("SelectedCar", ""));
		Assert.Contains ("scene Asphalt2", Run ());
		Assert.Contains ("scene MainMenu", Run ("load Store", "tap Back"));
	}

	[Fact]
	public void ColourPaintsTheShownCarAndWraps () {
		// Taps go 0 → 1 → 2 → 0, so there are three colours.
		Run ("tap Play", "tap Colour");
		Assert.Equal ("Car1 paint 1", Find ("Car1/Body").renderer.material.name);
		Assert.Equal (1, PlayerPrefs.GetInt ("MyColour", 0));
		Run ("tap Colour", "tap Colour");
		Assert.Equal ("Car1 paint 0", Find ("Car1/Body").renderer.material.name);
		Assert.Equal (0, PlayerPrefs.GetInt ("MyColour", -1));
		// Different cars are painted differently. Car1 swaps its material, while Car4, Car6 and
		// Car7 swap textures on different renderers.
		Run ("tap Next", "tap Next", "tap Next", "tap Colour");
		Assert.Equal ("Car4 colour 1", Find ("Car4/Body").renderer.material.mainTexture.name);
		Run ("tap Next", "tap Next", "tap Colour");
		Assert.Equal ("Car6 colour 1", Find ("Car6/Object001").renderer.material.mainTexture.name);
		Run ("tap Next", "tap Colour", "tap Colour");
		Assert.Equal ("Car7 colour 2", Find ("Car7").renderer.material.mainTexture.name);
		Assert.Equal (2, PlayerPrefs.GetInt ("MyColour", 0));
	}

	[Fact]
	public void TheChosenCarIsOnTheTrackInItsColour () {
		PlayerPrefs.SetString ("SelectedCar", "Car6");
		PlayerPrefs.SetInt ("MyColour", 2);
		Run ("load Asphalt2");
		// Only Car6 out of Car1–Car7 should be active on the track.
		Assert.Equal (new[] { 6 }, Enumerable.Range (1, 7).Where (i => Find ("Models/Car" + i).activeSelf));
		Assert.Equal ("Car6 colour 2", Find ("Models/Car6/Object001").renderer.material.mainTexture.name);
	}

	[Fact]
	public void StoreButtonWithoutTargetIsPointedAtTheCommonStore () {
		Run ("load Store");
		Assert.Same (Find ("CommonObjects/Store"), Get<UIButtonMessage> ("StoreButton").target);
		// A button that already targets itself, with a keeper added, shows that an existing target
		// is left unchanged.
		var button = new GameObject ("OwnTarget");
		var message = button.AddComponent<UIButtonMessage> ();
		message.target = button;
		button.AddComponent<StoreObjectKeeper> ();
		Run ();
		Assert.Same (button, message.target);
	}
}
