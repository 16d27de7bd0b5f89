/*
 * Pulses Pic between two local scales, and offers button handlers that open store pages or close
 * the panel. Anim runs once per second from Start, flipping alter so each call tweens Pic toward
 * the other size.
 */
using UnityEngine;

public class CrossPromotion : MonoBehaviour {

	/// <summary>
	/// Starts true, so the first Anim call flips it to false and shrinks Pic to 10.
	/// </summary>
	bool alter = true;
	public GameObject Pic;
	// Use this for initialization
	void Start () {
		// Runs with no delay, every second, matching the one-second tween, so each tween ends as
		// the next begins.
		InvokeRepeating ("Anim", 0f, 1f);
	}
	void Anim () {

		alter = !alter;
		if (alter)
			iTween.ScaleTo (Pic.gameObject, iTween.Hash ("scale", new Vector3 (75.75f, 75.75f, 1), "islocal", true,
				"easetype", iTween.EaseType.easeOutCubic, "time", 1.0f));
		else
			iTween.ScaleTo (Pic.gameObject, iTween.Hash ("scale", new Vector3 (10f, 10f, 1), "islocal", true,
				"easetype", iTween.EaseType.easeOutCubic, "time", 1.0f));

	}
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Each of these handlers opens one fixed store page through Application.OpenURL.
	/// </summary>
	public void Bus_Parking()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.busparkinggame&hl=en");
	}
	public void Car_Parking(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.carparkinggame&hl=en");
	}
	public void FormulaRacing(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.formularacinggame");
	}
	public void RallyOffRoad(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.rallyoffroadgame");
	}
	public void SpaceRace(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.spaceracegame");
	}
	public void RealDrDriver(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.driverparkinggame");
	}

	public void CancelPromo(){
		
		// Hides the object this script is on, closing the promotion.
		gameObject.SetActive (false);
	}
}
