/*
 * Keeps the camera at its starting offset from target, easing toward that point each physics step
 * by smoothing times frame time.
 */
using UnityEngine;
namespace CompleteProject{
	public class CameraFollow:MonoBehaviour{
		public Transform target;
		public float smoothing = 5.0f;
		Vector3 offset;
		void Start(){
			offset = transform.position - target.position;
		}
		void FixedUpdate(){
			Vector3 targetCamPos = target.position + offset;
			transform.position = Vector3.Lerp(transform.position,targetCamPos,smoothing * Time.deltaTime);
		}
	}
}
