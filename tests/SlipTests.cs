using UnityEngine;
using Xunit;

public class SlipTests
{
    [Fact]
    public void ADamageNumberShowsThatHitsDamage()
    {
        Game.Play("wait 0.1");
        var enemy = Game.Spawn(Game.Get<EnemyManager>("EnemyManager").enemy, 0f, 6f);
        Game.Run("mouse 0 6", "wait 0.1", "hold Fire", "wait 0.02", "release Fire");
        var health = enemy.GetComponent<EnemyHealth>();
        var number = GameObject.Find("DamageNumber(Clone)") ?? GameObject.Find("CritNumber(Clone)");
        Assert.Equal((100 - health.currentHealth).ToString(), number.GetComponentInChildren<TextMesh>().text);
    }

    [Fact]
    public void HoldingConfirmInsertsTheEntryOnce()
    {
        Game.Start();
        ScoreHolder.savedScore = 500;
        GameOverManager.newHighScore = true;
        Application.LoadLevel("HighScores");
        Game.Run("wait 0.1", "set NameText Ann", "hold Confirm", "wait 0.2", "release Confirm");
        Assert.Equal("1:Ann:500:2:Name:0:3:Name:0", PlayerPrefs.GetString("HighScore").Substring(0, 27));
    }
}
