/*
 * Sends the nav agent once toward a fixed point in Awake. It disables the agent when the enemy or
 * the player has no health left.
 */
using UnityEngine;

namespace CompleteProject{
	public class EnemyCircleMovement : MonoBehaviour
	{
		Vector3 location1 = new Vector3(-6.0f,3.5f,4.68f);
		Vector3 location2 = new Vector3(-5.0f,0.0f,-7.0f);
		Vector3 location3 = new Vector3(5.0f,0.0f,-5.0f);
		Vector3 location4 = new Vector3(5.0f,0.0f,5.0f);
		
		Transform player;
		PlayerHealth playerHealth;
		EnemyHealth enemyHealth;
		NavMeshAgent nav;
		bool start;

		void Awake ()
		{
			player = GameObject.FindGameObjectWithTag ("Player").transform;
			playerHealth = player.GetComponent <PlayerHealth> ();
			enemyHealth = GetComponent <EnemyHealth> ();
			nav = GetComponent <NavMeshAgent> ();
			
			nav.SetDestination(location2);
		}


		void Update ()
		{
			// The empty branch leaves the agent heading to its Awake destination.
			if(enemyHealth.currentHealth > 0f && playerHealth.currentHealth > 0)
			{
			}
            else
			{
				nav.enabled = false;
			}
		}
	}
}
