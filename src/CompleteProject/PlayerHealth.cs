using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace CompleteProject
{
    /// <summary>
    /// Holds player health, drives the damage flash, and shuts down movement and shooting once
    /// health reaches zero.
    /// </summary>
    public class PlayerHealth : MonoBehaviour
    {
        public int startingHealth = 100;
        public int currentHealth;
        public Slider healthSlider;
        public Image damageImage;
        public AudioClip deathClip;
        public float flashSpeed = 5f;
        public Color flashColour = new Color(1f, 0f, 0f, 0.1f);


        Animator anim;
        AudioSource playerAudio;
        PlayerMovement playerMovement;
        PlayerShooting playerShooting;
        bool isDead;
        bool damaged;


        void Awake()
        {
            anim = GetComponent<Animator>();
            playerAudio = GetComponent<AudioSource>();
            playerMovement = GetComponent<PlayerMovement>();
            playerShooting = GetComponentInChildren<PlayerShooting>();

            currentHealth = startingHealth;

            // Stored so GunPowerSwitch can cap aid healing at this value.
            PlayerPrefs.SetInt("PlayerStartingHealth", currentHealth);
        }

        /// <summary>
        /// TakeDamage sets damaged and this clears it, so the flash colour is applied for one frame
        /// and then fades at flashSpeed.
        /// </summary>
        void Update()
        {
            // If the player has just been damaged...
            if (damaged)
            {
                // ... set the colour of the damageImage to the flash colour.
                damageImage.color = flashColour;
            }
            else
            {
                // Otherwise, transition the colour back to clear.
                damageImage.color = Color.Lerp(damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
            }

            // Reset the damaged flag.
            damaged = false;
        }

        /// <summary>
        /// Health is not clamped and can go below zero. isDead makes Death run only once.
        /// </summary>
        public void TakeDamage(int amount)
        {
            // Set the damaged flag so the screen will flash.
            damaged = true;

            // Reduce the current health by the damage amount.
            currentHealth -= amount;

            // Set the health bar's value to the current health.
            healthSlider.value = currentHealth;

            // Play the hurt sound effect.
            playerAudio.Play();

            // If out of health and not dead yet...
            if (currentHealth <= 0 && !isDead)
            {
                // ... it should die.
                Death();
            }
        }
        void Death()
        {
            // Set the death flag so this function won't be called again.
            isDead = true;

            // Tell the animator that the player is dead.
            anim.SetTrigger("Die");

            // Set the audiosource to play the death clip and play it (this will stop the hurt sound from playing).
            playerAudio.clip = deathClip;
            playerAudio.Play();

            // Turn off the movement and shooting scripts.
            playerShooting.DisableEffects();
            // Effects are turned off before the shooting script is disabled, since its Update
            // would no longer do it.
            playerMovement.enabled = false;
            playerShooting.enabled = false;
        }

        public void RestartLevel()
        {
        }
    }
}
