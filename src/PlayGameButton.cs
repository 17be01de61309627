/*
 * Starts the first level from a menu: the click handler plays the click and loads "Level 01" in
 * the same call, with the click volume recomputed from SoundRefs every frame as in the other
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayGameButton : MonoBehaviour {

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

        // The volume is the sum of the master and sound levels, set only when muted is "false" and
        // both levels are above zero.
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

	public void PlayGame()
	{
		clickAudio.Play ();
        Application.LoadLevel("Level 01");
	}

}
