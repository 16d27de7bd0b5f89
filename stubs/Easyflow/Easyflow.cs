// Stand-in for the Easyflow motion-blur camera effect: only its strength, MotionScale.
using UnityEngine;

public class Easyflow : MonoBehaviour {
	public float MotionScale;
}
