/*
 * Fires a GunPower1 bullet toward the object's left with a fixed impulse of 2 every BulletWait
 * seconds, after a five-second start delay. Each bullet lasts half a second.
 */
using UnityEngine;
using System.Collections;
//個別体を表す
	public class EnemyShootingPlayer : MonoBehaviour
	{
		public GameObject GunPower1;
		AudioSource gunAudio;
		bool StartShoot;
		Vector3 center = new Vector3 (0.0f, 0.0f, 0.0f);
		float bulletImpulse = 2.0f;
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
			counter -= Time.deltaTime;
			if (counter <= 0&&StartShoot) {
				Shoot ();
				counter = BulletWait;
				}
		}
		void Shoot ()
			{
				gunAudio.Play ();
			//指定の位置にオブジェクトを複製(パーティクル再生と同じ)
			GameObject bullet = (GameObject)Instantiate(GunPower1,transform.position,transform.rotation);
			// -transform.right is the object's left direction in world space.
			bullet.GetComponent<Rigidbody>().AddForce(-transform.right * bulletImpulse, ForceMode.Impulse);
			Destroy(bullet,0.5f);
				}
		IEnumerator WaitShooting(){
			yield return new WaitForSeconds (5);
			StartShoot = true;
		}
			}
