using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Tracks health, lives, healing over time and death. Lives are static so other scripts read them
/// directly.
/// </summary>
public class PlayerHealth: MonoBehaviour
{
	public static int lifes;
	public static bool dead;
	
    public int startingHealth = 100;            // The amount of health the player starts the game with.
    public int currentHealth;                   // The current health the player has.
    public Slider healthSlider;                 // Reference to the UI's health bar.
    public GameObject healthFill;               //Health bar  

    public Animator heart;                      // Animator Health
    public Image damageImage;                   // Reference to an image to flash on the screen on being hurt.
    public AudioClip deathClip;                 // The audio clip to play when the player dies.
    public float flashSpeed = 5f;               // The speed the damageImage will fade at.
    public Color flashColour = new Color(1f, 0f, 0f, 0.1f);     // The colour the damageImage is set to, to flash.
	
	public bool isDead;
    public GameObject scoreHolder;
    public Text lifesText;
    public Text extraLife;
    public GameObject musicController;
    public GameObject regenEffect;
    ParticleSystem regenPart;
    ScoreManager scoreManager;
    AudioSource music;
    Animator extraLifeAnim;
    ScoreHolder holder;
    
    
    
	Animator anim;                              // Reference to the Animator component.
	AudioSource playerAudio;                    // Reference to the AudioSource component.
    PlayerMovement playerMovement;              // Reference to the player's movement.
    PlayerShooting playerShooting;              // Reference to the PlayerShooting script.
    bool damageFlash;                           // True when the player gets damaged.
	bool damage;
    bool regen;
    IEnumerator regenRoutine;


    void Awake ()
    {
        scoreManager = GameObject.Find("ScoreText").GetComponent<ScoreManager>();
        extraLifeAnim = extraLife.GetComponent<Animator>();
        anim = GetComponent <Animator> ();
        regenPart = regenEffect.GetComponent<ParticleSystem>();

        playerAudio = GetComponent<AudioSource>();
        playerMovement = GetComponent <PlayerMovement> ();
        playerShooting = GetComponentInChildren <PlayerShooting> ();

        // Music is stopped on death.
        music = musicController.GetComponent<BackgroundMusic>().GetComponent<AudioSource>();

        // Set the initial health of the player.
        currentHealth = startingHealth;

        if (SoundRefs.muted == "true")
        {
            playerAudio.volume = 0f;
        }
        if (SoundRefs.masterVolume <= 0f)
        {
            playerAudio.volume = 0f;
        }
        if (SoundRefs.soundVolume <= 0f)
        {
            playerAudio.volume = 0f;
        }

        if (SoundRefs.muted == "false" && SoundRefs.masterVolume > 0f && SoundRefs.soundVolume > 0f)
        {
            playerAudio.volume = (SoundRefs.masterVolume + SoundRefs.soundVolume);
        }
	}

	void Start()
	{
        // Needs the ScoreHolder clone made by ScoreManager.Awake, so this runs in Start.
        holder = GameObject.Find("ScoreHolder(Clone)").GetComponent<ScoreHolder>();

		// The game knows player is alive
		if (ScoreHolder.savedLifes > 0)
        {
			lifes = ScoreHolder.savedLifes;
		}
		else
        {
			lifes = 3;
		}
		
		lifesText.text = "x  " + lifes;
		regen = true;
		dead = false;
		damage = false;

        StartCoroutine(regenRoutine = Regen());
	}
	
