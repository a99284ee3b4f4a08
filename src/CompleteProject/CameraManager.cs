/*
 * Slides the camera sideways by the device's tilt each frame, in its local space and without
 * deltaTime, and keeps x inside -20 to 20.
 */
using UnityEngine;

namespace CompleteProject
{
    public class CameraManager : MonoBehaviour
    {
        public float speed = 5.0f;

        void Update()
        {
            if (20 > this.transform.position.x && -20 < this.transform.position.x)
            {
                this.transform.Translate(Input.acceleration.x, 0, 0);
            }
            else if (20 <= this.transform.position.x)
            {
                // Crossing a bound snaps x to 19.99 with no tilt movement that frame, so tilting
                // resumes on the next frame from just inside.
                this.transform.position = new Vector3(19.99f, this.transform.position.y, this.transform.position.z);
            }
            else if (-20 >= this.transform.position.x)
            {
                this.transform.position = new Vector3(-19.99f, this.transform.position.y, this.transform.position.z);
            }
        }
    }
}
