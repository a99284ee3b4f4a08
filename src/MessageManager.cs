/*
 * Keeps the Text on this object visible for three seconds, then fades it out over one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class MessageManager : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		StartCoroutine (TextFadingOut ());
	}

	IEnumerator TextFadingOut ()
	{

		yield return new WaitForSeconds (3f);

		GetComponent<Text> ().CrossFadeAlpha (0.0f, 1f, false);

	}


}
