/*
 * Fires the Animator's "ScreenAppear" trigger once, at start.
 */
using UnityEngine;

public class ScreenOutManager : MonoBehaviour {

	Animator anim;
	Canvas canvas;

	void Awake () {
		anim = GetComponent<Animator>();
	}

	void Start()
	{
		anim.SetTrigger ("ScreenAppear");
	}

	void Update () {

	}
}
