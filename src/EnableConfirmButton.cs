/*
 * Runs the high score table and name entry on the game-over screen. Awake splits the saved
 * colon-separated HighScore string into data and fills twenty labels with name and score pairs.
 * Start locks the restart and main menu buttons when GameOverManager reports a new high score.
 * Pressing Confirm, or calling ConfirmName, makes CalHighScore insert ScoreHolder's score under
 * the typed name, shift lower entries down, rewrite PlayerPrefs and refresh the labels. Update
 * also keeps the click volume in line with SoundRefs and sets the Interact animator flag from
 * whether the button text is blank.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class EnableConfirmButton : MonoBehaviour {

	public Text butText;


	/// <summary>
	/// tempScore[k] holds rank k+1's score, parsed once in Awake. CalHighScore compares against
	/// these values, not against data.
	/// </summary>
	private int[] tempScore;
	/// <summary>
	/// Split form of the saved string. For rank r (1 to 10), index 3(r-1) holds the rank number,
	/// the next index the name and the one after that the score, so the indices run from 0 to 29.
	/// </summary>
	private string[] data;
	private string receivedString;
	private string copy;
	/// <summary>
	/// Score of the finished run, copied from ScoreHolder.savedScore in Awake.
	/// </summary>
	private int score;

	public Text nameBox;
	public Animator anim;
	public Button resBut;
	public Button mainBut;
	/// <summary>
	/// Twenty labels in pairs: each even index shows a rank's name and the following odd index
	/// shows its score.
	/// </summary>
	public Text[] texts;

	private AudioSource clickAudio;



	
	void Awake() 
	{
		clickAudio = GetComponent <AudioSource> ();
		anim.SetBool("Interact", true);
		score = ScoreHolder.savedScore;

		receivedString = PlayerPrefs.GetString ("HighScore");
		//spot 0 not used
		//take saved string from playerprefs 
		data = receivedString.Split (':');

		//temp score for checks
		tempScore = new int[29];
		// int.Parse throws if the saved string has fewer than 30 fields or a non-numeric score, so
		// the layout written by CreateHighScores and CalHighScore must be kept.
		tempScore [0] = int.Parse (data [2]);	
		tempScore [1] = int.Parse (data [5]);
		tempScore [2] = int.Parse (data [8]);
		tempScore [3] = int.Parse (data [11]);
		tempScore [4] = int.Parse (data [14]);
		tempScore [5] = int.Parse (data [17]);
		tempScore [6] = int.Parse (data [20]);
		tempScore [7] = int.Parse (data [23]);
		tempScore [8] = int.Parse (data [26]);
		tempScore [9] = int.Parse (data [29]);
		//name text updates
		texts [0].text = data [1];	
		texts [1].text = data [2];
		texts [2].text = data [4];
		texts [3].text = data [5];
		texts [4].text = data [7];
		texts [5].text = data [8];
		texts [6].text = data [10];
		texts [7].text = data [11];
		texts [8].text = data [13];
		texts [9].text = data [14];
		texts [10].text = data [16];
		texts [11].text = data [17];
		texts [12].text = data [19];
		texts [13].text = data [20];
		texts [14].text = data [22];
		texts [15].text = data [23];
		texts [16].text = data [25];
		texts [17].text = data [26];
		texts [18].text = data [28];
		texts [19].text = data [29];
		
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
		
		// Click volume follows the same SoundRefs rules as the other audio scripts: the sum of
		// master and sound only when unmuted with both levels positive.
		if ( SoundRefs.muted == "false" && SoundRefs.masterVolume > 0 && SoundRefs.soundVolume > 0 )
		{
			clickAudio.volume = SoundRefs.masterVolume + SoundRefs.soundVolume;
		}
	}

	/// <summary>
	/// Start runs after Awake, so it overrides the Interact value set there. With a new high score,
	/// both navigation buttons stay locked until a name is confirmed.
	/// </summary>
	void Start()
	{
		if ( GameOverManager.newHighScore)
		{
			anim.SetBool("Interact", true);
			anim.SetTrigger("New");


			resBut.interactable = false;
			mainBut.interactable = false;
		}

		
		if ( !GameOverManager.newHighScore) 
		{
			anim.SetBool("Interact", false);
			resBut.interactable = true;
			mainBut.interactable = true;
		}

	}



	//checks if new high score, replaces it and shifts everything down
	void CalHighScore()
	{
		// The colon separates the saved fields, so it is kept out of the name.
		nameBox.text = nameBox.text.Replace(":", string.Empty);

		// Branches test the ranks from the top down. The first rank whose score is beaten takes
		// the new entry, and every entry below it moves one rank lower, which drops rank 10.
		// Example: with scores 90, 80, 70, a new 75 takes rank 3 and the old 70 becomes rank 4.
		// The comparison is strictly greater, so a tie is placed below the existing entry.
		if (score > tempScore[0])
		{
			// Copies run from the bottom upward, so each entry is read before it is overwritten.
			data[29] = data[26];
			data[28] = data[25];
			data[26] = data[23];
			data[25] = data[22];
			data[23] = data[20];
			data[22] = data[19];
			data[20] = data[17];
			data[19] = data[16];
			data[17] = data[14];
			data[16] = data[13];
			data[14] = data[11];
			data[13] = data[10];
			data[11] = data[8];
			data[10] = data[7];
			data[8] = data[5];
			data[7] = data[4];
			data[5] = data[2];
			data[4] = data[1];
			data[2] = score.ToString();
			data[1] = nameBox.text;
		}

		else if (score <= tempScore[0] && score > tempScore[1])
		{
			data[29] = data[26];
			data[28] = data[25];
			data[26] = data[23];
			data[25] = data[22];
			data[23] = data[20];
			data[22] = data[19];
			data[20] = data[17];
			data[19] = data[16];
			data[17] = data[14];
			data[16] = data[13];
			data[14] = data[11];
			data[13] = data[10];
			data[11] = data[8];
			data[10] = data[7];
			data[8] = data[5];
			data[7] = data[4];
			data[5] = score.ToString();
			data[4] = nameBox.text;
		}

		else if (score <= tempScore[1] && score > tempScore[2])
		{
			data[29] = data[26];
			data[28] = data[25];
			data[26] = data[23];
			data[25] = data[22];
			data[23] = data[20];
			data[22] = data[19];
			data[20] = data[17];
			data[19] = data[16];
			data[17] = data[14];
			data[16] = data[13];
			data[14] = data[11];
			data[13] = data[10];
			data[11] = data[8];
			data[10] = data[7];
			data[8] = score.ToString();
			data[7] = nameBox.text;
		}

		else if (score <= tempScore[2] && score > tempScore[3])
		{
			data[29] = data[26];
			data[28] = data[25];
			data[26] = data[23];
			data[25] = data[22];
			data[23] = data[20];
			data[22] = data[19];
			data[20] = data[17];
			data[19] = data[16];
			data[17] = data[14];
			data[16] = data[13];
			data[14] = data[11];
			data[13] = data[10];
			data[11] = score.ToString();
			data[10] = nameBox.text;
		}

		else if (score <= tempScore[3] && score > tempScore[4])
		{
			data[29] = data[26];
			data[28] = data[25];
			data[26] = data[23];
			data[25] = data[22];
			data[23] = data[20];
			data[22] = data[19];
			data[20] = data[17];
			data[19] = data[16];
			data[17] = data[14];
			data[16] = data[13];
			data[14] = score.ToString();
			data[13] = nameBox.text;
		}

		else if (score <= tempScore[4] && score > tempScore[5])
		{
			data[29] = data[26];
			data[28] = data[25];
			data[26] = data[23];
			data[25] = data[22];
			data[23] = data[20];
			data[22] = data[19];
			data[20] = data[17];
			data[19] = data[16];
			data[17] = score.ToString();
			data[16] = nameBox.text;
		}

		else if (score <= tempScore[5] && score > tempScore[6])
		{
			data[29] = data[26];
			data[28] = data[25];
			data[26] = data[23];
			data[25] = data[22];
			data[23] = data[20];
			data[22] = data[19];
			data[20] = score.ToString();
			data[19] = nameBox.text;
		}

		else if (score <= tempScore[6] && score > tempScore[7])
		{
			data[29] = data[26];
			data[28] = data[25];
			data[26] = data[23];
			data[25] = data[22];
			data[23] = score.ToString();
			data[22] = nameBox.text;
		}

		else if (score <= tempScore[7] && score > tempScore[8])
		{
			data[29] = data[26];
			data[28] = data[25];
			data[26] = score.ToString();
			data[25] = nameBox.text;
		}

		else if (score <= tempScore[8] && score > tempScore[9])
		{
			// A score not above rank 10's leaves data unchanged, but the save and the label
			// refresh below still run.
			data[29] = score.ToString();
			data[28] = nameBox.text;
		}

		//clears current high score save
		PlayerPrefs.SetString("HighScore", "1");

		//adds the new high score to save
		for (int i = 0; i < 30 ; i++) {
			// Index 0 is skipped because the "1" written above already fills it. Appending ":"
			// plus data[i] for i from 1 to 29 rebuilds the 30-field layout.
			if (i > 0) {
					copy = PlayerPrefs.GetString ("HighScore");
					Debug.Log (copy);
					PlayerPrefs.SetString ("HighScore", copy + ":" + data [i]);
			}
		}
		//updates the names being shown in the high score list
		texts [0].text = data [1];
		texts [1].text = data [2];
		texts [2].text = data [4];
		texts [3].text = data [5];
		texts [4].text = data [7];
		texts [5].text = data [8];
		texts [6].text = data [10];
		texts [7].text = data [11];
		texts [8].text = data [13];
		texts [9].text = data [14];
		texts [10].text = data [16];
		texts [11].text = data [17];
		texts [12].text = data [19];
		texts [13].text = data [20];
		texts [14].text = data [22];
		texts [15].text = data [23];
		texts [16].text = data [25];
		texts [17].text = data [26];
		texts [18].text = data [28];
		texts [19].text = data [29];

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

		// One Confirm press inserts the score once, as does ConfirmName when clicked.
		if ( Input.GetButtonDown ("Confirm"))
		{	
			anim.SetBool("Interact", false);
			anim.SetTrigger("Confirm");
			resBut.interactable = true;
			mainBut.interactable = true;
			clickAudio.Play();
			CalHighScore();


		}

		// An empty or single-space button text sets Interact to true, and any other text clears
		// it. The GetBool checks only avoid setting a flag that already holds the wanted value.
		if ( butText.text == " ")
		{
			if ( anim.GetBool("Interact") == false)
			{
				anim.SetBool("Interact", true);
			}
		}
		else if ( butText.text == string.Empty)
		{
			if ( anim.GetBool("Interact") == false)
			{
				anim.SetBool("Interact", true);
			}
		}
		else if ( anim.GetBool("Interact") == true)
		{
			anim.SetBool("Interact", false);
		}


	}

	public void ConfirmName ()
	{	
		anim.SetBool("Interact", false);
		anim.SetTrigger("Confirm");
		resBut.interactable = true;
		mainBut.interactable = true;
		clickAudio.Play();
		CalHighScore();
		
		
	}
}
