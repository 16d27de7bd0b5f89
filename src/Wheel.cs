/*
 * Each physics step, places and turns a visual wheel to match its WheelCollider. It passes
 * sideways slip to the SimpleVehicle two parents up and emits smoke when the slip passes a
 * threshold.
 */
using UnityEngine;

public class Wheel : MonoBehaviour {
	
	public WheelCollider CorrespondingCollider;
	
	private float RotationValue;
	
	private WheelHit CorrespondingGroundHit;
	
	private Transform CorrespondingTransform;				
	
	private Transform thisTransform;
	
	private SimpleVehicle vehicle;
	
	public ParticleEmitter slideEmitter;
	
	public float slipSmokeThrashold = 3f;
	
	public float slipSmokeTime = 0.1f;
	private Vector3 smokeOffset = new Vector3(0, 0.5f, 0);
	
	private Vector3 ColliderCenterPoint = Vector3.zero;								
	
	private float lastParticleEmittedTime = Mathf.NegativeInfinity;
	
	// Use this for initialization
	void Start () {		
		CorrespondingTransform = CorrespondingCollider.transform;
		thisTransform = transform;
		vehicle = thisTransform.parent.parent.GetComponent<SimpleVehicle>(); 
	}
	
	void FixedUpdate () {				
	    ColliderCenterPoint = CorrespondingTransform.TransformPoint(
													CorrespondingCollider.center);
		
		thisTransform.position = ColliderCenterPoint;
		
		// The X angle spins the wheel and the collider's steer angle turns it about Y, both
		// relative to the collider's transform.
		thisTransform.rotation = CorrespondingTransform.rotation * Quaternion.Euler(RotationValue,
		                                    CorrespondingCollider.steerAngle, 0);
		
		// The integer 360 / 60 is 6, turning rpm into degrees per second: 100 rpm adds 600 degrees
		// each second.
		RotationValue += CorrespondingCollider.rpm * (360 / 60) * Time.deltaTime;
								
		CorrespondingCollider.GetGroundHit (out CorrespondingGroundHit);
		
		vehicle.SetSkidParam(CorrespondingGroundHit.sidewaysSlip);
		if ((Mathf.Abs (CorrespondingGroundHit.sidewaysSlip) > slipSmokeThrashold) && (slideEmitter != null)) {
			// Emits at most once per slipSmokeTime. Starting at negative infinity lets the first
			// burst fire at once.
			if (Time.time > lastParticleEmittedTime + slipSmokeTime) {
				lastParticleEmittedTime = Time.time;			
				slideEmitter.Emit ();
			}
		}
	}
}
