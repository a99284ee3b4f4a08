using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;
namespace CompleteProject
{
    /// <summary>
    /// Fires along the barrel. It spawns a visual bullet prefab chosen by the stored gun power,
    /// while damage comes from a separate raycast.
    /// </summary>
    public class PlayerShooting : MonoBehaviour
    {
        public GameObject GunPower1;
        public GameObject GunPower2;
        public GameObject GunPower3;
        public GameObject GunPower4;
        public GameObject GunPower5;
        
        private GameObject oGunPower;
        private float timer;                                    // A timer to determine when to fire.
        public int damagePerShot = 20;                  // The damage inflicted by each bullet.
        public float timeBetweenBullets = 0.15f;        // The time between each shot.
        public float range = 100f;                      // The distance the gun can fire.


        private Ray shootRay;                                   // A ray from the gun end forwards.
        private RaycastHit shootHit;                            // A raycast hit to get information about what was hit.
        private int shootableMask;                              // A layer mask so the raycast only hits things on the shootable layer.
        private float bulletImpulse = 5f;
        private ParticleSystem gunParticles;                    // Reference to the particle system.
        private LineRenderer gunLine;                           // Reference to the line renderer.
        private AudioSource gunAudio;                           // Reference to the audio source.
        private Light gunLight;                                 // Reference to the light component.
        private int nGunPower;
        
        private float effectsDisplayTime = 0.2f;                // The proportion of the timeBetweenBullets that the effects will display for.

        void Awake()
        {
            // Create a layer mask for the Shootable layer.
            shootableMask = LayerMask.GetMask("Shootable");

            // Set up the references.
            gunParticles = GetComponent<ParticleSystem>();
            gunLine = GetComponent<LineRenderer>();
            gunAudio = GetComponent<AudioSource>();
            gunLight = GetComponent<Light>();
            // Default prefab, kept whenever "GunPower" is missing or outside 1 to 5.
            oGunPower = GunPower1;
        }
        void OnGUI()
        {
        }
        /// <summary>
        /// With the defaults, effects are hidden once timer reaches 0.15 × 0.2 = 0.03 s, so the
        /// line and light show only briefly after each shot.
        /// </summary>
        void Update()
        {
            // Add the time since Update was last called to the timer.
            timer += Time.deltaTime;


            // If a fire axis is being pressed and it's time to fire...
            if (CrossPlatformInputManager.GetAxisRaw("HorizontalFire") != 0 || CrossPlatformInputManager.GetAxisRaw("VerticalFire") != 0)
            {
                // Fire input only shoots once at least timeBetweenBullets has passed since the
                // last shot.
                if (timer >= timeBetweenBullets)
                {
                    // ... shoot the gun.
                    Shoot();
                }
            }

            // If the timer has exceeded the proportion of timeBetweenBullets that the effects should be displayed for...
            if (timer >= timeBetweenBullets * effectsDisplayTime)
            {
                // ... disable the effects.
                DisableEffects();
            }
        }


        /// <summary>
        /// Public so PlayerHealth can hide the line and light on death, after this script stops
        /// updating.
        /// </summary>
        public void DisableEffects()
        {
            // Disable the line renderer and the light.
            gunLine.enabled = false;
            gunLight.enabled = false;
        }

        void Shoot()
        {
            // Reset the timer.
            timer = 0f;

            // Play the gun shot audioclip.
            gunAudio.Play();

            // Enable the light.
            gunLight.enabled = true;

            // Stop the particles from playing if they were, then start the particles.
            gunParticles.Stop();
            // Stopping first restarts the burst even if the previous one is still playing.
            gunParticles.Play();

            // Set the line renderer's first position to be the end of the gun.
            gunLine.SetPosition(0, transform.position);

            // Set the shootRay so that it starts at the end of the gun and points forward from the barrel.
            shootRay.origin = transform.position;
            shootRay.direction = transform.forward;

            // Read on every shot, so a pickup or the entry screen changes the next bullet.
            if (PlayerPrefs.HasKey("GunPower"))
            {
                nGunPower = PlayerPrefs.GetInt("GunPower");
                if (nGunPower == 1)
                {
                    oGunPower = GunPower1;
                }
                else if (nGunPower == 2)
                {
                    oGunPower = GunPower2;
                }
                else if (nGunPower == 3)
                {
                    oGunPower = GunPower3;
                }
                else if (nGunPower == 4)
                {
                    oGunPower = GunPower4;
                }
                else if (nGunPower == 5)
                {
                    oGunPower = GunPower5;
                }
            }

            // Generate a bullet

            GameObject bullet = (GameObject)Instantiate(oGunPower, transform.position, transform.rotation);
            // The prefab needs a Rigidbody. Each bullet gets an impulse of 5 along the barrel and
            // is removed after 0.5 s.
            bullet.GetComponent<Rigidbody>().AddForce(transform.forward * bulletImpulse, ForceMode.Impulse);
            Destroy(bullet, 0.5f);

            // Perform the raycast against gameobjects on the shootable layer and if it hits something...
            if (Physics.Raycast(shootRay, out shootHit, range, shootableMask))
            {
                // Try and find an EnemyHealth script on the gameobject hit.
                EnemyHealth enemyHealth = shootHit.collider.GetComponent<EnemyHealth>();

                // If the EnemyHealth component exist...
                if (enemyHealth != null)
                {
                    // ... the enemy should take damage.
                    enemyHealth.TakeDamage(damagePerShot, shootHit.point);
                }


                // Set the second position of the line renderer to the point the raycast hit.
                gunLine.SetPosition(1, shootHit.point);
            }
            // If the raycast didn't hit anything on the shootable layer...
            else
            {
                // ... set the second position of the line renderer to the fullest extent of the gun's range.
                gunLine.SetPosition(1, shootRay.origin + shootRay.direction * range);
            }
        }
    }
}
