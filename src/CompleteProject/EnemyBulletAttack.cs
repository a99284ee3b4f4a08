/*
 * Bullet that hits the object named "Player1", spawning a half-second hit effect, removing itself
 * and dealing attackDamage while the player lives. A "Shield" hit only spawns the effect and
 * removes the bullet. Awake caches the "Player"-tagged health and sets particle size from
 * BulletSize.
 */
using UnityEngine;
namespace CompleteProject{
	public class EnemyBulletAttack : MonoBehaviour
	{
		public GameObject HitEffect1;
		
		public int attackDamage = 10;
		public float BulletSize;
		
		ParticleSystem BulletParticle;
		
		Animator anim;
		GameObject player;
		PlayerHealth playerHealth;
		
		void Awake ()
		{
			player = GameObject.FindGameObjectWithTag ("Player");
			
			playerHealth = player.GetComponent <PlayerHealth> ();
			BulletParticle = GetComponent<ParticleSystem>();
			BulletParticle.startSize = BulletSize;
			
			anim = GetComponent <Animator> ();
		}
		
		void Update ()
		{
		}
		
		void OnTriggerEnter (Collider other)
		{
			if (other.gameObject.name == "Player1")
			{
				GameObject Impact = (GameObject)Instantiate(HitEffect1,gameObject.transform.position, Quaternion.identity);
				Destroy(Impact,0.5f);
				// Destroy takes effect after the current frame, so Attack and the death check
				// below still run.
				Destroy (gameObject);
				Attack ();
				if (playerHealth.currentHealth <= 0){
					anim.SetTrigger ("PlayerDead");
				}
			}
			else if (other.gameObject.name == "Shield")
			{	
				GameObject Impact = (GameObject)Instantiate(HitEffect1,gameObject.transform.position, Quaternion.identity);
				Destroy(Impact,0.5f);
				Destroy (gameObject);
			}
		}

		void Attack ()
		{
			if(playerHealth.currentHealth > 0)
			{
				playerHealth.TakeDamage(attackDamage);
			}
		}
		}
}
