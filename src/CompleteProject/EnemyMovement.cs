/*
 * Chases the player each frame while both enemy and player have health left. Once either reaches
 * zero, the agent is disabled; nothing here re-enables it.
 */
using UnityEngine;

namespace CompleteProject{
	public class EnemyMovement : MonoBehaviour
	{
		Transform player;
		PlayerHealth playerHealth;
		EnemyHealth enemyHealth;
		NavMeshAgent nav;

		void Awake ()
		{
			player = GameObject.FindGameObjectWithTag ("Player").transform;
			playerHealth = player.GetComponent <PlayerHealth> ();
			enemyHealth = GetComponent <EnemyHealth> ();
			nav = GetComponent <NavMeshAgent> ();
		}


		void Update ()
		{
			if(enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0)
			{
				nav.SetDestination (player.position);
			}
            else
			{
				nav.enabled = false;
			}
		}
	}
}
