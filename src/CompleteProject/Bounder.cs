/*
 * On entering a trigger named "wallcollider", stops the object's capsule from colliding, leaves it
 * free to move only vertically, nudges it down once, and switches the shared "Timer" PlayerPrefs
 * flag from "ON" to "OFF".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
namespace CompleteProject
{
    public class Bounder : MonoBehaviour
    {
        Rigidbody rigid;
        CapsuleCollider capsule;
        /// <summary>
        /// Units per second; one trigger entry moves the object down by sinkSpeed times that
        /// frame's deltaTime.
        /// </summary>
        public float sinkSpeed = 2.5f;              // The speed at which the enemy sinks through the floor when dead.
        private string sTimerFlag;

        void Start()
        {
        }
        void Awake()
        {
            rigid = GetComponent<Rigidbody>();
            capsule = GetComponent<CapsuleCollider>();
        }
        void Update()
        {
        }

        void OnTriggerEnter(Collider Other)
        {
            if (Other.name == "wallcollider")
            {
                // Turning off the capsule stops it from colliding, so it can drop through what it
                // stood on.
                capsule.enabled = false;
                rigid.drag = 0.5f;
                rigid.constraints = ~RigidbodyConstraints.FreezePositionY; // allow only vertical movement
                transform.Translate(-Vector3.up * sinkSpeed * Time.deltaTime);

                StopTimer();
            }

        }

        /// <summary>
        /// Only an existing "ON" value is changed; a missing key or any other value is left
        /// untouched.
        /// </summary>
        void StopTimer()
        {
            if (PlayerPrefs.HasKey("Timer"))
            {
                sTimerFlag = PlayerPrefs.GetString("Timer");
                if (sTimerFlag == "ON")
                {
                    PlayerPrefs.SetString("Timer", "OFF");
                }
            }
        }
    }
}
