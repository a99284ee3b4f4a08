/*
 * When this bullet's trigger touches an object tagged "Enemy", picks the hit effect that matches
 * the "GunPower" PlayerPrefs level, destroys the bullet, and spawns that effect at the bullet's
 * position for half a second. If the key is missing or holds a value outside 1–5, the previous
 * choice is kept, which starts as HitEffect1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Power2Bullet : MonoBehaviour {
    
    public GameObject HitEffect1;
    public GameObject HitEffect2;
    public GameObject HitEffect3;
    public GameObject HitEffect4;
    public GameObject HitEffect5;


    private int nGunPower;
    private GameObject oHitEffect;

    // Use this for initialization
    void Start () {
		oHitEffect = HitEffect1;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnTriggerEnter(Collider other)
    {
        // Contacts with untagged objects or other tags are ignored, and the bullet keeps flying.
        if (other.gameObject.tag == "Enemy")
        {
            if (PlayerPrefs.HasKey("GunPower"))
            {
                nGunPower = PlayerPrefs.GetInt("GunPower");
                if (nGunPower == 1)
                {
                    oHitEffect = HitEffect1;
                }
                else if (nGunPower == 2)
                {
                    oHitEffect = HitEffect2;
                }
                else if (nGunPower == 3)
                {
                    oHitEffect = HitEffect3;
                }
                else if (nGunPower == 4)
                {
                    oHitEffect = HitEffect4;
                }
                else if (nGunPower == 5)
                {
                    oHitEffect = HitEffect5;
                }
            }
            // Destroy takes effect at the end of the frame, so the transform read on the next line
            // is still valid.
            Destroy(gameObject);
            GameObject HitEff = (GameObject)Instantiate(oHitEffect, gameObject.transform.position, Quaternion.identity);
            // Removes the spawned effect half a second later.
            Destroy(HitEff, 0.5f);
        }
    }
    void Explode()
    {
        Destroy(this.gameObject);
    }
}
