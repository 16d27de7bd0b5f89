/*
 * A component whose empty Start adds no behaviour of its own.
 */
using UnityEngine;

public class GameUIPanel : MonoBehaviour {

	void Start () {
	
	}
}
