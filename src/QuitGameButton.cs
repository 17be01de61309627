/*
 * Plays a click and quits the application shortly after, keeping the click volume in step with the
 * shared sound settings every frame.
 */
using UnityEngine;
using System.Collections;

public class QuitGameButton : MonoBehaviour
{
    private AudioSource clickAudio;

    void Awake()
    {
        clickAudio = GetComponent<AudioSource>();

        // Volume is 0 if muted is "true" or either volume is not positive. Only with "false" and
        // both volumes positive is it their sum, e.g. 0.4 + 0.25 = 0.65; in any other case it
        // keeps its last value.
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

    public void Quit()
    {
        clickAudio.Play();
        StartCoroutine(QuitNow());
    }

    IEnumerator QuitNow()
    {
        // The short delay lets the click start before the application quits.
        yield return new WaitForSeconds(0.105f);
        Application.Quit();
    }
}
