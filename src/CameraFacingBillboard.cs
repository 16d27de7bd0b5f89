/*
 * Turns this object every frame to face the main camera, and draws an optional colored cube gizmo
 * in the editor.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour {
	
	private Transform targetTransform;
		
	public float gizmoScale = 5f;
	public bool drawGizmo = true;
	public Color gizmoColor = Color.magenta;
	
	// Use this for initialization
	void Start () {
		// The camera is read once here, so a later change of main camera is not followed.
		targetTransform = Camera.mainCamera.transform;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (targetTransform, Vector3.up);
	}
	
	#region editor geometry
	void OnDrawGizmos () {
		if (!drawGizmo) {
			return;
		}
		Gizmos.color = gizmoColor;
		Gizmos.DrawCube (transform.position, Vector3.one * gizmoScale);
	}
	#endregion
}
