/*
 * Player tests for movement, aiming, shooting, reloading, crits, health and the score-based extra
 * life. Most of them start with Game.Play, give input through scripted axis, mouse, hold and
 * release steps, and measure the results over a span of time. The shooting tests take their data
 * from Game.Hits, which gathers the damage numbers that appear within a given number of seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{

    [Fact]
    public void Job05_MovingAndAiming()
    {
        Game.Play("axis Horizontal 1", "wait 0.5");
        var player = Game.Player;
        // Half a second at full horizontal input moves the player 3 units, which is 6 units per
        // second.
        Assert.Equal(3f, player.transform.position.x, 2);
        Assert.True(player.GetComponent<Animator>().GetBool("IsWalking"));

        Game.Run("axis Horizontal 0", "mouse 3 10", "wait 1");
        Assert.Equal(1f, player.transform.forward.z, 3);
        Assert.False(player.GetComponent<Animator>().GetBool("IsWalking"));
        // The camera follows the player's x, reaching 2.9 to 3 within the second.
        Assert.InRange(GameObject.Find("MainCamera").transform.position.x, 2.9f, 3f);
    }

    [Fact]
    public void HasteIsFasterAndSlowMotionKeepsRealTimeSpeed()
    {
        Game.Play();
        Game.Touch(Game.Player, Game.Spawn(Game.Pickups.red, 5f, 5f));
        Game.Run("axis Vertical 1", "wait 0.5");
        // Haste covers 4.5 units in 0.5 s, faster than the normal 3 units.
        Assert.Equal(4.5f, Game.Player.transform.position.z, 2);
        PowerUps.speed = false;
        Game.Run("axis Vertical 0");
        Game.Touch(Game.Player, Game.Spawn(Game.Pickups.blue, 5f, 5f));
        Game.Run("axis Vertical 1", "wait 0.5");
        Assert.Equal(0.5f, Time.timeScale);
        // In slow motion the player moves from 4.5 to 7.5, the same 3 units as at normal speed,
        // even though time runs at 0.5.
        Assert.Equal(7.5f, Game.Player.transform.position.z, 2);
    }

    /// <summary>
    /// Spawns an enemy straight ahead at (0, 6), makes it nearly impossible to kill, and aims the
    /// mouse at it, giving the shooting tests a target that lasts.
    /// </summary>
    static GameObject Target()
    {
        var enemy = Game.Spawn(Game.Get<EnemyManager>("EnemyManager").enemy, 0f, 6f);
        enemy.GetComponent<EnemyHealth>().currentHealth = 100000;
        Game.Run("mouse 0 6", "wait 0.2");
        return enemy;
    }

    [Fact]
    public void Job06_Shooting()
    {
        Game.Play();
        var enemy = Target();
        var gun = GameObject.Find("Gun");
        Game.Run("hold Fire");
        var hits = Game.Hits(0.02f);
        Assert.True(gun.GetComponent<Light>().enabled && gun.GetComponent<LineRenderer>().enabled);
        // The first shot's damage number must match exactly what the enemy lost.
        Assert.Equal(100000 - int.Parse(hits.Single().text), enemy.GetComponent<EnemyHealth>().currentHealth);
        Game.Run("wait 0.04");
        Assert.False(gun.GetComponent<Light>().enabled || gun.GetComponent<LineRenderer>().enabled);

        // 30 rounds, a shot every 0.15 s or so, then a reload of about 3 s.
        Assert.Equal(29, Game.Hits(6f).Count);
        Assert.NotEmpty(Game.Hits(2.5f));
    }

    [Fact]
    public void ReloadStopsFiringOnlyWhenTheMagazineIsNotFull()
    {
        Game.Play();
        Target();
        Game.Run("hold Reload", "wait 0.02", "release Reload", "hold Fire");
        // Reloading with a full magazine does not stop fire, so four shots land in half a second.
        Assert.Equal(4, Game.Hits(0.5f).Count);
        Game.Run("release Fire", "hold Reload", "wait 0.02", "release Reload", "hold Fire");
        // After those four shots the magazine is no longer full, so this reload stops all hits for
        // 2.5 s; firing resumes within the following second.
        Assert.Empty(Game.Hits(2.5f));
        Assert.NotEmpty(Game.Hits(1f));
    }

    [Fact]
    public void CritsDealTwiceTheDamageOfOrdinaryHits()
    {
        Game.Play();
        Target();
        Game.Run("hold Fire");
        foreach (var hit in Game.Hits(4f))
        {
            var damage = int.Parse(hit.text);
            if (hit.name == "CritNumber(Clone)")
                Assert.InRange(damage, 28, 39);
            else
                Assert.InRange(damage, 14, 19);
        }
    }

    [Fact]
    public void Job10_PlayerHealth()
    {
        Game.Play();
        var health = Game.Player.GetComponent<PlayerHealth>();
        Game.Touch(Game.Spawn(Game.Balls.tennisball, 0f, 0f), Game.Player);
        Game.Run("wait 0.02");
        // A tennis ball takes the player to 50 and sets off the damage flash and the faster heart
        // animation.
        Assert.Equal((50, 50f), (health.currentHealth, health.healthSlider.value));
        Assert.Equal(health.flashColour, health.damageImage.color);
        Assert.Equal(3.5f, health.heart.speed);
        Game.Run("wait 7.5");
        // Health regenerates over the 7.5 s wait, from 50 to somewhere between 53 and 56.
        Assert.InRange(health.currentHealth, 53, 56);

        ScoreManager.score = 40;
        Game.Touch(Game.Spawn(Game.Balls.baseball, 0f, 0f), Game.Player);
        Assert.True(health.isDead && PlayerHealth.dead);
        // On death one life is lost (3 to 2), and the score and lives are saved in ScoreHolder for
        // the reload.
        Assert.Equal((2, 40, 2), (PlayerHealth.lifes, ScoreHolder.savedScore, ScoreHolder.savedLifes));
        Assert.False(Game.Get<AudioSource>("BackgroundMusic").isPlaying);
        Assert.Null(GameObject.Find("HealthFill"));
    }

    [Fact]
    public void Job11_ScoreAndExtraLives()
    {
        Game.Play();
        ScoreManager.score = 4990;
        Game.Run("wait 0.02");
        // 4990 points give no extra life yet.
        Assert.Equal(("Score: 4990", 3), (Game.Get<Text>("ScoreText").text, PlayerHealth.lifes));
        ScoreManager.score = 5000;
        Game.Run("wait 0.02");
        // Reaching 5000 adds a fourth life.
        Assert.Equal(("x  4", 4), (Game.Get<Text>("LivesText").text, PlayerHealth.lifes));

        // Score and lives carry over the reload after a death.
        Game.Touch(Game.Spawn(Game.Balls.baseball, 0f, 0f), Game.Player);
        Game.Run("wait 5.1");
        Assert.NotNull(GameObject.Find("HealthSlider"));
        Assert.Equal(("Score: 5000", "x  3"), (Game.Get<Text>("ScoreText").text, Game.Get<Text>("LivesText").text));
        // The next life then comes 5000 points above the carried-over score.
        ScoreManager.score = 9999;
        Game.Run("wait 0.02");
        Assert.Equal(3, PlayerHealth.lifes);
        ScoreManager.score = 10000;
        Game.Run("wait 0.02");
        // The dying player carried over 5000 points, so 9999 gives nothing and 10000 gives the
        // next life.
        Assert.Equal(4, PlayerHealth.lifes);
    }
}
