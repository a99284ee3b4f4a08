/*
 * Periodically spawns one of five pickup prefabs at a random point inside a configurable box. Each
 * spawn is destroyed after the same number of seconds as the spawn interval. If the point falls
 * inside a 6-by-6 square around the Enemy in the XZ plane, its z coordinate is replaced with this
 * spawner's own z.
 */
using UnityEngine;

public class LandMineManager : MonoBehaviour
{
	public GameObject PowerSource1;
	public GameObject PowerSource2;
	public GameObject PowerSource3;
	public GameObject PowerSource4;
	public GameObject PowerSource5;

	public float lifespan = 6;

	public float MinX = -5;
	public float MaxX = 5;
	public float MinY = 0.6f;
	public float MaxY = 0.6f;
	public float MinZ = -5;
	public float MaxZ = 5;

	private GameObject oGunPower;
	private int spawnGun;

	public GameObject Enemy;

	private float counter;
	/// <summary>
	/// Filled in Start from the five inspector slots, in order. The random index in SpawnGunPower
	/// picks from it.
	/// </summary>
	private GameObject[] aGunPower=new GameObject[5];

	void Start()
	{
		aGunPower[0] =PowerSource1;
		aGunPower[1] =PowerSource2;
		aGunPower[2] =PowerSource3;
		aGunPower[3] =PowerSource4;
		aGunPower[4] =PowerSource5;

		counter = lifespan;

	}

	void Update()
	{
		// Counts down by frame time. On reaching zero, the counter resets to lifespan, giving one
		// spawn per lifespan seconds.
		counter -= Time.deltaTime;

		if (counter <= 0)
		{
			SpawnGunPower ();
			counter = lifespan;
		}
	}


	void SpawnGunPower()
	{

		// The integer overload of Random.Range excludes its maximum, so this yields 0 to 4, one
		// per array slot.
		spawnGun = Random.Range (0, 5);
		float x1 = Random.Range (MinX, MaxX);
		float y1 = Random.Range (MinY, MaxY);
		float z1 = Random.Range (MinZ, MaxZ);

		// Checking Enemy tank
		if(Enemy != null){
			// Example: with the enemy at x=1 and z=2, a roll of x1=2 and z1=4 lies inside both
			// open ranges (-2, 4) and (-1, 5), so z1 is moved to the spawner's z.
			if (Enemy.transform.position.x - 3 < x1) {
				if (x1 < Enemy.transform.position.x + 3) {
					if (Enemy.transform.position.z - 3 < z1) {
						if (z1 < Enemy.transform.position.z + 3) {
							z1 = transform.position.z;
						}
					}
				}
			}
		}

		GameObject gPowerSource = (GameObject)Instantiate(aGunPower [spawnGun],new Vector3(x1,y1,z1),Quaternion.identity);
		Destroy (gPowerSource, lifespan);

	}



}
