/*
 * Moves this panel under the scene object named "UI" when that object exists.
 */
using UnityEngine;

public class HUDPanel : MonoBehaviour {

	void Start () {
	
		GameObject uiGO = GameObject.Find("UI");
	
		if(uiGO){
			base.transform.parent = uiGO.transform;
		}
	}
}
