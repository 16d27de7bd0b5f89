using UnityEngine;

public class CarHealth : MonoBehaviour {

	// Set while a shield is on.
	public bool invulnerable;
}
