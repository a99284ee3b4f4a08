/*
 * Whenever the inspector validates, poses the Animator in "Walk" on layer 0, at a random or chosen
 * normalized time.
 */
using UnityEngine;

public class RandomAnimationPoint : MonoBehaviour {
	public bool randomize = false;
	[Range (0.0f, 1.0f)]
	public float normalizedTime = 0.0f;
	
	void OnValidate(){
		GetComponent<Animator> ().Update (0.0f);
		GetComponent<Animator> ().Play("Walk", 0, randomize? Random.value : normalizedTime);
	}
}
