using UnityEngine;

public class RotateAroundObject : MonoBehaviour {
	public GameObject gameObjectToRotateAround;
	public Vector3 rotationVector = Vector3.zero;
	public float rotateSpeed = 100.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// rotateSpeed is degrees per second: at 100 a full turn takes 3.6 seconds.
		gameObject.transform.RotateAround(gameObjectToRotateAround.transform.position, rotationVector, rotateSpeed * Time.deltaTime);
	}
}
