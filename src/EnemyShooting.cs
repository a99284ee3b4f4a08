/*
 * Fires a GunPower1 bullet forward with impulse bulletImpulse every BulletWait seconds once a
 * five-second start delay passes. Each bullet is destroyed after half a second.
 */
using UnityEngine;
using System.Collections;
//個別体を表す
	public class EnemyShooting : MonoBehaviour
	{
		public GameObject GunPower1;
		AudioSource gunAudio;
		bool StartShoot;
		public float bulletImpulse = 2.0f;
		int nGunPower;
		public float BulletWait = 2;
		float counter;
		void Awake ()
		{
			gunAudio = GetComponent<AudioSource> ();
		}
		void Start() {
			counter = BulletWait;
			StartCoroutine (WaitShooting ());
		}

		void Update() {
			// The counter also falls during the delay, so the first shot comes right after
			// StartShoot is set.
			counter -= Time.deltaTime;
			if (counter <= 0 && StartShoot) {
				Shoot ();
				counter = BulletWait;
			}
		}
		void Shoot ()
		{
			gunAudio.Play ();
			//指定の位置にオブジェクトを複製(パーティクル再生と同じ)
			GameObject bullet = (GameObject)Instantiate(GunPower1,transform.position,transform.rotation);
			bullet.GetComponent<Rigidbody>().AddForce(transform.forward * bulletImpulse, ForceMode.Impulse);
			Destroy(bullet,0.5f);
			}
		IEnumerator WaitShooting(){
						yield return new WaitForSeconds (5);
						StartShoot = true;
			}
		}
