/*
 * Trigger volume that sends the tank named Enemy_Tank1, when it enters, toward the position of the
 * next waypoint object.
 */
using UnityEngine;

namespace CompleteProject
{
	public class PathManager : MonoBehaviour
	{
		public GameObject nextDes;

		void OnTriggerEnter (Collider other)
		{

			// Only a collider with exactly this name is redirected. Any other collider entering
			// the trigger is ignored.
			if (other.name == "Enemy_Tank1") {
				other.gameObject.GetComponent<UnityEngine.NavMeshAgent> ().SetDestination (nextDes.transform.position);
			}


		}
	}
}
