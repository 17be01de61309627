/*
 * Level tests that drive the game through Game.Play and Game.Run script steps such as wait, key,
 * send and hold, then read scene objects through Engine.Objects and static game state. They cover
 * falling balls, ball damage, power-up spawning and effects, the pause menu and the round clock.
 * Game.Spawn and Game.Touch stand in for physics, so a test can place an enemy, ball or pickup and
 * force a contact without waiting for a collision. Several tests lean on timed waits, such as 15
 * seconds for a power-up and 5.2 seconds for the level to reload after a death.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Spawns the EnemyManager's regular enemy prefab at (x, 5), away from the player, for tests
    /// that need a target to hit.
    /// </summary>
    static GameObject Enemy(float x) => Game.Spawn(Game.Get<EnemyManager>("EnemyManager").enemy, x, 5f);

    [Fact]
    public void Job12_FallingBalls()
    {
        Game.Play("wait 15.5");
        var balls = Engine.Objects.Where(o => o.name == "TennisBall(Clone)" || o.name == "BaseBall(Clone)").ToList();
        Assert.NotEmpty(balls);
        foreach (var ball in balls)
        {
            var p = ball.transform.position;
            // Every dropped ball must start at height 20 on whole-number x and z inside the grid
            // from -20 to 19.
            Assert.True(p.y == 20f && p.x == (int)p.x && p.z == (int)p.z && p.x >= -20f && p.x <= 19f && p.z >= -20f && p.z <= 19f);
        }

        var enemy = Enemy(0f);
        var tennis = Game.Spawn(Game.Balls.tennisball, 0f, 5f);
        Game.Touch(tennis, enemy);
        Game.Touch(tennis, enemy);
        // Two tennis-ball hits bring a fresh enemy to 50 health, and one baseball hit afterwards
        // finishes it.
        Assert.Equal(50, enemy.GetComponent<EnemyHealth>().currentHealth);
        Game.Touch(Game.Spawn(Game.Balls.baseball, 0f, 5f), enemy);
        Assert.True(enemy.GetComponent<EnemyHealth>().isDead);
    }

    [Fact]
    public void BallsSpareSpeedEnemiesAndTheGhostButNotThePlayer()
    {
        Game.Play();
        var speedEnemy = Game.Spawn(Game.Get<EnemyManager>("EnemyManager").speedEnemy, 3f, 3f);
        var baseball = Game.Spawn(Game.Balls.baseball, 3f, 3f);
        Game.Touch(baseball, speedEnemy);
        Assert.Equal(60, speedEnemy.GetComponent<EnemyHealth>().currentHealth);
        // The baseball that has just hit the speed enemy must leave the player alive.
        Game.Touch(baseball, Game.Player);
        Assert.False(PlayerHealth.dead);

        // Collecting the white pickup gives the player the ghost effect, so neither a baseball nor
        // a death ball kills them until it wears off after the 15-second wait.
        Game.Touch(Game.Player, Game.Spawn(Game.Pickups.white, 0f, 0f));
        Game.Touch(Game.Spawn(Game.Balls.baseball, 0f, 0f), Game.Player);
        Game.Touch(Game.Spawn(Game.Balls.deathball, 0f, 0f), Game.Player);
        Assert.False(PlayerHealth.dead);
        Game.Run("wait 15");
        Game.Touch(Game.Spawn(Game.Balls.deathball, 0f, 0f), Game.Player);
        Assert.True(PlayerHealth.dead);
    }

    /// <summary>
    /// Reads the text of the last PowerUpPopup clone in Engine.Objects, which is the popup the most
    /// recent pickup is expected to show.
    /// </summary>
    static string Popup() => Engine.Objects.Last(o => o.name == "PowerUpPopup(Clone)").GetComponentInChildren<TextMesh>().text;

    [Fact]
    public void Job13_PowerUps()
    {
        Game.Play("wait 15");
        var colours = new[] { "Green", "Blue", "Red", "White", "Orange", "Black" }.Select(c => c + "PowerUp(Clone)").ToArray();
        // Single fails if the 15-second wait produced no pickup or more than one.
        var pickup = Engine.Objects.Single(o => colours.Contains(o.name));
        var points = new[] { Game.Pickups.spawnPoint1, Game.Pickups.spawnPoint2, Game.Pickups.spawnPoint3 }.Select(p => p.transform.position.x);
        Assert.Contains(pickup.transform.position.x, points);
        Assert.Equal(0.8f, pickup.transform.position.y);
        Game.Run("wait 15");
        // Another 15 seconds must not add a second pickup while the first is still uncollected.
        Assert.Single(Engine.Objects, o => colours.Contains(o.name));

        Game.Touch(Game.Player, pickup);
        // The short wait gives Unity's deferred Destroy time to run, after which the destroyed
        // pickup compares equal to null.
        Game.Run("wait 0.02");
        Assert.True(pickup == null);
        Assert.True(Game.Named("CollectSound(Clone)").Single().GetComponent<AudioSource>().isPlaying);
        Assert.NotEmpty(Popup());

        // A sixth orange, past the gun's last level, still lets the next power-up come; a new life
        // starts the gun afresh.
        Game.Play();
        for (int i = 0; i < 5; i++)
            Game.Touch(Game.Player, Game.Spawn(Game.Pickups.orange, 0f, 0f));
        Game.Run("wait 15");
        Game.Touch(Game.Player, Game.Spawn(Game.Pickups.orange, 0f, 0f));
        // Five oranges after a fresh Play, then a sixth once 15 seconds have passed; the spawned
        // flag must then be false so the next power-up can still come.
        Assert.False(SpawnPowerUps.spawned);
        Game.Player.GetComponent<PlayerHealth>().Death();
        Game.Run("wait 5.2");
        // After the death and the reload, the gun is back to 0.15 s between bullets and a crit
        // value of 9.
        Assert.Equal((0.15f, 9), (PlayerShooting.timeBetweenBullets, PlayerShooting.critInt));
    }

    [Fact]
    public void EachColourDoesItsEffectAndTheTimedOnesEnd()
    {
        Game.Play();
        var player = Game.Player;
        var health = player.GetComponent<PlayerHealth>();
        health.currentHealth = 40;
        Game.Touch(player, Game.Spawn(Game.Pickups.green, 0f, 0f));
        // Green restores health from 40 to 100.
        Assert.Equal((100, "REGENERATION"), (health.currentHealth, Popup()));
        Game.Touch(player, Game.Spawn(Game.Pickups.orange, 0f, 0f));
        // One orange changes the gun from 0.15 s to 0.14 s between bullets and the crit value from
        // 9 to 11.
        Assert.Equal((0.14f, 11, "GUN UPGRADED"), (PlayerShooting.timeBetweenBullets, PlayerShooting.critInt, Popup()));
        Assert.Contains("Level1", Game.Get<Animator>("GunLevel").triggers);
        Game.Touch(player, Game.Spawn(Game.Pickups.red, 0f, 0f));
        Assert.Equal((true, "HASTE"), (PowerUps.speed, Popup()));
        Game.Touch(player, Game.Spawn(Game.Pickups.blue, 0f, 0f));
        Assert.Equal((0.5f, "SLOW MO"), (Time.timeScale, Popup()));
        Game.Touch(player, Game.Spawn(Game.Pickups.white, 0f, 0f));
        Assert.Equal((true, "GhostMaterial", "GHOST"), (PowerUps.hero, player.GetComponent<SkinnedMeshRenderer>().material.name, Popup()));

        // 16.5 seconds is enough for haste, slow motion and ghost to expire, whatever order they
        // were picked up in.
        Game.Run("wait 16.5");
        Assert.False(PowerUps.speed || PowerUps.slowMo || PowerUps.hero);
        Assert.Equal((1f, "PlayerMaterial"), (Time.timeScale, player.GetComponent<SkinnedMeshRenderer>().material.name));
        Assert.False(Game.Get<Slider>("PowerSlider").value > 0f || GameObject.Find("PowerFill"));

        Game.Touch(player, Game.Spawn(Game.Pickups.black, 0f, 0f));
        var popup = Popup();
        Game.Run("wait 2.1");
        // Black picks one of two outcomes, so the popup text decides which branch to check: three
        // death balls, or 60 seconds of unlimited ammo shown on the power slider.
        if (popup == "NIGHTMARE BALLS")
            Assert.Equal(3, Game.Named("DeathBall(Clone)").Count());
        else
        {
            Assert.Equal(("UNLIMITED AMMO", 60f, true), (popup, Game.Get<Slider>("PowerSlider").maxValue, PowerUps.unlimited));
            Game.Run("wait 58.5");
            Assert.False(PowerUps.unlimited);
        }
    }

    [Fact]
    public void Job14_PauseMenu()
    {
        Game.Play("wait 0.5");
        var menu = Game.Get<Animator>("PauseMenu");
        var music = Game.Get<AudioSource>("BackgroundMusic");
        // The sound options button in the pause menu is not usable until the game is paused.
        Assert.False(Game.Get<Button>("SoundOptionsButton").interactable);
        Game.Run("key Escape", "wait 0.02");
        // Pausing sets the static paused flag, opens the menu animator, stops the music and
        // freezes time at scale 0.
        Assert.True(PauseMenu.paused && menu.GetBool("Menu") && !music.isPlaying);
        Assert.Equal(0f, Time.timeScale);
        Game.Run("send PauseMenu SoundOptionsOn");
        Assert.True(menu.GetBool("Enabled"));
        Game.Run("send PauseMenu ResumeGame", "wait 0.02");
        Assert.False(PauseMenu.paused || menu.GetBool("Menu") || menu.GetBool("Enabled") || !music.isPlaying);
        Assert.Equal(1f, Time.timeScale);

        Game.Run("key Escape", "wait 0.02", "send RestartButton Restart", "wait 0.2");
        // Restart reloads the scene, so the old music source is destroyed and compares equal to
        // null.
        Assert.True(music == null);
        Assert.Equal(("Level 01", false, 1f), (Engine.SceneName, PauseMenu.paused, Time.timeScale));
        Game.Run("key Escape", "wait 0.02", "send MainMenuButton MainMenu", "wait 0.2");
        Assert.Equal(("MainMenu", false, 1f), (Engine.SceneName, PauseMenu.paused, Time.timeScale));
    }

    [Fact]
    public void MainMenuFromThePauseMenuDropsTheCarriedScoreAndLives()
    {
        Game.Play();
        ScoreManager.score = 70;
        Game.Player.GetComponent<PlayerHealth>().Death();
        Game.Run("wait 5.2", "key Escape", "wait 0.02", "send MainMenuButton MainMenu", "wait 0.2", "send PlayButton PlayGame", "wait 0.1");
        Assert.Equal(("x  3", "Score: 0"), (Game.Get<Text>("LivesText").text, Game.Get<Text>("ScoreText").text));
    }

    [Fact]
    public void ResumingRestoresSlowMotion()
    {
        Game.Play();
        Game.Touch(Game.Player, Game.Spawn(Game.Pickups.blue, 0f, 0f));
        var number = Game.Spawn(Game.Get<EnemyManager>("EnemyManager").enemy.GetComponent<EnemyHealth>().dmgParent, 0f, 5f);
        Game.Run("hold Fire", "wait 0.2", "release Fire", "hold Reload", "wait 0.02", "release Reload");
        // What keeps real-time pace in slow motion keeps a finite pace while paused.
        var paced = new[] { Game.Get<Animator>("PowerUpPopup(Clone)"), number.GetComponent<Animator>(), Game.Get<Animator>("AmmoDisplay") };
        Game.Run("key Escape", "wait 0.1");
        Assert.All(paced, a => Assert.True(float.IsFinite(a.speed)));
        Game.Run("key Escape", "wait 0.02");
        Assert.Equal(0.5f, Time.timeScale);
        // Resuming must bring back the 0.5 time scale and put the three animator speeds back to
        // their slow-motion values.
        Assert.Equal(new[] { 2f, 2f, 1.7f }, paced.Select(a => a.speed));
    }

    [Fact]
    public void Job17_RoundClock()
    {
        Game.Play("wait 1.5");
        var clock = Game.Get<Text>("TimerText");
        // 1.5 seconds already shows 02, so the clock displays rounded seconds.
        Assert.Equal("00 : 02", clock.text);
        Game.Run("key Escape", "wait 3", "key Escape", "wait 0.02");
        // Three paused seconds add nothing to the clock.
        Assert.Equal("00 : 02", clock.text);
        Game.Run("wait 58");
        // 1.5 s before the pause plus 58 s after it makes 59.5 s, which shows as 01 : 00.
        Assert.Equal("01 : 00", clock.text);
        Game.Player.GetComponent<PlayerHealth>().Death();
        Game.Run("wait 2");
        // After the player dies, the clock stops counting.
        Assert.Equal("01 : 00", clock.text);
    }
}
