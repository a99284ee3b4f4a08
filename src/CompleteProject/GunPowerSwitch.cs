/*
 * Handles pickups the player's trigger touches. Each pickup plays one shared sound and destroys
 * the pickup. Power sources 1–5 write their level to the "GunPower" PlayerPrefs key, which the
 * shooting and bullet scripts read on each shot or hit, and show only the matching "GunPowerN"
 * child. A shield shows a "Shield" child for ten seconds. An aid box heals 50, capped at the
 * "PlayerStartingHealth" value that PlayerHealth.Awake stores, and updates the HP slider. Start
 * must find the tagged player, "HPSlider" and the sound before any pickup arrives.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

namespace CompleteProject
{

    public class GunPowerSwitch : MonoBehaviour
    {
        /// <summary>
        /// Must carry an AudioSource; Start reads it once and every pickup branch plays that same
        /// source.
        /// </summary>
        public GameObject PowersourceSound;

        private GameObject GunPower;
        private GameObject[] selectGun;
        private PlayerHealth playerHealth;
        private GameObject player;
        /// <summary>
        /// GetComponents returns every Slider on "HPSlider"; the aid branch writes only the first
        /// one.
        /// </summary>
        private UnityEngine.UI.Slider[] healthSlider;
        private AudioSource RecevedPowerSound;
        // Use this for initialization
        void Start()
        {
            player = GameObject.FindGameObjectWithTag("Player");
            // The aid branch changes this component's currentHealth directly rather than going
            // through TakeDamage.
            playerHealth = player.GetComponent<PlayerHealth>();
            healthSlider = GameObject.Find("HPSlider").GetComponents<UnityEngine.UI.Slider>();


            RecevedPowerSound = PowersourceSound.GetComponent<AudioSource>();

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnTriggerEnter(Collider other)
        {
            // Matches both the name a pickup has in the scene and the name with the "(Clone)"
            // suffix Unity gives Instantiate copies, so placed and spawned pickups both count.
            if (other.gameObject.name == "PowerSource1" || other.gameObject.name == "PowerSource1(Clone)")
            {
                RecevedPowerSound.Play();
                // The stored level lasts beyond this object; the next shot or bullet hit picks its
                // prefab or effect from it.
                PlayerPrefs.SetInt("GunPower", 1);
                
                // Exactly one of the five gun visuals is active after any power pickup; the other
                // four branches follow the same pattern.
                transform.FindChild("GunPower1").gameObject.SetActive(true);
                transform.FindChild("GunPower2").gameObject.SetActive(false);
                transform.FindChild("GunPower3").gameObject.SetActive(false);
                transform.FindChild("GunPower4").gameObject.SetActive(false);
                transform.FindChild("GunPower5").gameObject.SetActive(false);
                // Destroying the pickup keeps it from firing this trigger again.
                Destroy(other.gameObject);
            }
            // The checks are separate ifs, but a name can match at most one of them, so only one
            // branch runs per contact.
            if (other.gameObject.name == "PowerSource2" || other.gameObject.name == "PowerSource2(Clone)")
            {
                RecevedPowerSound.Play();
                PlayerPrefs.SetInt("GunPower", 2);
                
                transform.FindChild("GunPower1").gameObject.SetActive(false);
                transform.FindChild("GunPower2").gameObject.SetActive(true);
                transform.FindChild("GunPower3").gameObject.SetActive(false);
                transform.FindChild("GunPower4").gameObject.SetActive(false);
                transform.FindChild("GunPower5").gameObject.SetActive(false);
                Destroy(other.gameObject);
            }
            if (other.gameObject.name == "PowerSource3" || other.gameObject.name == "PowerSource3(Clone)")
            {
                RecevedPowerSound.Play();
                PlayerPrefs.SetInt("GunPower", 3);
                
                transform.FindChild("GunPower1").gameObject.SetActive(false);
                transform.FindChild("GunPower2").gameObject.SetActive(false);
                transform.FindChild("GunPower3").gameObject.SetActive(true);
                transform.FindChild("GunPower4").gameObject.SetActive(false);
                transform.FindChild("GunPower5").gameObject.SetActive(false);
                Destroy(other.gameObject);
            }
            if (other.gameObject.name == "PowerSource4" || other.gameObject.name == "PowerSource4(Clone)")
            {
                RecevedPowerSound.Play();
                PlayerPrefs.SetInt("GunPower", 4);
                
                transform.FindChild("GunPower1").gameObject.SetActive(false);
                transform.FindChild("GunPower2").gameObject.SetActive(false);
                transform.FindChild("GunPower3").gameObject.SetActive(false);
                transform.FindChild("GunPower4").gameObject.SetActive(true);
                transform.FindChild("GunPower5").gameObject.SetActive(false);
                Destroy(other.gameObject);
            }
            if (other.gameObject.name == "PowerSource5" || other.gameObject.name == "PowerSource5(Clone)")
            {
                RecevedPowerSound.Play();
                PlayerPrefs.SetInt("GunPower", 5);
                
                transform.FindChild("GunPower1").gameObject.SetActive(false);
                transform.FindChild("GunPower2").gameObject.SetActive(false);
                transform.FindChild("GunPower3").gameObject.SetActive(false);
                transform.FindChild("GunPower4").gameObject.SetActive(false);
                transform.FindChild("GunPower5").gameObject.SetActive(true);
                Destroy(other.gameObject);
            }
            if (other.gameObject.name == "Shield" || other.gameObject.name == "Shield(Clone)")
            {
                RecevedPowerSound.Play();
                // A second shield while one is active just keeps the child active.
                transform.FindChild("Shield").gameObject.SetActive(true);
                Destroy(other.gameObject);
                // Stopping the string-started coroutine first resets the countdown, so a second
                // shield within ten seconds lasts a full ten seconds from the second pickup.
                StopCoroutine("DisabledShield");
                StartCoroutine("DisabledShield");
            }
            if (other.gameObject.name == "AidBox" || other.gameObject.name == "AidBox(Clone)")
            {
                RecevedPowerSound.Play();
                transform.FindChild("AidEffect").gameObject.SetActive(true);
                Destroy(other.gameObject);
                // Without the stored maximum no healing happens, but the slider is still set to
                // the current health below.
                if (PlayerPrefs.HasKey("PlayerStartingHealth"))
                {
                    int nMaxHealth = PlayerPrefs.GetInt("PlayerStartingHealth");  //Full Health
                    // For example, with a maximum of 100: health 30 becomes 80, while health 80
                    // gives 130, which is not below 100, so health becomes 100.
                    if (playerHealth.currentHealth + 50 < nMaxHealth)
                    {
                        playerHealth.currentHealth = playerHealth.currentHealth + 50;
                    }
                    else
                    {
                        playerHealth.currentHealth = nMaxHealth;
                    }
                }
                // Keeps the bar in step with the health change made here.
                healthSlider[0].value = playerHealth.currentHealth;

                // Nothing stops an earlier run, so with two aid pickups within three seconds the
                // first timer hides the effect.
                StartCoroutine("DisabledAIdEffect");
            }
        }
        /// <summary>
        /// Hides the shield ten seconds after the most recent shield pickup, because each pickup
        /// stops the previous run.
        /// </summary>
        IEnumerator DisabledShield()
        {
            yield return new WaitForSeconds(10);
            transform.FindChild("Shield").gameObject.SetActive(false);
        }
        /// <summary>
        /// Hides the aid effect three seconds after the pickup that started this run.
        /// </summary>
        IEnumerator DisabledAIdEffect()
        {
            yield return new WaitForSeconds(3);
            transform.FindChild("AidEffect").gameObject.SetActive(false);
        }
    }
}
