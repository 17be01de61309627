/*
 * Handles the game-over restart button. Its click sound follows the SoundRefs volumes in Awake and
 * every frame. Restart unpauses the game, plays the click, destroys the object named
 * ScoreHolder(Clone) and then, after a short delay, reloads the scene "Level 01".
 */
using UnityEngine;
using System.Collections;

public class EndRestartButton : MonoBehaviour {

	private AudioSource clickAudio;
	
	void Awake() 
	{
		
		clickAudio = GetComponent <AudioSource> ();

		if (SoundRefs.muted == "true")
		{
			clickAudio.volume = 0;		
		}
		
		if (SoundRefs.masterVolume <= 0)
		{
			clickAudio.volume = 0;		
		}
		
		if (SoundRefs.soundVolume <= 0)
		{
			clickAudio.volume = 0;		
		}
		
		if ( SoundRefs.muted == "false" && SoundRefs.masterVolume > 0 && SoundRefs.soundVolume > 0 )
		{
			clickAudio.volume = SoundRefs.masterVolume + SoundRefs.soundVolume;
		}
	}


	void Update()
	{

		if (SoundRefs.muted == "true")
		{
			clickAudio.volume = 0;		
		}
		
		if (SoundRefs.masterVolume <= 0)
		{
			clickAudio.volume = 0;		
		}
		
		if (SoundRefs.soundVolume <= 0)
		{
			clickAudio.volume = 0;		
		}
		
		if ( SoundRefs.muted == "false" && SoundRefs.masterVolume > 0 && SoundRefs.soundVolume > 0 )
		{
			clickAudio.volume = SoundRefs.masterVolume + SoundRefs.soundVolume;
		}
		
	}


	public void Restart()
	{

		PauseMenu.paused = false;
		// timeScale must be 1 before the coroutine starts, since WaitForSeconds uses scaled time
		// and would stall while paused.
		Time.timeScale = 1;

		clickAudio.Play ();
		
		StartCoroutine (RestartNow ());

	}

	IEnumerator RestartNow()
	{


		GameObject gameOb = GameObject.Find ("ScoreHolder(Clone)");
		DestroyObject (gameOb);
		
		yield return new WaitForSeconds(.105f);
		Application.LoadLevel ("Level 01");

	}


}
