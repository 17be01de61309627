/*
 * Plays a click and reloads the current scene after a short delay, with the click volume following
 * the shared sound settings as the quit button's does.
 */
using UnityEngine;
using System.Collections;

public class RestartButton : MonoBehaviour
{
    private AudioSource clickAudio;

    void Awake()
    {
        clickAudio = GetComponent<AudioSource>();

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

    public void Restart()
    {
        // These values outlive the scene load, and WaitForSeconds counts scaled time, so timeScale
        // must be 1 first; at 0 the 0.105 s delay would never end.
        PauseMenu.paused = false;
        Time.timeScale = 1f;
        clickAudio.Play();
        StartCoroutine(RestartNow());
    }

    IEnumerator RestartNow()
    {
        yield return new WaitForSeconds(0.105f);
        // Reloads the scene that is currently loaded.
        Application.LoadLevel(Application.loadedLevel);
    }
}
