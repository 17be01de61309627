using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the death message, reloads the level while lives remain, and otherwise checks for a new
/// high score before opening the high-score scene.
/// </summary>
public class GameOverManager : MonoBehaviour
{
	public static bool newHighScore;
	public static bool gameOver;
	
    public PlayerHealth playerHealth;       // Reference to the player's health.
    public float restartDelay;              // Time to wait before restarting the level

    public Text gameOverText;

    Animator anim;                          // Reference to the animator component.
    float restartTimer;                     // Timer to count up to restarting the level

	void Awake ()
	{
		anim = GetComponent <Animator> ();

		newHighScore = false;

        // Retrieve the old high score
        receivedString = PlayerPrefs.GetString("HighScore");
        data = receivedString.Split(':');

        // Save that heighscore to compare on new high score check
        tempScoreMax = int.Parse(data[2]);
        tempScoreMin = int.Parse(data[29]);
	}
	
	
	void Update ()
	{
        // Lives are decremented in PlayerHealth.Death before this runs, so lifes > 0 means lives
        // remain after this death.
        if (playerHealth.isDead == true && PlayerHealth.lifes > 0)
        {
            gameOverText.text = "You have died!";
            anim.SetTrigger("GameOver");
            restartTimer += Time.deltaTime;

            if (restartTimer >= restartDelay)
            {
                Application.LoadLevel(Application.loadedLevel);
            }

        }


        if (playerHealth.isDead == true && PlayerHealth.lifes <= 0)
        {
            gameOverText.text = "GAME OVER!";
            anim.SetTrigger("GameOver");
            restartTimer += Time.deltaTime;

            if (restartTimer >= restartDelay)
            {
                // Runs every frame after the delay until the scene load takes effect.
                UpdateScore();
            }

        }
        

	}

	private string receivedString;
	private string[] data;
	private int tempScoreMin;
	private int tempScoreMax;
	private int score;
	private string copy;
	
	/// <summary>
	/// Flags a new high score when the score beats the lowest saved one; a score of 0 never counts.
	/// </summary>
	public void UpdateScore()
	{
        // Get the score the player made
        score = ScoreHolder.savedScore;

        // If the new score is higher than the highest score it is the new high score
        if (score >= tempScoreMax)
        {
            // The game knows it has a new high score
            newHighScore = true;
        }

        // If the new score is lower than the highest score but higher than the lowest high score
        if (score < tempScoreMax && score > tempScoreMin)
        {
            // The game knows it has a new high score
            newHighScore = true;
        }

        // If the new score is not higher than the lowest high score
        if (score <= tempScoreMin || score == 0)
        {
            // The game knows it has no new high score
            newHighScore = false;
        }

        Application.LoadLevel("HighScores");
	}
}
