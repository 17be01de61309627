/*
 * Shows the saved high-score table and plays a click whose volume follows the shared sound
 * settings. Awake splits the colon-separated "HighScore" preference once into twenty labels, and
 * both Awake and Update derive the click volume from SoundRefs, so a settings change takes effect
 * on the next frame.
 */
using UnityEngine;
using UnityEngine.UI; 

public class HighScoresButton : MonoBehaviour 
{
	public Text[] texts;

	private AudioSource clickAudio;
	
	private string receivedString;
	private string[] data;
	
	void Awake()
	{
        clickAudio = GetComponent<AudioSource>();

		receivedString = PlayerPrefs.GetString ("HighScore");
		// The saved string is colon-separated.
		data = receivedString.Split(':');
		
		// Each group of three fields gives its second and third entries to a pair of labels, so
		// fields 0, 3, ..., 27 are never shown; a string with fewer than 30 fields, including the
		// empty default, throws here.
		texts[0].text = data[1];
		texts[1].text = data[2];
		texts[2].text = data[4];
		texts[3].text = data[5];
		texts[4].text = data[7];
		texts[5].text = data[8];
		texts[6].text = data[10];
		texts[7].text = data[11];
		texts[8].text = data[13];
		texts[9].text = data[14];
		texts[10].text = data[16];
		texts[11].text = data[17];
		texts[12].text = data[19];
		texts[13].text = data[20];
		texts[14].text = data[22];
		texts[15].text = data[23];
		texts[16].text = data[25];
		texts[17].text = data[26];
		texts[18].text = data[28];
		texts[19].text = data[29];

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

        // Master 0.5 and sound 0.3 give 0.8; a muted value other than "true" or "false" with both
        // levels positive leaves the volume as it was.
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

	public void PlayAudio()
	{
		clickAudio.Play ();
	}
}
