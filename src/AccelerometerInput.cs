/*
 * Moves the object every frame by device tilt: x acceleration and negated z.
 */
using UnityEngine;

public class AccelerometerInput: MonoBehaviour{
	public AccelerometerInput(){}
	private void Start(){}
	private void Update(){
		//重力補正
		gameObject.transform.Translate(Input.acceleration.x,0,-Input.acceleration.z);
	}
}
