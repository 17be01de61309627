/*
 * Plays this object's pickup sound as soon as it starts. Its volume comes from the SoundRefs
 * master and sound levels in Awake and is kept in step every frame after that.
 */
using UnityEngine;

public class CollectPowerUp : MonoBehaviour
{

	private AudioSource collectAudio;

	void Awake()
	{

		collectAudio = GetComponent <AudioSource> ();


		if (SoundRefs.muted == "true")
		{
			collectAudio.volume = 0;		
		}
		
		if (SoundRefs.masterVolume <= 0)
		{
			collectAudio.volume = 0;		
		}
		
		if (SoundRefs.soundVolume <= 0)
		{
			collectAudio.volume = 0;		
		}
		
		// Volume becomes master plus sound only when muted is exactly "false" and both levels are
		// positive, e.g. 0.3 and 0.4 give 0.7.
		if ( SoundRefs.muted == "false" && SoundRefs.masterVolume > 0 && SoundRefs.soundVolume > 0 )
		{
			collectAudio.volume = SoundRefs.masterVolume + SoundRefs.soundVolume;
		}
	}

	
	/// <summary>
	/// Play waits until Start, so the volume has already been set in Awake.
	/// </summary>
	void Start()
	{
		collectAudio.Play();
	}

	void Update()
	{


		if (SoundRefs.muted == "true")
		{
			collectAudio.volume = 0;		
		}
		
		if (SoundRefs.masterVolume <= 0)
		{
			collectAudio.volume = 0;		
		}
		
		if (SoundRefs.soundVolume <= 0)
		{
			collectAudio.volume = 0;		
		}
		
		if ( SoundRefs.muted == "false" && SoundRefs.masterVolume > 0 && SoundRefs.soundVolume > 0 )
		{
			collectAudio.volume = SoundRefs.masterVolume + SoundRefs.soundVolume;
		}
	}
}
