using UnityEngine;
using System.Collections;

/// <summary>
/// The race scene's flow: announces the loaded level, counts down to the race and shows the
/// results when the player's car finishes.
/// </summary>
public class GameFlowController : MonoBehaviour {

	public GameScreensController gameScreens;
	public int countDownFrom = 3;

	void Start () {
		NotificationCenter.DefaultCenter.PostNotification(this, "LevelLoaded");
		NotificationCenter.DefaultCenter.PostNotification(this, "ScenesTransactionFinished");
	}

	public void StartCountDown () {
		StartCoroutine("CountDown");
	}

	IEnumerator CountDown () {
		for (int i = countDownFrom; i > 0; i--) {
			Debug.Log("" + i);
			yield return new WaitForSeconds(1f);
		}
		gameScreens.ShowRaceUI();
	}

	/// <summary>
	/// Sent by FinishCollider with the vehicle that crossed the line.
	/// </summary>
	public void OnFinishColliderCollision (GameObject vehicle) {
		SimpleVehicle car = vehicle.GetComponent<SimpleVehicle>();
		if (car != null && car.ControlledByPlayer) {
			gameScreens.ShowResultScreen();
		}
	}
}
