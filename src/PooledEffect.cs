/*
 * When enabled, emits one burst from each emitter and plays the audio. After effectLength seconds
 * it either clears the particles and returns the object to ObjectPool or destroys it.
 */
using UnityEngine;
using System.Collections;

public class PooledEffect : MonoBehaviour {
	
	public ParticleEmitter[] emitters;	
	public AudioSource audioSource;	
			
	public float effectLength = 1.5f;
	public bool poolAfterComplete = true;
	
	void OnEnable () {
		StartEffect ();
		if (audioSource != null) {
            audioSource.Play();
        }
	}
	
	public virtual void StartEffect () {
		foreach (ParticleEmitter emitter in emitters) {		
			emitter.Emit();
		}
		// Restarting the coroutine by name means a second StartEffect resets the timer instead of
		// running two.
		StopCoroutine ("WaitForCompletion");
		StartCoroutine ("WaitForCompletion");
	}
	
	public IEnumerator WaitForCompletion () {
		yield return new WaitForSeconds (effectLength);
		ResetEffect();
	}
	
	public virtual void ResetEffect () {
		if (poolAfterComplete) {
			foreach (ParticleEmitter emitter in emitters) {		
		    	emitter.ClearParticles();
			}
			ObjectPool.instance.PoolObject(gameObject);	
		} else {
			Destroy(gameObject);
		}
	}
}
