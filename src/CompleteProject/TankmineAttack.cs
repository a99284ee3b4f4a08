/*
 * Falling mine that explodes on its first contact with the player or the "Floor"-tagged object. A
 * floor hit spawns the land explosion and shakes the main camera. A player hit spawns the air
 * explosion and marks the player in range. Update applies damage through Attack when in range and
 * the timer allows, then destroys the mine once isExplosion is set.
 */
using UnityEngine;
namespace CompleteProject{
	public class TankmineAttack : MonoBehaviour
	{
		public GameObject ExplosionAirParticles;
		public GameObject ExplosionLandParticles;
		ParticleSystem explosion;
		bool isExplosion;
		public float timeBetweenAttacks = 0.5f;
		public int attackDamage = 10;
		Animator anim;
		GameObject player;
		GameObject Camera;
		GameObject Floor;
		PlayerHealth playerHealth;
		bool playerInRange;
		float timer;
		GameObject ExploseEffect;
		
		void Awake ()
		{
			player = GameObject.FindGameObjectWithTag ("Player");
			Camera = GameObject.FindGameObjectWithTag ("MainCamera");
			Floor = GameObject.FindGameObjectWithTag ("Floor");


			playerHealth = player.GetComponent <PlayerHealth> ();
			
			anim = GetComponent <Animator> ();
		}
		
		
		void OnTriggerEnter (Collider other)
		{
			if (other.gameObject == player) {
				playerInRange = true;
			}

			if (!isExplosion) {
				if (other.gameObject == Floor) {
					GameObject ExplosionParticles = (GameObject)Instantiate (ExplosionLandParticles, transform.position, Quaternion.identity);
					Destroy (ExplosionParticles, 2.0f);
					// Enabling runs CameraShake.OnEnable, which records the rest position the
					// shake returns to.
					Camera.GetComponent<CameraShake>().enabled = true;
					CameraShake cameraShake = Camera.GetComponent<CameraShake> ();
					// With the default decreaseFactor of 1 this gives about one second of shaking.
					cameraShake.shake = 1;
					isExplosion = true;
				}

				if (other.gameObject == player) {
					GameObject ExplosionParticles = (GameObject)Instantiate (ExplosionAirParticles, transform.position, Quaternion.identity);
					Destroy (ExplosionParticles, 2.0f);
					isExplosion = true;
				}
			}
		}
		
		
		void OnTriggerExit (Collider other)
		{
			if (other.gameObject == player) {
			}
		}


		void Update ()
		{
			timer += Time.deltaTime;
			
			if(timer >= timeBetweenAttacks && playerInRange)
			{
				Attack ();
			}
			
			if(playerHealth.currentHealth <= 0)
			{
				anim.SetTrigger ("PlayerDead");
			}

			// Attack runs above first, so a player hit still deals damage in this frame if timer
			// has reached timeBetweenAttacks.
			if (isExplosion) {
				Destroy (gameObject);
			}
		}


		void Attack ()
		{
			timer = 0f;
			
			if(playerHealth.currentHealth > 0)
			{
				playerHealth.TakeDamage(attackDamage);
			}
			playerInRange = false;
		}
	}
}
