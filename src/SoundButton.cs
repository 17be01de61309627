/*
 * Keeps the click volume in step with the shared sound settings, plays the click on request, and
 * flips the animator bools "Enabled" and "Score" on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{
    private AudioSource clickAudio;
    private Animator anim;

	void Awake ()
    {
        clickAudio = GetComponent<AudioSource>();
        // Resets the time scale on load, since it persists across scenes and a slowed value would
        // carry into this one.
        Time.timeScale = 1f;
        anim = GetComponent<Animator>();

        // Same volume rule as the quit button: 0 when muted or when either volume is not positive,
        // otherwise their sum.
        if (SoundRefs.muted == "true") { clickAudio.volume = 0f; }
        if (SoundRefs.masterVolume <= 0f) { clickAudio.volume = 0f; }
        if (SoundRefs.soundVolume <= 0f) { clickAudio.volume = 0f; }

        if (SoundRefs.muted == "false" && SoundRefs.masterVolume > 0f && SoundRefs.soundVolume > 0f)
        {
            clickAudio.volume = SoundRefs.masterVolume + SoundRefs.soundVolume;
        }
	}

    void Update()
    {
        if (SoundRefs.muted == "true") { clickAudio.volume = 0f; }
        if (SoundRefs.masterVolume <= 0f) { clickAudio.volume = 0f; }
        if (SoundRefs.soundVolume <= 0f) { clickAudio.volume = 0f; }

        if (SoundRefs.muted == "false" && SoundRefs.masterVolume > 0f && SoundRefs.soundVolume > 0f)
        {
            clickAudio.volume = SoundRefs.masterVolume + SoundRefs.soundVolume;
        }
    }

    public void SoundOptionsOn()
    {
        // Each call inverts the bool, so two calls return the animator to its prior state.
        if (!anim.GetBool("Enabled"))
        {
            anim.SetBool("Enabled", true);
        }
        else
        {
            anim.SetBool("Enabled", false);
        }
    }

    public void HighScoresOn()
    {
        if (!anim.GetBool("Score"))
        {
            anim.SetBool("Score", true);
        }
        else
        {
            anim.SetBool("Score", false);
        }
    }

    public void PlayAudio()
    {
        clickAudio.Play();
    }
}
