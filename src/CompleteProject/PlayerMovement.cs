using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;

namespace CompleteProject
{
    public class PlayerMovement : MonoBehaviour
    {
        public float speed = 6f;            // The speed that the player will move at.


        private Vector3 velY;
        private Vector3 movement;                   // The vector to store the direction of the player's movement.
        private Animator anim;                      // Reference to the animator component.
        private Rigidbody playerRigidbody;          // Reference to the player's rigidbody.

        private Vector3 curVel = Vector3.zero;
        public float friction = 5f;
        private float torque = 4f;


        void Awake()
        {
            // Set up references.
            anim = GetComponent<Animator>();
            playerRigidbody = GetComponent<Rigidbody>();
        }







        void FixedUpdate()
        {
            // Store the input axes.
            float h = CrossPlatformInputManager.GetAxisRaw("Horizontal");
            // Raw axes skip smoothing, so digital input gives exactly -1, 0 or 1.
            float v = CrossPlatformInputManager.GetAxisRaw("Vertical");

            // Move the player around the scene.
            MoveSplippery(h, v);
            // Turn the player to face the movement direction.
            Turning();

            // Animate the player.
            Animating(h, v);
        }

        void Move(float h, float v)
        {
            // Set the movement vector based on the axis input.
            movement.Set(h, 0f, v);

            // Normalise the movement vector and make it proportional to the speed per second.
            movement = movement.normalized * speed * Time.deltaTime;

            // Move the player to it's current position plus the movement.
            playerRigidbody.MovePosition(transform.position + movement);
        }
        /// <summary>
        /// Sliding movement used by FixedUpdate: the player keeps some velocity after input stops
        /// and builds it up when input starts.
        /// </summary>
        void MoveSplippery(float h, float v)
        {
            // Set the movement vector based on the axis input.
            movement.Set(h, 0f, v);
            // Normalise the movement vector and make it proportional to the speed per second.
            movement = movement.normalized * speed * Time.deltaTime;

            // With friction 5 the blend factor is 25 × deltaTime. At a 0.02 s step that is 0.5, so
            // curVel closes half the gap to the input step each call; Lerp clamps factors above 1.
            curVel = Vector3.Lerp(curVel, movement, friction * friction * Time.deltaTime);
            // Move the player to it's current position plus the movement.
            playerRigidbody.MovePosition(transform.position + curVel);
        }

        /// <summary>
        /// Faces the raw input direction. With no input the last rotation is kept.
        /// </summary>
        void Turning()
        {
            var movedir = new Vector3(CrossPlatformInputManager.GetAxisRaw("Horizontal"), 0f, CrossPlatformInputManager.GetAxisRaw("Vertical"));
            if (movedir != Vector3.zero)
            {
                // Create a vector from the player along the movement direction.
                Vector3 playerToMouse = (transform.position + movedir) - transform.position;

                // Ensure the vector is entirely along the floor plane.
                playerToMouse.y = 0f;

                // Create a quaternion (rotation) based on looking down that vector.
                Quaternion newRotatation = Quaternion.LookRotation(playerToMouse);

                // Set the player's rotation to this new rotation.
                playerRigidbody.MoveRotation(newRotatation);
            }
        }

        void Animating(float h, float v)
        {
            // Create a boolean that is true if either of the input axes is non-zero.
            bool walking = h != 0f || v != 0f;

            // Tell the animator whether or not the player is walking.
            anim.SetBool("IsWalking", walking);
            // The animator runs at 7× while walking and at normal speed when idle.
            if (anim.GetBool("IsWalking") == true)
            {
                anim.speed = 7;
            }
            else
            {
                anim.speed = 1;
            }
        }
    }
}
