using UnityEngine;

/// <summary>
/// Kept across scene loads so the score and lives reach the end screen.
/// </summary>
public class ScoreHolder : MonoBehaviour
{
    public static int savedScore; //the statis score variable
    public static int savedLifes; //the statis lifes variable

    void Awake()
    {
        // Statics are zeroed here, so each time this object wakes they start from zero.
        DontDestroyOnLoad(this);
        savedLifes = 0;
        savedScore = 0;
    }

    //call this function 2 transfer the score at the end of the game
    public void saveScore()
    {
        savedScore = ScoreManager.score;
        savedLifes = PlayerHealth.lifes;
    }
}
