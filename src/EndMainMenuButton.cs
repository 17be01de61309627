/*
 * Handles the game-over main menu button. Its click sound follows the SoundRefs volumes in Awake
 * and every frame. MainMenu unpauses the game, plays the click, destroys the object named
 * ScoreHolder(Clone) and then, after a short delay, loads the MainMenu scene.
 */
using UnityEngine;
using System.Collections;

public class EndMainMenuButton : MonoBehaviour {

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




	public void MainMenu()
	{

		// timeScale is reset before the coroutine starts because WaitForSeconds counts scaled time
		// and would never finish at a timeScale of 0.
		PauseMenu.paused = false;
		Time.timeScale = 1;

		clickAudio.Play ();

		StartCoroutine (MainNow());

	}

	IEnumerator MainNow()
	{


		GameObject gameOb = GameObject.Find ("ScoreHolder(Clone)");
		DestroyObject (gameOb);
		
		yield return new WaitForSeconds(.105f);
		Application.LoadLevel ("MainMenu");

	}


}
