using UnityEngine;

/// <summary>
/// The car's state that the effect, nitro and wheel scripts share; the car's physics is not in
/// this code.
/// </summary>
public class SimpleVehicle : MonoBehaviour {

	public bool ControlledByPlayer;

	// Speed coefficient that slowing effects set; 1 when nothing slows the car.
	public float fakeSlowDownCoeff = 1f;
	public float dragCoeffMultiplayer = 1f;

	public float carSpeed;
	public float maxSpeed = 100f;

	// Sideways slip last reported by a wheel.
	public float skidParam;

	public void SetSkidParam (float skid) {
		skidParam = skid;
	}
}
