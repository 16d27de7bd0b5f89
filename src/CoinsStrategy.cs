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
		// A hidden chest pays nothing until EnableAgain.
		if(other.gameObject.name == "Player" && transform.renderer.enabled){
			GameObject.Find("CoinsManager").GetComponent<CoinsManager>().UpdateCoins();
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
