using UnityEngine;
using System.Collections;

/// <summary>
/// Handles firing, a 30-round magazine, reloads, critical hits and shot effects.
/// </summary>
public class PlayerShooting : MonoBehaviour
{
    public static bool crit;
    public static int critInt = 9;
    /// <summary>
    /// Static and can be changed elsewhere; Start resets it for each scene.
    /// </summary>
    public static float timeBetweenBullets = 0.15f;		// The time between each shot.
    public static float reloadTime = 0.5f;

    public float range = 100f;							// The distance the gun can fire.
    public AudioClip reloadClip;
    public AudioClip shootClip;
    public GameObject bullets;

    Animator reloadAnim;
    int damagePerShot;                                  // The damage inflicted by each bullet.
    int ammo = 30;
    int critical;
	float timer;                                        // A timer to determine when to fire.
    Ray shootRay;                                       // A ray from the gun end forwards.
    RaycastHit shootHit;                                // A raycast hit to get information about what was hit.
    int shootableMask;                                  // A layer mask so the raycast only hits things on the shootable layer.
    ParticleSystem gunParticles;                        // Reference to the particle system.
    LineRenderer gunLine;                               // Reference to the line renderer.
    AudioSource gunAudio;                               // Reference to the audio source.
    Light gunLight;                                     // Reference to the light component.
    /// <summary>
    /// Effects show for 20% of the shot interval, e.g. 0.03 s at 0.15 s.
    /// </summary>
    float effectsDisplayTime = 0.2f;                    // The proportion of the timeBetweenBullets that the effects will display for.
    bool reloading;


    void Awake()
    {
        // Create a layer mask for the Shootable layer.
        shootableMask = LayerMask.GetMask("Shootable");

        // Set up the references.
        gunParticles = GetComponent<ParticleSystem>();
        gunLine = GetComponent<LineRenderer>();
        gunAudio = GetComponent<AudioSource>();
        gunLight = GetComponent<Light>();
        reloadAnim = bullets.GetComponent<Animator>();

        // Speed 100 makes the ammo display snap to its new state.
        reloadAnim.speed = 100f;

        if (SoundRefs.muted == "true")
        {
            gunAudio.volume = 0f;
        }
        if (SoundRefs.masterVolume <= 0f)
        {
            gunAudio.volume = 0f;
        }
        if (SoundRefs.soundVolume <= 0f)
        {
            gunAudio.volume = 0f;
        }

        if (SoundRefs.muted == "false" && SoundRefs.masterVolume > 0f && SoundRefs.soundVolume > 0f)
        {
            gunAudio.volume = (SoundRefs.masterVolume + SoundRefs.soundVolume);
        }
    }

    void Start()
    {
        timeBetweenBullets = 0.15f; // Reset the fire rate.
        critInt = 9; // Reset the crit chance.
    }


    void Update()
    {
        if (SoundRefs.muted == "true")
        {
            gunAudio.volume = 0f;
        }
        if (SoundRefs.masterVolume <= 0f)
        {
            gunAudio.volume = 0f;
        }
        if (SoundRefs.soundVolume <= 0f)
        {
            gunAudio.volume = 0f;
        }

        if (SoundRefs.muted == "false" && SoundRefs.masterVolume > 0f && SoundRefs.soundVolume > 0f)
        {
            gunAudio.volume = (SoundRefs.masterVolume + SoundRefs.soundVolume);
        }

        // In slow motion the reload animation runs at 0.85 of real time.
        if (PowerUps.slowMo == true && reloading == true && PauseMenu.paused == false)
        {
            reloadAnim.speed = (0.85f / Time.timeScale);
        }

        // Add the time since Update was last called to the timer.
        timer += Time.deltaTime;

        // If the Fire1 button is being press and it's time to fire...
        if (PowerUps.slowMo == true && reloading == false && ammo > 0 && Input.GetButton("Fire") && timer >= timeBetweenBullets * Time.timeScale && PauseMenu.paused == false)
        {
            // ... shoot the gun.
            Shoot();
        }

        if (PowerUps.slowMo == false && reloading == false && ammo > 0 && Input.GetButton("Fire") && timer >= timeBetweenBullets && PauseMenu.paused == false)
        {
            // ... shoot the gun.
            Shoot();
        }

        // Firing with an empty magazine starts a reload instead.
        if (PowerUps.slowMo == true && reloading == false && ammo <= 0 && Input.GetButton("Fire") && timer >= timeBetweenBullets * Time.timeScale && PauseMenu.paused == false)
        {
            // ... start reloading.
            Empty();
        }

        if (PowerUps.slowMo == false && reloading == false && ammo <= 0 && Input.GetButton("Fire") && timer >= timeBetweenBullets && PauseMenu.paused == false)
        {
            // ... start reloading.
            Empty();
        }

        // If the timer has exceeded the proportion of timeBetweenBullets that the effects should be displayed for...
        if (timer >= timeBetweenBullets * effectsDisplayTime)
        {
            // ... disable the effects.
            DisableEffects();
        }

        // Manual reload only works when the magazine is not full.
        if (Input.GetButton("Reload") && reloading == false && ammo != 30 && PauseMenu.paused == false)
        {
            reloading = true;
            // Dividing by timeScale makes the animation run at real-time speed.
            reloadAnim.speed = (1f / Time.timeScale);
            reloadAnim.SetTrigger("Reloaded");
            StartCoroutine(Reload());
            gunAudio.Play();
        }
    }


