/*
 * Deals 1000 damage to the player entering this trigger. It then fires "PlayerDead" on this
 * object's Animator if the player's health is zero or below.
 */
using UnityEngine;

namespace CompleteProject{
	public class FallDealth : MonoBehaviour
	{
		PlayerHealth playerHealth;
		Animator anim;
		GameObject player;
		
		void Start ()
		{
			
			anim = GetComponent <Animator> ();
			player = GameObject.FindGameObjectWithTag ("Player");
			playerHealth = player.GetComponent <PlayerHealth> ();
		}

		void OnTriggerEnter (Collider other)
		{
			if(other.gameObject == player)
			{
					playerHealth.TakeDamage (1000);
					if (playerHealth.currentHealth <= 0){
						anim.SetTrigger ("PlayerDead");
				}
				
			}
		}


		void Update ()
		{

		}
	}
}
