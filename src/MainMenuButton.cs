/*
 * Returns from a level to the main menu. The click handler unpauses, plays the click and starts a
 * coroutine that removes the carried-over score holder, waits briefly and then loads the menu
 * scene, while the click volume is recomputed from SoundRefs as in the other buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuButton : MonoBehaviour {

    private AudioSource clickAudio;

	void Awake()
	{
		clickAudio = GetComponent<AudioSource>();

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
    }	

	public void MainMenu()
	{
		// Time must run again before the coroutine starts, because WaitForSeconds counts scaled
		// time and would never finish at a time scale of 0; clearing paused also releases the
		// movement and shooting checks that read it.
		PauseMenu.paused = false;
		Time.timeScale = 1f;
        clickAudio.Play();
        StartCoroutine(MainNow());
        
	}

    IEnumerator MainNow()
    {
        // The carried-over score holder is removed so the next game starts afresh.
        GameObject gameOb = GameObject.Find("ScoreHolder(Clone)");
        DestroyObject(gameOb);

        // Wait a moment so the click sound can play
        yield return new WaitForSeconds(0.105f);		

        // With the holder gone, ScoreManager's Awake finds none by that name in the next level and
        // makes a new one.
        Application.LoadLevel("MainMenu");
    }

}