    public void DisableEffects()
    {
        // Disable the line renderer and the light.
        gunLine.enabled = false;
        gunLight.enabled = false;
    }

    void Empty()
    {
        reloading = true;
        reloadAnim.speed = (1f / Time.timeScale);
        reloadAnim.SetTrigger("Shot");
        StartCoroutine(Reload());
        gunAudio.Play();
    }

    void Shoot ()
    {
        // Reset the timer.
        timer = 0f;

        // Unlimited ammo uses no rounds and skips the shot animation.
        if (ammo > 0 && PowerUps.unlimited == false)
        {
            //Change Shooting audio
            gameObject.GetComponent<AudioSource>().clip = shootClip;
            // Lower Ammo by one

            ammo = ammo - 1;
            // Play shooting animation
            reloadAnim.SetTrigger("Shot");

            gunAudio.Play();
        }

        if (PowerUps.unlimited == true)
        {
            //Change Shooting audio
            gameObject.GetComponent<AudioSource>().clip = shootClip;

            // Play shooting sound
            gunAudio.Play();
        }

        // Enable the light.
        gunLight.enabled = true;

        // Stop the particles from playing if they were, then start the particles.
        gunParticles.Stop ();
        // Stopping first restarts the particles on every shot.
        gunParticles.Play ();

        // Enable the line renderer and set it's first position to be the end of the gun.
        gunLine.enabled = true;
        gunLine.SetPosition (0, transform.position);

        // Set the shootRay so that it starts at the end of the gun and points forward from the barrel.
        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;

        // Perform the raycast against gameobjects on the shootable layer and if it hits something...
        if (Physics.Raycast (shootRay, out shootHit, range, shootableMask))
        {
            // Try and find an EnemyHealth script on the gameobject hit.
            EnemyHealth enemyHealth = shootHit.collider.GetComponent <EnemyHealth> ();

            // If the EnemyHealth component exist...
            if (enemyHealth != null)
            {
                // ... the enemy should take damage.

                // Critical Hit code
                if (PowerUps.slowMo == true)
                {
                    // In slow motion the roll is 0 to 88, so a crit at 9 or below is a bit more
                    // likely: 10 in 89 instead of 10 in 99.
                    critical = Random.Range(0, 89);
                }
                else
                {
                    critical = Random.Range(0, 99);
                }

                if (critical <= critInt)
                {
                    crit = true;
                    // Crits deal 28 to 39 and normal hits 14 to 19; the upper bound is excluded.
                    damagePerShot = Random.Range(28, 40);
                }
                else
                {
                    crit = false;
                    damagePerShot = Random.Range(14, 20);
                }

                enemyHealth.TakeDamage (damagePerShot, shootHit.point);
            }

            // Set the second position of the line renderer to the point the raycast hit.
            gunLine.SetPosition (1, shootHit.point);
        }
        // If the raycast didn't hit anything on the shootable layer...
        else
        {
            // ... set the second position of the line renderer to the fullest extent of the gun's range.
            gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
        }
    }

    /// <summary>
    /// Reload takes three waits of timeScale seconds, so about 3 real seconds in slow motion. The
    /// magazine refills only at the end.
    /// </summary>
    IEnumerator Reload()
    {
        if (PowerUps.slowMo == true && reloading == true)
        {
            reloadAnim.speed = (0.85f / Time.timeScale);
        }

        // The shared audio source is switched to the reload sound; Shoot sets it back to the shot
        // sound.
        gameObject.GetComponent<AudioSource>().clip = reloadClip;
        gunAudio.Play();

        float i = 0;
        while (i < 3)
        {
            yield return new WaitForSeconds(1 * Time.timeScale);

            i++;
        }

        ammo = 30;
        reloadAnim.speed = 100f;
        reloadAnim.SetTrigger("Reloaded");
        reloading = false;
    }
} 
