using UnityEngine;

public class ShieldAnimation : MonoBehaviour {

	public GameObject iShield;
	public float iSpeed;

	Material mMaterial;
	float mTime;
	
	// Use this for initialization
	void Start () {
		mMaterial = iShield.renderer.material;
		mTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		mTime += Time.deltaTime * iSpeed;
		// Strength oscillates between 0.5 and 2.5.
		mMaterial.SetFloat("_Strength", 1.5f + Mathf.Sin(mTime));
	}
}
