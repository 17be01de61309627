/*
 * Applies the power-up the player touches and times when it ends. OnTriggerEnter branches on the
 * pickup's tag. It changes static flags, other components' values and Time.timeScale, sets colors
 * and the popup text before ShowPopup, and starts coroutines that undo timed effects. Update
 * drains dur in real seconds to drive the power slider, and clearing SpawnPowerUps.spawned lets
 * the spawner place the next pickup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PowerUps : MonoBehaviour
{
    public static bool slowMo;
    public static bool speed;
    public static bool hero;
    public static bool unlimited;

    public GameObject ak47UI;
    public Animator heartAnim;
    public Material playerHero, playerMain;
    public GameObject player;
    public Slider powerSlider;
    public GameObject powerFill, puParent, puText1, puText2, ghost, spawnBall, collectSound,
                      regenEffect, hasteEffect, mystEffect, gunEffect, slowEffect, ghostEffect;

    private SpawnBallScript spawnBallScript;
    private Color colors;
    private PlayerHealth playerHealth;
    private PlayerMovement playerMovement;
    private Animator playerAnim;
    private Animator ak47Anim;
    /// <summary>
    /// Gun upgrade level, from 0 to 5; it also names the animator trigger, "Level1" to "Level5".
    /// </summary>
    private int ak47Int;
    private float dur;
    private ParticleSystem regen, haste, myst, gun, slow, immo, invis;

    void Awake()
    {
        regen = regenEffect.GetComponent<ParticleSystem>();
        haste = hasteEffect.GetComponent<ParticleSystem>();
        myst = mystEffect.GetComponent<ParticleSystem>();
        gun = gunEffect.GetComponent<ParticleSystem>();
        slow = slowEffect.GetComponent<ParticleSystem>();
        immo = ghostEffect.GetComponent<ParticleSystem>();
        invis = ghost.GetComponent<ParticleSystem>();

        playerHealth = GameObject.FindWithTag("Player").GetComponent<PlayerHealth>();
        playerMovement = GameObject.FindWithTag("Player").GetComponent<PlayerMovement>();
        spawnBallScript = spawnBall.GetComponent<SpawnBallScript>();
        playerAnim = playerMovement.anim;
        ak47Anim = ak47UI.GetComponent<Animator>();

        // Time.timeScale and these static flags persist across scene loads, so a timed effect cut
        // short by a reload would otherwise carry over.
        playerAnim.speed = 1f;
        Time.timeScale = 1f;
        slowMo = false;
        speed = false;
        hero = false;
        unlimited = false;
    }

    void Update()
    {
        if (dur > 0f && !PauseMenu.paused)
        {
            // Dividing by timeScale gives real time: at scale 0.5 a frame with 0.01 s of scaled
            // time counts as 0.02 s, so the bar drains in 15 real seconds during slow motion too.
            dur -= Time.deltaTime / Time.timeScale;
        }

        powerSlider.value = dur;

        if (powerSlider.value == 0f && !PauseMenu.paused)
        {
            powerFill.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "OrangePowerUp")
        {
            Destroy(other.gameObject);

            // At level 5 the pickup is still consumed and the spawner released, but there is no
            // upgrade and no popup.
            if (ak47Int < 5)
            {
                ak47Int++;

                // The fire delay drops 0.01 and crit rises 2 only while the delay is above 0.1.
                if (PlayerShooting.timeBetweenBullets > 0.1f)
                {
                    PlayerShooting.timeBetweenBullets -= 0.01f;
                    PlayerShooting.critInt += 2;
                }

                ak47Anim.SetTrigger("Level" + ak47Int);

                colors = new Color(1f, 0.5f, 0f, 1f);
                SetPuText("GUN UPGRADED");
                ShowPopup();
                gun.Play();
            }

            SpawnPowerUps.spawned = false;
        }

        if (other.tag == "GreenPowerUp")
        {
            Destroy(other.gameObject);

            // The popup and particles play even when health is already full.
            if (playerHealth.currentHealth < playerHealth.startingHealth)
            {
                playerHealth.currentHealth = playerHealth.startingHealth;
                playerHealth.healthSlider.value = playerHealth.currentHealth;
                playerHealth.heart.speed = 1f;
            }

            SpawnPowerUps.spawned = false;
            colors = new Color(0f, 1f, 0.1f, 1f);
            SetPuText("REGENERATION");
            ShowPopup();
            regen.Play();
        }

        if (other.tag == "RedPowerUp")
        {
            Destroy(other.gameObject);
            speed = true;
            playerAnim.speed++;
            powerFill.SetActive(true);
            dur = 15f;
            colors = new Color(1f, 0f, 0f, 1f);
            SetPuText("HASTE");
            ShowPopup();
            StartCoroutine(StopPU());
            haste.Play();
        }

        if (other.tag == "BluePowerUp")
        {
            Destroy(other.gameObject);
            slowMo = true;
            // StopPU reverts the time scale and both animation speeds.
            Time.timeScale = 0.5f;
            playerAnim.speed += 0.5f;
            heartAnim.speed++;
            powerFill.SetActive(true);
            dur = 15f;
            colors = new Color(0f, 0.3f, 1f, 1f);
            SetPuText("SLOW MO");
            ShowPopup();
            StartCoroutine(StopPU());
            slow.Play();
        }

        if (other.tag == "WhitePowerUp")
        {
            Destroy(other.gameObject);
            hero = true;
            player.GetComponent<SkinnedMeshRenderer>().material = playerHero;
            powerFill.SetActive(true);
            dur = 15f;
            colors = new Color(1f, 1f, 1f, 1f);
            SetPuText("GHOST");
            ShowPopup();
            StartCoroutine(StopPU());
            immo.Play();
            ghost.SetActive(true);
            invis.Play();
        }

        if (other.tag == "BlackPowerUp")
        {
            Destroy(other.gameObject);
            colors = new Color(0.1f, 0.1f, 0.1f, 1f);

            // Integer Random.Range excludes the top, so roll is 0 to 98: 0–49 (50 values) spawns
            // death balls and 50–98 (49 values) gives unlimited ammo.
            int roll = Random.Range(0, 99);

            if (roll <= 49)
            {
                spawnBallScript.SpawnDeathBall();
                SetPuText("NIGHTMARE BALLS");
                // This outcome has no timer, so the spawner is released at once.
                SpawnPowerUps.spawned = false;
                StartCoroutine(StopEffect());
            }

            if (roll >= 50)
            {
                unlimited = true;
                powerFill.SetActive(true);
                // The slider range widens for this 60 s effect, and UnlimitedAmmo restores it to
                // 15.
                powerSlider.maxValue = 60f;
                dur = 60f;
                SetPuText("UNLIMITED AMMO");
                StartCoroutine(UnlimitedAmmo());
            }

            ShowPopup();
            myst.Play();
        }
    }

    void SetPuText(string text)
    {
        puText1.GetComponent<TextMesh>().text = text;
        puText2.GetComponent<TextMesh>().text = text;
    }

    void ShowPopup()
    {
        // Only puText1 is tinted, although SetPuText writes to both.
        puText1.GetComponent<TextMesh>().color = colors;
        Instantiate(puParent, gameObject.transform.position, Quaternion.identity);
        Instantiate(collectSound, Vector3.zero, Quaternion.identity);
    }

    IEnumerator StopPU()
    {
        // WaitForSeconds counts scaled time, so waiting 1 × timeScale takes about one real second
        // per step, matching dur's 15 real seconds.
        for (int i = 0; i < 15; i++)
        {
            yield return new WaitForSeconds(1f * Time.timeScale);
        }

        // Each flag still set is undone, whichever pickup started this coroutine.
        if (speed)
        {
            speed = false;
            Time.timeScale = 1f;
            playerAnim.speed = 1f;
            haste.Stop();
        }

        if (slowMo)
        {
            slowMo = false;
            Time.timeScale = 1f;
            playerAnim.speed = 1f;
            slow.Stop();

            // Removes the step slow motion added, e.g. 2 back to 1, and never goes below 1.
            if (heartAnim.speed >= 2f)
            {
                heartAnim.speed--;
            }
        }

        if (hero)
        {
            hero = false;
            player.GetComponent<SkinnedMeshRenderer>().material = playerMain;
            ghost.SetActive(false);
            invis.Stop();
        }

        // The spawner is released only here, so no new power-up spawns while a timed one lasts.
        SpawnPowerUps.spawned = false;
    }

    IEnumerator UnlimitedAmmo()
    {
        // Same real-second stepping as StopPU, with 60 steps for the 60 s bar.
        for (int i = 0; i < 60; i++)
        {
            yield return new WaitForSeconds(1f * Time.timeScale);
        }

        powerSlider.maxValue = 15f;
        unlimited = false;
        SpawnPowerUps.spawned = false;
        myst.Stop();
    }

    IEnumerator StopEffect()
    {
        // Lets the mystery particles run for 1.5 scaled seconds after the death-ball roll.
        yield return new WaitForSeconds(1.5f);
        myst.Stop();
    }
}
