using UnityEngine;

public class EternalObject : MonoBehaviour {
	
	private GameObject singleObject;
	
	void Awake () {
		if (singleObject == null) {
			singleObject = GameObject.Find (gameObject.name);
		}
		
		// Find also returns this object itself, so currentObject is never null and every copy,
		// including the first, is destroyed.
		GameObject currentObject = GameObject.Find (gameObject.name);
		if (currentObject == null) {
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy(gameObject);
		}
	}
}
