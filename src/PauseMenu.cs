/*
 * Escape or the resume button freezes or restores game time and shows or hides the pause menu
 * along with the background music. TogglePause and ToggleMenu flip separate states, so they stay
 * in step only because every caller runs both. The static paused flag is what PlayerMovement,
 * PlayerShooting and the health regeneration read. The sound options panel is an Animator bool
 * toggled from the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public static bool paused;
    public Button soundButton;

    GameObject music;
    AudioSource musicSource;
    AudioSource clickAudio;
    Animator anim;
    

    /// <summary>
    /// Time scale saved on pausing, so a slow-motion scale of 0.5 comes back as 0.5 rather than 1.
    /// </summary>
    float saveCurTime;


    void Awake ()
    {
        anim = GetComponent <Animator> ();
        clickAudio = GetComponent<AudioSource>();

        music = GameObject.Find("BackgroundMusic");
        // Needs an object named "BackgroundMusic" in the scene; without it GetComponent is called
        // on null and Awake throws.
        musicSource = music.GetComponent<AudioSource>();

        if (SoundRefs.muted == "true")
        {
            clickAudio.volume = 0f;
        }
        if (SoundRefs.masterVolume <= 0f)
        {
            clickAudio.volume = 0f;
        }
        if (SoundRefs.soundVolume <= 0f)
        {
            clickAudio.volume = 0f;
        }

        if (SoundRefs.muted == "false" && SoundRefs.masterVolume > 0f && SoundRefs.soundVolume > 0f)
        {
            clickAudio.volume = (SoundRefs.masterVolume + SoundRefs.soundVolume);
        }
    }

    void Update()
    {
        if (SoundRefs.muted == "true")
        {
            clickAudio.volume = 0f;
        }
        if (SoundRefs.masterVolume <= 0f)
        {
            clickAudio.volume = 0f;
        }
        if (SoundRefs.soundVolume <= 0f)
        {
            clickAudio.volume = 0f;
        }

        if (SoundRefs.muted == "false" && SoundRefs.masterVolume > 0f && SoundRefs.soundVolume > 0f)
        {
            clickAudio.volume = (SoundRefs.masterVolume + SoundRefs.soundVolume);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            paused = TogglePause();

            ToggleMenu();
        }
    }

    bool TogglePause()
    {
        // A time scale of exactly 0 is taken to mean this menu paused the game.
        if (Time.timeScale == 0f)
        {
            Time.timeScale = saveCurTime;

            // Unpausing also hides the sound options, so they are closed the next time the menu
            // opens.
            if (anim.GetBool ("Enabled") == true)
            {
                anim.SetBool("Enabled", false);
            }

            return false;
        }
        else
        {
            saveCurTime = Time.timeScale;
            Time.timeScale = 0;

            return true;
        }
    }

    void ToggleMenu()
    {
        if (!anim.GetBool("Menu"))
        {
            anim.SetBool("Menu", true);
            musicSource.Pause();
        }
        else
        {
            anim.SetBool("Menu", false);
            musicSource.Play();
        }
    }

    public void SoundOptionsOn()
    {
        clickAudio.Play();

        if (!anim.GetBool("Enabled"))
        {
            anim.SetBool("Enabled", true);
        }
        else
        {
            anim.SetBool("Enabled", false);
        }
    }

    public void ResumeGame()
    {
        clickAudio.Play();

        // Runs the same two steps as Escape, in the same order.
        paused = TogglePause();

        ToggleMenu();
    }

}
