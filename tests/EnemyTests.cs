/*
 * Checks the enemies: their timed spawning and its limits, chasing and attacking the player,
 * health with regeneration and growth, damage numbers, death, sinking, the score they give, and
 * the extra life from the special kind. Tests start a fresh run through Game, place prefab clones
 * with Game.Spawn, deliver contacts with Game.Touch, and measure outcomes after fixed waits in
 * 0.02 s frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    static EnemyManager Manager => Game.Get<EnemyManager>("EnemyManager");
    /// <summary>
    /// The names a clone of each of the three enemy prefabs gets from Instantiate, used to count
    /// the enemies that are alive.
    /// </summary>
    static string[] Kinds => new[] { "Enemy(Clone)", "SpeedEnemy(Clone)", "SpecialEnemy(Clone)" };
    static GameObject[] Enemies() => Engine.Objects.Where(o => Kinds.Contains(o.name)).ToArray();

    /// <summary>An enemy of one health point in the line of fire, shot once.</summary>
    static GameObject ShotDead(System.Func<EnemyManager, GameObject> kind)
    {
        // The mouse is put at 0 6 and the enemy at x 0, z 6, so that a single brief shot hits it;
        // with one health point, that shot kills it.
        Game.Play("mouse 0 6", "wait 0.2");
        var enemy = Game.Spawn(kind(Manager), 0f, 6f);
        enemy.GetComponent<EnemyHealth>().currentHealth = 1;
        Game.Run("hold Fire", "wait 0.02", "release Fire");
        return enemy;
    }

    [Fact]
    public void Job07_EnemySpawning()
    {
        // None exists at 2.8 s and exactly one by 3.0 s, so the first spawn falls between them, at
        // one of the manager's spawn points.
        Game.Play("wait 2.8");
        Assert.Empty(Enemies());
        Game.Run("wait 0.2");
        var enemy = Enemies().Single();
        Assert.Contains(enemy.transform.position, Manager.spawnPoints.Select(p => p.position));
        Assert.Equal(2.9925f, Manager.spawnTime, 4);
        Assert.Equal(1, EnemyManager.spawnMax);
    }

    [Fact]
    public void SpawningStopsAtFiftyAndOnceThePlayerIsDead()
    {
        Game.Play();
        Manager.spawnTime = 0.02f;
        Game.Run("wait 1.5");
        // At a 0.02 s interval, 1.5 s would allow about 75 spawns, yet exactly 50 exist, which
        // shows the cap.
        Assert.Equal(50, Enemies().Length);

        Game.Play();
        // Health is set to 0 without calling Death, and still no enemy appears within 3.2 s, past
        // the usual first spawn.
        Game.Player.GetComponent<PlayerHealth>().currentHealth = 0;
        Game.Run("wait 3.2");
        Assert.Empty(Enemies());
    }

    [Fact]
    public void Job08_EnemiesChaseAndAttack()
    {
        Game.Play("place Player 2 0 3");
        var enemy = Game.Spawn(Manager.enemy, 8f, 8f);
        var health = Game.Player.GetComponent<PlayerHealth>();
        // Right after spawning, the agent is already steering to the player's placed position.
        Assert.Equal(new Vector3(2f, 0f, 3f), enemy.GetComponent<NavMeshAgent>().destination);

        Game.Touch(enemy, Game.Player);
        Game.Run("wait 0.5");
        // Half a second of contact costs 10 to 14 points and a full second 20 to 28; the ranges
        // allow for frame timing.
        Assert.InRange(health.currentHealth, 86, 90);
        Game.Run("wait 0.5");
        Assert.InRange(health.currentHealth, 72, 80);
        // Ending the contact stops the attacks, so health then holds still for a full second.
        enemy.SendMessage("OnTriggerExit", Game.Player.GetComponent<Collider>());
        var left = health.currentHealth;
        Game.Run("wait 1");
        Assert.Equal(left, health.currentHealth);

        Game.Run("wait 8.6");
        // About ten and a half seconds into the enemy's life, its agent speed has grown to 3.6.
        Assert.Equal(3.6f, enemy.GetComponent<NavMeshAgent>().speed, 3);

        Game.Touch(enemy, Game.Player);
        // Death is called directly while in contact; from then on health never falls, the agent
        // stops, and the enemy gets the PlayerDead trigger.
        health.Death();
        left = health.currentHealth;
        Game.Run("wait 1");
        Assert.True(health.currentHealth >= left);
        Assert.False(enemy.GetComponent<NavMeshAgent>().enabled);
        Assert.Contains("PlayerDead", enemy.GetComponent<Animator>().triggers);
    }

    [Fact]
    public void ADeadEnemyNeitherChasesNorAttacks()
    {
        var enemy = ShotDead(m => m.enemy);
        Game.Touch(enemy, Game.Player);
        Game.Run("wait 1");
        Assert.Equal(100, Game.Player.GetComponent<PlayerHealth>().currentHealth);
        Assert.False(enemy.GetComponent<NavMeshAgent>().enabled);

        // A base ball kills it with its health left as it was.
        var crushed = Game.Spawn(Manager.enemy, 5f, 5f);
        // A baseball kills this enemy without any shot, and the later contact still deals no
        // damage.
        Game.Touch(Game.Spawn(Game.Balls.baseball, 5f, 5f), crushed);
        Game.Touch(crushed, Game.Player);
        Game.Run("wait 1");
        Assert.Equal(100, Game.Player.GetComponent<PlayerHealth>().currentHealth);
    }

    [Fact]
    public void Job09_EnemyHealth()
    {
        Game.Play("mouse 0 6", "wait 0.2");
        var enemy = Game.Spawn(Manager.enemy, 0f, 6f);
        var health = enemy.GetComponent<EnemyHealth>();
        Game.Run("hold Fire");
        // Holding Fire for one frame yields exactly one damage number, and the enemy's health
        // falls by the value it shows.
        var hit = Game.Hits(0.02f).Single();
        Game.Run("release Fire");
        Assert.Equal(100 - int.Parse(hit.text), health.currentHealth);
        var number = Game.Named(hit.name).Single();
        Game.Run("wait 0.1");
        // Within 0.1 s the number has risen to a height of about 2.
        Assert.InRange(number.transform.position.y, 1.9f, 2.1f);

        // It regenerates a point a second after 8 s, and grows by 20 every 30 s.
        var hurt = health.currentHealth;
        Game.Run("wait 8.8");
        Assert.Equal(hurt, health.currentHealth);
        Game.Run("wait 2");
        Assert.Equal(hurt + 2, health.currentHealth);
        // By about 31 s after the spawn, starting health has grown from 100 to 120, once for each
        // 30 s.
        Game.Run("wait 20");
        Assert.Equal(120, health.startingHealth);

        Game.Run("hold Fire", "wait 3", "release Fire");
        Assert.True(health.isDead);
        Assert.Contains("Dead", enemy.GetComponent<Animator>().triggers);
        var spawned = EnemyManager.spawnMax;
        // The sinking is started by a message sent to the clone by name. Within a second the enemy
        // is below a height of -2, the kill has scored 10, and the live-enemy count is one lower.
        Game.Run("send Enemy(Clone) StartSinking", "wait 1");
        Assert.True(enemy.transform.position.y < -2f);
        Assert.Equal((10, spawned - 1), (ScoreManager.score, EnemyManager.spawnMax));
        Game.Run("wait 1.1");
        // The comparison with null uses the stub's overload, which is true once the object has
        // been destroyed.
        Assert.True(enemy == null);
    }

    [Fact]
    public void ASpecialEnemyGivesALifeWhenShotDeadButNotWhenCrushed()
    {
        ShotDead(m => m.specialEnemy);
        // Shooting the special enemy dead adds a life and updates the lives text; crushing one
        // with a baseball below kills it without adding another.
        Assert.Equal(4, PlayerHealth.lifes);
        Assert.Equal("x  4", Game.Get<Text>("LivesText").text);

        var crushed = Game.Spawn(Manager.specialEnemy, 5f, 5f);
        Game.Touch(Game.Spawn(Game.Balls.baseball, 5f, 5f), crushed);
        Assert.True(crushed.GetComponent<EnemyHealth>().isDead);
        Assert.Equal(4, PlayerHealth.lifes);
    }
}
