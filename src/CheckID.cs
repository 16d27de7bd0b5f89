// Used to check singleton objects
using UnityEngine;

public class CheckID : MonoBehaviour {

	
void Start () {
	// Logged as an error so it shows in the console, letting duplicate singleton copies be
	// spotted.
	Debug.LogError ("CheckID " + gameObject.GetInstanceID ());
}


}
