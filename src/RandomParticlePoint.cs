/*
 * On inspector validation, restarts the particle system and children and simulates normalizedTime
 * seconds.
 */
using UnityEngine;

public class RandomParticlePoint : MonoBehaviour {
	[Range (0.0f, 1.0f)]
	public float normalizedTime = 0.0f;

	void OnValidate(){
		GetComponent<ParticleSystem> ().Simulate (normalizedTime, true, true);
	}
}
