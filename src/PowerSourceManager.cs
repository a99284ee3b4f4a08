/*
 * Same timed random spawner as the land mine version, but chooses among seven prefabs: five power
 * sources, a shield and an aid box. Each spawn lives for one interval. Points near the Enemy in
 * the XZ plane get the spawner's own z.
 */
using UnityEngine;

public class PowerSourceManager : MonoBehaviour
{
	public GameObject PowerSource1;
	public GameObject PowerSource2;
	public GameObject PowerSource3;
	public GameObject PowerSource4;
	public GameObject PowerSource5;
    public GameObject Shield;
    public GameObject AidBox;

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
    /// Its length must match the exclusive upper bound passed to Random.Range in SpawnGunPower,
    /// currently 7.
    /// </summary>
    private GameObject[] aGunPower = new GameObject[7];

	void Start()
	{
		aGunPower[0] =PowerSource1;
		aGunPower[1] =PowerSource2;
		aGunPower[2] =PowerSource3;
		aGunPower[3] =PowerSource4;
		aGunPower[4] =PowerSource5;
        aGunPower[5] = Shield;
        aGunPower[6] = AidBox;

		counter = lifespan;

	}

	void Update()
	{
		counter -= Time.deltaTime;

		if (counter <= 0)
		{
			SpawnGunPower ();
			counter = lifespan;
		}
	}


	void SpawnGunPower()
	{

        // The integer overload excludes the maximum, giving indices 0 to 6, so the shield and the
        // aid box can be picked.
        spawnGun = Random.Range(0, 7);
		float x1 = Random.Range (MinX, MaxX);
		float y1 = Random.Range (MinY, MaxY);
		float z1 = Random.Range (MinZ, MaxZ);

		// Checking Enemy tank
		if(Enemy != null){
			if (Enemy.transform.position.x - 3 < x1) {
				if (x1 < Enemy.transform.position.x + 3) {
					if (Enemy.transform.position.z - 3 < z1) {
						// Inside the 6-by-6 square centred on the enemy, the pickup is moved to
						// this spawner's z. The random x is kept.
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
