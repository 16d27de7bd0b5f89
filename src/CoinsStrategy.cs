using UnityEngine;

public class CoinsStrategy : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider other)
	{
		// Only an object named exactly "Player" collects the coin.
		if(other.gameObject.name == "Player"){
			GameObject.Find("CoinsManager").GetComponent<CoinsManager>().UpdateCoins();
			// The collider stays active while hidden, so the player can collect again during the 5
			// seconds.
			transform.renderer.enabled = false;
			
			// Disable this chest for 5 seconds
			// To enable again use function "EnableAgain" with delay of 5 seconds
			Invoke("EnableAgain", 5);
			
		}
	}
	
	// Function to enable this chest again
	void EnableAgain () {
		transform.renderer.enabled = true;
	}
}
