/*
 * Tracks enemy health and handles death and removal. TakeDamage lowers health, shows it on the
 * slider and plays hit particles at the hit point; at zero or below it calls Death. Death marks
 * the enemy dead, turns its collider into a trigger, fires "Dead" and plays the death clip.
 * StartSinking spawns one explosion, stops navigation and physics, sinks the body in Update, adds
 * scoreValue to ScoreManager.score and destroys it after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
	public class EnemyHealth : MonoBehaviour
	{
		public int startingHealth = 100;
		public int currentHealth;
		public float sinkSpeed = 2.5f;
		public int scoreValue = 10;
		public AudioClip deathClip;
		public Slider healthSlider;
		public bool isMultipleEnemy;

		Animator anim;
		AudioSource enemyAudio;
		ParticleSystem hitParticles;
		CapsuleCollider capsuleCollider;
		bool isDead;
		bool isSinking;

		public GameObject LandmineParticles;
		ParticleSystem explosion;
		bool isExplosion;
		string sTimerFlag;

		void Awake ()
		{
			anim = GetComponent <Animator> ();
			enemyAudio = GetComponent <AudioSource> ();
			hitParticles = GetComponentInChildren <ParticleSystem> ();
			capsuleCollider = GetComponent <CapsuleCollider> ();
			
			currentHealth = startingHealth;
		}


		void Update ()
		{
			if(isSinking)
			{
				transform.Translate (-Vector3.up * sinkSpeed * Time.deltaTime);
			}
		}


		public void TakeDamage (int amount, Vector3 hitPoint)
		{
			// Hits after death are ignored, so Death runs only once.
			if(isDead)
				return;

			enemyAudio.Play ();

			currentHealth -= amount;

			healthSlider.value = currentHealth;
			hitParticles.transform.position = hitPoint;
			hitParticles.Play();

			if(currentHealth <= 0)
			{
				Death ();
			}
		}


		void Death ()
		{
			isDead = true;

			// As a trigger the collider stops blocking other colliders.
			capsuleCollider.isTrigger = true;

			anim.SetTrigger ("Dead");

			enemyAudio.clip = deathClip;
			enemyAudio.Play ();
		}


		public void StartSinking ()
		{
			// isExplosion keeps repeated calls from spawning more than one effect.
			if(!isExplosion){
				//指定の位置にオブジェクトを複製(パーティクル再生と同じ)
				GameObject ExplosionParticles = (GameObject)Instantiate(LandmineParticles,transform.position,Quaternion.identity);
				Destroy (ExplosionParticles, 2.0f);
				isExplosion = true;
			}
			GetComponent <NavMeshAgent> ().enabled = false;
			GetComponent <Rigidbody> ().isKinematic = true;
			isSinking = true;
			ScoreManager.score += scoreValue;
			Destroy (gameObject, 2f);
			// A single enemy also switches the PlayerPrefs "Timer" from "ON" to "OFF"; other
			// values are left unchanged.
			if(!isMultipleEnemy){
				StopTimer();
			}
		}

		void StopTimer(){
			if (PlayerPrefs.HasKey ("Timer")) {
				sTimerFlag = PlayerPrefs.GetString ("Timer");
			if (sTimerFlag == "ON") {
					PlayerPrefs.SetString ("Timer",  "OFF");
				}
		}
	}
	}
}
