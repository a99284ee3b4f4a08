/*
 * One-shot mine. Entering the trigger sets playerInRange, and Update calls Attack once timer
 * reaches timeBetweenAttacks. Attack deals attackDamage while the player lives, spawns a
 * two-second explosion and destroys the mine. Update also fires "PlayerDead" on this Animator
 * whenever player health is zero or below.
 */
using UnityEngine;

namespace CompleteProject
{
	public class LandmineAttack : MonoBehaviour
	{
		public GameObject LandmineParticles;
		ParticleSystem explosion;
		bool isExplosion;
		public float timeBetweenAttacks = 0.5f;
		public int attackDamage = 10;
		Animator anim;
		GameObject player;
		PlayerHealth playerHealth;
		bool playerInRange;
		float timer;
		GameObject ExploseEffect;
		
		void Awake ()
		{
			player = GameObject.FindGameObjectWithTag ("Player");
			
			playerHealth = player.GetComponent <PlayerHealth> ();
			
			anim = GetComponent <Animator> ();
		}
		
		
		void OnTriggerEnter (Collider other)
		{
			if(other.gameObject == player)
			{
				playerInRange = true;
			}
		}
		
		
		void OnTriggerExit (Collider other)
		{
			if(other.gameObject == player)
			{
			}
		}
		

		void Update ()
		{
			// The timer runs from spawn; e.g. entering at 0.2 s waits until 0.5 s, while entering
			// later triggers on the next frame.
			timer += Time.deltaTime;
			
			if(timer >= timeBetweenAttacks && playerInRange)
			{
				Attack ();
			}
			
			if(playerHealth.currentHealth <= 0)
			{
				anim.SetTrigger ("PlayerDead");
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
			GameObject ExplosionParticles = (GameObject)Instantiate(LandmineParticles,transform.position,Quaternion.identity);
			isExplosion = true;
			Destroy (ExplosionParticles, 2.0f);
			Destroy (gameObject);
		}
	}
}
