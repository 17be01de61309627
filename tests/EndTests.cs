/*
 * Checks the end of a run: deaths that end in game over, the move to the HighScores scene with the
 * carried score, deciding whether that score earns a place, entering a name into the ten-row
 * table, and leaving it by restart or main menu. Each test starts a fresh run through Game, drives
 * it with command lines and short waits, then reads back the scene name, UI texts, the scripts'
 * static fields and the saved PlayerPrefs string.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndTests
{
    /// <summary>
    /// Builds a saved table as rank, name and score joined by colons; Table(100, 90) gives
    /// "1:P1:100:2:P2:90", so each row's name is P plus its rank.
    /// </summary>
    static string Table(params int[] scores) => string.Join(":", scores.Select((s, i) => (i + 1) + ":P" + (i + 1) + ":" + s));
    static string Text(string name) => Game.Get<Text>(name).text;

    /// <summary>
    /// A baseball at the origin is brought into contact with the player; the tests rely on this
    /// costing exactly one life.
    /// </summary>
    static void Die() => Game.Touch(Game.Spawn(Game.Balls.baseball, 0f, 0f), Game.Player);

    [Fact]
    public void Job15_DeathAndGameOver()
    {
        Game.Play();
        ScoreManager.score = 70;
        Die();
        Game.Run("wait 0.1");
        Assert.Equal("You have died!", Text("GameOverText"));
        Assert.Contains("GameOver", Game.Get<Animator>("GameOver").triggers);
        Game.Run("wait 5");
        // Five seconds after the death the message has been cleared, the lives text shows one life
        // fewer, and the score of 70 is still shown.
        Assert.Equal(("", "x  2", "Score: 70"), (Text("GameOverText"), Text("LivesText"), Text("ScoreText")));

        Die();
        Game.Run("wait 5.2");
        Assert.Equal("x  1", Text("LivesText"));
        Die();
        Game.Run("wait 0.1");
        Assert.Equal("GAME OVER!", Text("GameOverText"));
        Game.Run("wait 5.1");
        // The third death ends the game; about five seconds later the table scene is loaded, the
        // score of 70 has been carried over, and it is flagged as new.
        Assert.Equal(("HighScores", true, 70), (Engine.SceneName, GameOverManager.newHighScore, ScoreHolder.savedScore));
    }

    [Fact]
    public void OnlyAScoreAboveTheLowestSavedIsANewHighScore()
    {
        Game.Start();
        PlayerPrefs.SetString("HighScore", Table(100, 90, 80, 70, 60, 50, 40, 30, 20, 10));
        Game.Run("send PlayButton PlayGame", "wait 0.02");
        var manager = Game.Get<GameOverManager>("GameOver");
        // The lowest saved score is 10, so 11 earns a place while 10 only ties and doesn't; 100
        // ties the top but still beats the lowest, and 0 doesn't.
        foreach (var (score, isNew) in new[] { (11, true), (10, false), (100, true), (0, false) })
        {
            ScoreHolder.savedScore = score;
            manager.UpdateScore();
            Assert.Equal(isNew, GameOverManager.newHighScore);
        }
    }

    /// <summary>
    /// Setting a single life makes this death final, and the 5.2 s wait covers the delay before the
    /// table scene loads.
    /// </summary>
    static void GameOver(int score)
    {
        Game.Play();
        ScoreManager.score = score;
        PlayerHealth.lifes = 1;
        Die();
        Game.Run("wait 5.2");
    }

    [Fact]
    public void Job16_HighScoreEntry()
    {
        GameOver(500);
        var restart = Game.Get<Button>("RestartButton");
        var mainMenu = Game.Get<Button>("MainMenuButton");
        var prompt = Game.Get<Animator>("NameEntry");
        Assert.False(restart.interactable || mainMenu.interactable);
        // While no name is entered, Restart does nothing: the scene stays HighScores and the name
        // prompt is still asking.
        Game.Run("send RestartButton Restart", "wait 0.2");
        Assert.Equal("HighScores", Engine.SceneName);
        Assert.True(prompt.GetBool("Interact"));
        Game.Run("set NameText Ann", "wait 0.02");
        Assert.False(prompt.GetBool("Interact"));

        // Confirm is held for 0.2 s. With no saved table, Ann takes rank 1, and ranks 2 to 10 are
        // filled with "Name" and 0.
        Game.Run("hold Confirm", "wait 0.2", "release Confirm");
        Assert.Equal("1:Ann:500:" + string.Join(":", Enumerable.Range(2, 9).Select(i => i + ":Name:0")), PlayerPrefs.GetString("HighScore"));
        Assert.Equal(("Ann", "500", "Name"), (Text("Row1Name"), Text("Row1Score"), Text("Row2Name")));
        Assert.True(restart.interactable && mainMenu.interactable);

        Game.Run("send MainMenuButton MainMenu", "wait 0.2");
        Assert.Equal("MainMenu", Engine.SceneName);
        // Going to the main menu destroys the object that carried the score, so no clone of it is
        // left.
        Assert.Null(GameObject.Find("ScoreHolder(Clone)"));
    }

    [Fact]
    public void RestartFromTheTableDropsTheCarriedScore()
    {
        GameOver(70);
        // After the name is confirmed, Restart loads the first level and the score shown there
        // starts again at 0.
        Game.Run("send NameEntry ConfirmName", "send RestartButton Restart", "wait 0.2");
        Assert.Equal(("Level 01", "Score: 0"), (Engine.SceneName, Text("ScoreText")));
    }

    [Fact]
    public void ANewScoreGoesInItsPlaceAndTheTenthDrops()
    {
        Game.Start();
        PlayerPrefs.SetString("HighScore", Table(100, 90, 80, 70, 60, 50, 40, 30, 20, 10));
        ScoreHolder.savedScore = 55;
        Application.LoadLevel("HighScores");
        // The entered name "Z:ed" is saved as "Zed", since a colon would split a row of the saved
        // string. 55 lands at rank 6, P6 to P9 move down one rank, and P10 drops out.
        Game.Run("wait 0.02", "set NameText Z:ed", "send NameEntry ConfirmName");
        Assert.Equal("1:P1:100:2:P2:90:3:P3:80:4:P4:70:5:P5:60:6:Zed:55:7:P6:50:8:P7:40:9:P8:30:10:P9:20", PlayerPrefs.GetString("HighScore"));
        Assert.Equal(("Zed", "55", "P9"), (Text("Row6Name"), Text("Row6Score"), Text("Row10Name")));
    }
}
