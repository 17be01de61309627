/*
 * Sets the volume of the music AudioSource on this object from the shared SoundRefs settings. It
 * does this once in Awake, just before playback starts, and again every frame, so setting changes
 * take effect while the music plays.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour {

	

	private AudioSource music;

	// Use this for initialization
	void Awake () {

		music = this.gameObject.GetComponent<AudioSource>();

		if (SoundRefs.muted == "true")
		{
			music.volume = 0;
		}

		if (SoundRefs.masterVolume <= 0)
		{
			music.volume = 0;		
		}

		if (SoundRefs.musicVolume <= 0)
		{
			music.volume = 0;		
		}

		// The volume is set only when muted is exactly "false" and both levels are positive, and
		// then it is their sum, e.g. master 0.5 and music 0.3 give 0.8. Any other muted string
		// with positive levels leaves the volume as it was.
		if ( SoundRefs.muted == "false" && SoundRefs.masterVolume > 0 && SoundRefs.musicVolume > 0 )
		{
			music.volume = SoundRefs.masterVolume + SoundRefs.musicVolume;
		}

		music.Play();

	}


	void Update ()
	{

		// The same rules as in Awake, applied again each frame.
		if (SoundRefs.muted == "true")
		{
			music.volume = 0;
		}
		
		if (SoundRefs.masterVolume <= 0)
		{
			music.volume = 0;		
		}
		
		if (SoundRefs.musicVolume <= 0)
		{
			music.volume = 0;		
		}
		
		if ( SoundRefs.muted == "false" && SoundRefs.masterVolume > 0 && SoundRefs.musicVolume > 0 )
		{
			music.volume = SoundRefs.masterVolume + SoundRefs.musicVolume;
		}



	}
}
