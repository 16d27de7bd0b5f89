/*
 * When a collider carrying the vehicle tag enters this trigger, its game object is passed to the
 * receiver's OnFinishColliderCollision. A missing receiver only logs an error.
 */
using UnityEngine;

public class FinishCollider : MonoBehaviour {	
	public GameObject finishMessageReceiver;	
	public string vehicleColliderGOTag = "Vehicle";
	
	void OnTriggerEnter (Collider other) {
		if (finishMessageReceiver == null) {
			Debug.LogError("There is no finish message receiver");
			return;
		}
		if (other.gameObject.CompareTag (vehicleColliderGOTag)) {			
			finishMessageReceiver.SendMessage("OnFinishColliderCollision", other.gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}   
