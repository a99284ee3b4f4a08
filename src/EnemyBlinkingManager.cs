/*
 * After lifespan seconds (0.3 by default), enables each NavMeshAgent under Enemy. Stopping ensures
 * this happens only once.
 */
using UnityEngine;

public class EnemyBlinkingManager : MonoBehaviour {
	public float lifespan = 0.3f;
	private float originalRange;
	private float counter;
	private bool Stopping;
	public GameObject Smoke;
	public GameObject Enemy;
	private NavMeshAgent[] nav;

	void Awake()
	{
		// Collected in Awake, so agents added under Enemy later are not included.
		nav = Enemy.GetComponentsInChildren<NavMeshAgent>();
	}

	// Use this for initialization
	void Start () {
		counter = lifespan;
		Stopping = false;
	}
	
	// Update is called once per frame
	void Update () {
		counter -= Time.deltaTime;
		if (counter <= 0 && !Stopping) {
						OffMineSignal ();
						Stopping = true;
				}


	}

	void OffMineSignal(){
		for (int i=0; i<nav.Length; i++) {
			nav[i].enabled = true;
		}
	}
}
