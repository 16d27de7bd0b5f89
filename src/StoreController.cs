/*
 * Runs the car store screen. It steps through CarsToDisplay with wrap-around, buys the shown car
 * with coins stored in PlayerPrefs, and starts a race with a car the player owns. Ownership is
 * kept as a PlayerPrefs string under "InCollection" plus the car's name, where empty means not
 * owned. setLockNText updates the BUY/RACE label, lock and price display after every change of car
 * or ownership.
 */
using UnityEngine;

public class StoreController : MonoBehaviour {

	public GameObject[] CarsToDisplay;
	/// <summary>
	/// Index of the car shown. It starts at 0 to match ActiveCar in Start, so CarsToDisplay[0]
	/// should be the car visible when the store opens.
	/// </summary>
	int ind = 0;
	GameObject ActiveCar;
	public AudioClip MainSound;
	public UILabel status;
	public GameObject Lock;
	/// <summary>
	/// A public static flag that other code can set. Update consumes it once and marks
	/// selectedCarForPurchase as owned.
	/// </summary>
	public static bool CarPurchaseSuccesfully = false;
	string selectedCarForPurchase;
	public UILabel Price;
	public UILabel TotalCoins;
	public Notification Notify;
	public GameObject loadingT;
	public GameObject PriceTag;

	void Start () {
		TotalCoins.text = string.Empty + PlayerPrefs.GetInt ("Coins", 0);
		ActiveCar = CarsToDisplay [0];
		PlayerPrefs.SetInt ("MyColour", 0);
		setLockNText ();
	}
	
	void Update () {
		if (CarPurchaseSuccesfully) {
			CarPurchaseSuccesfully = false;
			UnlockSpecificCar();
		}

	}

	public void Back()
	{
		Application.LoadLevel ("MainMenu");
	}

	public void Select()
	{

		string carCode = "InCollection" + ActiveCar.name;
		// A missing key reads as empty, which means the car is not owned yet.
		if (PlayerPrefs.GetString (carCode, string.Empty) == string.Empty) {
			selectedCarForPurchase = carCode;

			// With 500 coins and a price of 300, 200 coins are saved and the car is marked "True".
			// With 200 coins the purchase is refused.
			if (PlayerPrefs.GetInt ("Coins",0) >= ActiveCar.GetComponent<CustomCars> ().MyPrice) {
				int coins = PlayerPrefs.GetInt ("Coins",0);
				coins-=ActiveCar.GetComponent<CustomCars>().MyPrice;

				PlayerPrefs.SetInt ("Coins", coins);

				TotalCoins.text = string.Empty + PlayerPrefs.GetInt ("Coins", 0);

				PlayerPrefs.SetString (selectedCarForPurchase, "True");
				Notify.gameObject.SetActive (true);
				Notify.MyText ("PURCHASED");

			} else {
				Notify.gameObject.SetActive (true);
				Notify.MyText ("LESS COINS");
			}



		} else {
			PlayerPrefs.SetString ("SelectedCar", ActiveCar.name);
			loadingT.SetActive(true);
			// The chosen car's name is saved before the race scene loads, so that scene can read
			// it from PlayerPrefs.
			Application.LoadLevel ("Asphalt2");
		}

		// Refreshes the display, so a car bought just now shows RACE on the next press.
		setLockNText();
	}

	void UnlockSpecificCar()
	{
		PlayerPrefs.SetString (selectedCarForPurchase, "True");
	}


	void setLockNText()
	{
		if (PlayerPrefs.GetString ("InCollection" + ActiveCar.name, string.Empty) == string.Empty) {
			status.text = "BUY";
			Lock.SetActive (true);
			PriceTag.SetActive (true);
			Price.gameObject.SetActive (true);
		} else {
			status.text = "RACE";
			Lock.SetActive(false);
			PriceTag.SetActive (false);
			Price.gameObject.SetActive (false);
		}
	}
	
	public void Next()
	{
		CarsToDisplay [ind].SetActive (false);
		ind++;
		// Wraps around. With 3 cars, index 2 goes to 3, which is past the end, so it resets to 0.
		if (ind > CarsToDisplay.Length - 1) {
			ind = 0;
		}
		CarsToDisplay [ind].SetActive (true);
		ActiveCar = CarsToDisplay [ind];
		setLockNText ();
		Price.text = string.Empty + ActiveCar.GetComponent<CustomCars> ().MyPrice;
		// The colour choice is reset to 0 whenever the shown car changes.
		PlayerPrefs.SetInt ("MyColour", 0);
	}
	
	public void Previous()
	{
		CarsToDisplay [ind].SetActive (false);
		if (ind > 0) {
			ind--;
		} else {
			// Going back from index 0 wraps to the last car, e.g. index 2 of 3.
			ind = CarsToDisplay.Length - 1;
		}
		CarsToDisplay [ind].SetActive (true);
		ActiveCar = CarsToDisplay [ind];
		setLockNText ();
		Price.text = string.Empty + ActiveCar.GetComponent<CustomCars> ().MyPrice;
		PlayerPrefs.SetInt ("MyColour", 0);
	}

	public void NextColour()
	{
		// Uses the car shown on screen, which needs the Car tag. Tag lookup does not find inactive
		// objects, so the hidden cars are skipped.
		GameObject car = GameObject.FindGameObjectWithTag ("Car");
		car.GetComponent<CustomCars> ().NextColour ();

	}
}
