/*
 * Turns this object 20 degrees about its local X axis every frame.
 */
using UnityEngine;

public class TyreRotate : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
		transform.Rotate(20f,0,0);
	
	}
}
