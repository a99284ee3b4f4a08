/*
 * Shows, hides or toggles the canvas of "ShopCanvas", looked up again on each call, and sets the
 * active state of "Gamedonia".
 */
using UnityEngine;

public class ShopManager : MonoBehaviour {

	Canvas canvas;

	// Use this for initialization
	void Start () {
		canvas = GameObject.Find("ShopCanvas").GetComponent<Canvas>();
	}
	
	public void Shop()
	{
		canvas = GameObject.Find("ShopCanvas").GetComponent<Canvas>();
		canvas.enabled = !canvas.enabled;
	}

	public void DisableShop()
	{
		canvas = GameObject.Find("ShopCanvas").GetComponent<Canvas>();
		canvas.enabled = false;
	}

	public void EnabledInApp()
	{
		GameObject gamedonia = GameObject.Find("Gamedonia");
		// enabled here is this component's own flag, so "Gamedonia" ends active only while this
		// component is enabled.
		gamedonia.SetActive(enabled);
	}
}