    void Update ()
    {
        {
            if (SoundRefs.muted == "true")
            {
                playerAudio.volume = 0f;
            }
            if (SoundRefs.masterVolume <= 0f)
            {
                playerAudio.volume = 0f;
            }
            if (SoundRefs.soundVolume <= 0f)
            {
                playerAudio.volume = 0f;
            }

            if (SoundRefs.muted == "false" && SoundRefs.masterVolume > 0f && SoundRefs.soundVolume > 0f)
            {
                playerAudio.volume = (SoundRefs.masterVolume + SoundRefs.soundVolume);
            }
        }

        // If the player has just been damaged...
        if(damageFlash)
        {
            // ... set the colour of the damageImage to the flash colour.
			damageImage.color = flashColour;
        }
        // Otherwise...
		else
        {
            // ... transition the colour back to clear.
			damageImage.color = Color.Lerp(damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
        }

        // Reset the damaged flag.
        damageFlash = false;
    }


    /// <summary>
    /// Each hit speeds up the heart animation by amount/20, e.g. 10 damage adds 0.5.
    /// </summary>
    public void TakeDamage (int amount)
    {
        // Set the damaged flag so the screen will flash.
        damageFlash = true;
		damage = true;
		// Stops healing now; the Regen loop waits before restarting it.
		regen = false;

        // Reduce the current health by the damage amount.
        currentHealth -= amount;

        
        // Set the health bar's value to the current health.
        healthSlider.value = currentHealth;

        // Play the hurt sound effect.
        playerAudio.Play();
		heart.speed += amount / 20f;

        // If the player has lost all it's health and the death flag hasn't been set yet...
        if (currentHealth <= 0 && !isDead)
        {
            // ... it should die.
            Death ();
        }
    }

	/// <summary>
	/// After a hit, waits 2 seconds, then after 4 more seconds heals 3 per second until health is
	/// full. A new hit clears regen and stops healing mid-loop.
	/// </summary>
	IEnumerator Regen()
    {
        while (true)
        {
			if (damage == true && isDead == false)
			{
				int i = 0;
			
				while (i < 2)
                {
					yield return new WaitForSeconds(1);
					i++;
				}
			
				regen = true;
				damage = false;
			}
			
			if (currentHealth < startingHealth && regen == true && isDead == false)
			{
				int i = 0;
			
				while (i < 100)
                {
					// The first four passes only wait, giving the delay before healing.
					if (i <= 3 && regen == true && isDead == false)
					{
						yield return new WaitForSeconds(1);
					}
					
					if (i > 3 && regen == true && isDead == false)
					{
						yield return new WaitForSeconds(1);
                        currentHealth += 3;
						regenPart.Play();
						healthSlider.value = currentHealth;
						// Each heal slows the heart by 0.05, undoing hit speed-ups.
						heart.speed -= 0.05f;
					}
				
					// Health is capped at startingHealth, since the last +3 can go over.
					if (currentHealth >= startingHealth && regen == true && isDead == false)
					{
						currentHealth = startingHealth;
                        regen = false;
						break;
					}
				
					i++;
				}
			}
			
			if (currentHealth >= startingHealth && PauseMenu.paused == false)
			{
				// At full health the heart runs at real-time speed, cancelling slow motion.
				heart.speed = (1f / Time.timeScale);
			}
			
			// Waits one frame so the loop does not freeze the game when idle.
			yield return null;
		}
	}

    /// <summary>
    /// Called once per death. Resets slow motion and time, uses up a life and saves the score
    /// before disabling the player.
    /// </summary>
    public void Death ()
    {
        music.Stop();
        Time.timeScale = 1f;
        PowerUps.slowMo = false;

        // Lives never go below 0.
        if (lifes > 0)
        {
            lifes -= 1;
        }

        holder.saveScore();
        
        // Set the death flag so this function won't be called again.
        isDead = true;
        

        // Turn off the image of the health bar
        healthFill.SetActive(false);

        heart.enabled = false;

        dead = true;
        regen = false;


        // Stops the running Regen loop, so a heal already waiting does not land.
        StopCoroutine(regenRoutine);

        // Turn off any remaining shooting effects.
        playerShooting.DisableEffects ();

        //Play death animation
        anim.SetTrigger("Die");

        // Set the audiosource to play the death sound and play it.
        playerAudio.clip = deathClip;
        playerAudio.Play();

        // Turn off the movement and shooting scripts.
        playerMovement.enabled = false;
        playerShooting.enabled = false;
    }

    /// <summary>
    /// Grants a life from a pickup, using the score manager's extra-life sound.
    /// </summary>
    public void SpecialAdd()
    {
        lifes += 1;
        extraLifeAnim.SetTrigger("ExtraLife");
        lifesText.text = "x  " + lifes;
        scoreManager.PlaySound();
    }
}
