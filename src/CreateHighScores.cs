/*
 * If no HighScore entry exists in PlayerPrefs, seeds it with ten colon-joined rank:Name:0 entries.
 */
using UnityEngine;

public class CreateHighScores : MonoBehaviour {

	void Awake () {


		if( !PlayerPrefs.HasKey("HighScore"))
		{
			PlayerPrefs.SetString("HighScore", "1:Name:0:2:Name:0:3:Name:0:4:Name:0:5:Name:0:6:Name:0:7:Name:0:8:Name:0:9:Name:0:10:Name:0");
		}

	}


}
