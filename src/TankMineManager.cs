/*
 * Every lifespan seconds, spawns four copies of one prefab, chosen at random from five, at random
 * points inside a box. Each copy gets an impulse along this object's right axis: the first copy is
 * pushed the other way from the three that follow. Each copy is destroyed 5 seconds after it
 * spawns. A point that falls within 3 units of Enemy in both x and z has its z replaced by this
 * object's z. Start fills the prefab array and the countdown, and Update drives the spawning.
 */
using UnityEngine;

public class TankMineManager : MonoBehaviour
{
    #region Variables

    public GameObject PowerSource1;
    public GameObject PowerSource2;
    public GameObject PowerSource3;
    public GameObject PowerSource4;
    public GameObject PowerSource5;

    private GameObject oGunPower;
    /// <summary>
    /// Filled from the five PowerSource fields in Start and indexed by spawnGun.
    /// </summary>
    private GameObject[] aGunPower = new GameObject[5];

    private int spawnGun;

    public GameObject Enemy;

    #endregion

    #region Unity Callbacks

    /// <summary>
    /// Seconds between spawn batches; this is also the first countdown.
    /// </summary>
    public float lifespan = 6f;		
    public float MinX = -5f;      
    public float MaxX = 5f;     
    /// <summary>
    /// MinY equals MaxY, so every spawn height is fixed at 0.6.
    /// </summary>
    public float MinY = 0.6f;     
    public float MaxY = 0.6f;     
    public float MinZ = -5f;      
    public float MaxZ = 5f;     

    private float counter;

    void Start()
    {
        aGunPower[0] = PowerSource1;
        aGunPower[1] = PowerSource2;
        aGunPower[2] = PowerSource3;
        aGunPower[3] = PowerSource4;
        aGunPower[4] = PowerSource5;

        counter = lifespan;
    }

    void Update()
    {
        counter -= Time.deltaTime;
        // The counter is reset to lifespan instead of carrying over the overshoot, so each gap
        // between batches is at least lifespan seconds.
        if (counter <= 0)
        {
            SpawnGunPowerForce();
            counter = lifespan;
        }
    }

    #endregion

    #region Custom Methods

    void SpawnGunPowerForce()
    {
		// The int overload excludes the maximum, giving 0 to 4; all four clones in a batch use
		// this one prefab.
		spawnGun = Random.Range(0, 5);

        float xPos = Random.Range(MinX, MaxX);
        float yPos = Random.Range(MinY, MaxY);
        float zPos = Random.Range(MinZ, MaxZ);

        #region Posicion aleatorea que no se sobreponga a la del player

        // Only a point strictly inside the 6 by 6 square around Enemy in x and z is changed: its z
        // becomes this object's z and x is kept. Example: with Enemy at x 0, z 0, a draw of x 1, z
        // -2 is moved, while x 4 is left alone.
        if (Enemy != null)
        {
            if (Enemy.transform.position.x - 3f < xPos)
            {
                if (xPos < Enemy.transform.position.x + 3f)
                {
                    if (Enemy.transform.position.z - 3f < zPos)
                    {
                        if (zPos < Enemy.transform.position.z + 3f)
                        {
                            zPos = transform.position.z;
                        }
                    }
                }
            }
        }

        #endregion

        // The prefab must carry a Rigidbody, or GetComponent returns null and AddForce throws.
        // This clone is pushed along -right and the other three along +right, each with an impulse
        // of 5.
        GameObject GunPower1Clone = (GameObject)Instantiate(aGunPower[spawnGun], new Vector3(xPos, yPos, zPos), Quaternion.identity);
        GunPower1Clone.GetComponent<Rigidbody>().AddForce(-transform.right * 5f, ForceMode.Impulse);
        // With the default lifespan of 6, each clone is gone before the next batch spawns.
        Destroy(GunPower1Clone, 5f);

        xPos = Random.Range(MinX, MaxX);
        yPos = Random.Range(MinY, MaxY);
        zPos = Random.Range(MinZ, MaxZ);

        #region Posicion aleatorea que no se sobreponga a la del player

        if (Enemy != null)
        {
            if (Enemy.transform.position.x - 3f < xPos)
            {
                if (xPos < Enemy.transform.position.x + 3f)
                {
                    if (Enemy.transform.position.z - 3f < zPos)
                    {
                        if (zPos < Enemy.transform.position.z + 3f)
                        {
                            zPos = transform.position.z;
                        }
                    }
                }
            }
        }

        #endregion

        GameObject GunPower2Clone = (GameObject)Instantiate(aGunPower[spawnGun], new Vector3(xPos, yPos, zPos), Quaternion.identity);
        GunPower2Clone.GetComponent<Rigidbody>().AddForce(transform.right * 5f, ForceMode.Impulse);
        Destroy(GunPower2Clone, 5f);

        xPos = Random.Range(MinX, MaxX);
        yPos = Random.Range(MinY, MaxY);
        zPos = Random.Range(MinZ, MaxZ);

        #region Posicion aleatorea que no se sobreponga a la del player

        if (Enemy != null)
        {
            if (Enemy.transform.position.x - 3f < xPos)
            {
                if (xPos < Enemy.transform.position.x + 3f)
                {
                    if (Enemy.transform.position.z - 3f < zPos)
                    {
                        if (zPos < Enemy.transform.position.z + 3f)
                        {
                            zPos = transform.position.z;
                        }
                    }
                }
            }
        }

        #endregion

        GameObject GunPower3Clone = (GameObject)Instantiate(aGunPower[spawnGun], new Vector3(xPos, yPos, zPos), Quaternion.identity);
        GunPower3Clone.GetComponent<Rigidbody>().AddForce(transform.right * 5f, ForceMode.Impulse);
        Destroy(GunPower3Clone, 5f);

        xPos = Random.Range(MinX, MaxX);
        yPos = Random.Range(MinY, MaxY);
        zPos = Random.Range(MinZ, MaxZ);

        #region Posicion aleatorea que no se sobreponga a la del player

        if (Enemy != null)
        {
            if (Enemy.transform.position.x - 3f < xPos)
            {
                if (xPos < Enemy.transform.position.x + 3f)
                {
                    if (Enemy.transform.position.z - 3f < zPos)
                    {
                        if (zPos < Enemy.transform.position.z + 3f)
                        {
                            zPos = transform.position.z;
                        }
                    }
                }
            }
        }

        #endregion

        GameObject GunPower4Clone = (GameObject)Instantiate(aGunPower[spawnGun], new Vector3(xPos, yPos, zPos), Quaternion.identity);
        GunPower4Clone.GetComponent<Rigidbody>().AddForce(transform.right * 5f, ForceMode.Impulse);
        Destroy(GunPower4Clone, 5f);

    }

    #endregion
}
