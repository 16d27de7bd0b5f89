/*
 * Points this object's UIButtonMessage at "CommonObjects/Store" in Start, unless a target is
 * already set.
 */
using UnityEngine;

public class StoreObjectKeeper : MonoBehaviour {

	GameObject storeGO;

	void Start () {

		storeGO = GameObject.Find("CommonObjects/Store");

		GameObject eventsReceiver = gameObject.GetComponent<UIButtonMessage>().target;
		if(eventsReceiver == null) {
			gameObject.GetComponent<UIButtonMessage>().target = storeGO;
		}
	}
}
