// The engine's part for this game: the three scenes, built in code as the plainest object graph a
// scene file would hold. No art: sounds, materials and models are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load after the previous scene's unkept objects are removed, and
/// Load calls Awake only after the builder returns. So every field wired here is set before any
/// script's Awake.
/// </summary>
public static class Scenes
{
    /// <summary>Registers the scenes in build order.</summary>
    public static void Register()
    {
        // Registration order gives the build index: MainMenu 0, Level 01 1, HighScores 2.
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("Level 01", Level);
        Engine.AddScene("HighScores", HighScores);
    }

    static void MainMenu()
    {
        // The three volume sliders run from the slider's minimum up to 1; their values are left to
        // SoundManager.
        var settings = new GameObject("SoundSettings").AddComponent<SoundManager>();
        settings.masterSlider = Bar("MasterSlider", 1f);
        settings.soundSlider = Bar("SoundSlider", 1f);
        settings.musicSlider = Bar("MusicSlider", 1f);
        settings.mutedToggle = new GameObject("MuteToggle").AddComponent<Toggle>();
        new GameObject("HighScoreSave").AddComponent<CreateHighScores>();
        // Every scene builds one BackgroundMusic object; Commands.Step compares it before and
        // after a step to notice a scene change.
        Music();
        Clickable("PlayButton").AddComponent<PlayGameButton>();
        Clickable("QuitButton").AddComponent<QuitGameButton>();
        var menu = Sounding("Menu");
        menu.AddComponent<Animator>();
        menu.AddComponent<SoundButton>();
        // Ten name and score row pairs for the table script to fill.
        Sounding("HighScoreTable").AddComponent<HighScoresButton>().texts = Rows();
        // Label returns the Text, so .gameObject is needed to add a second component.
        Label("TipText").gameObject.AddComponent<RandomTipText>();
    }

    static void Level()
    {
        var music = Music();

        // Health runs to 100 and starts full. The power bar's maximum is 15, and its value is left
        // at the slider's default.
        var healthBar = Bar("HealthSlider", 100f);
        healthBar.value = 100f;
        var healthFill = new GameObject("HealthFill");
        var powerBar = Bar("PowerSlider", 15f);
        var powerFill = new GameObject("PowerFill");
        var lives = Label("LivesText");
        var extraLife = Label("ExtraLifeText");
        extraLife.gameObject.AddComponent<Animator>();
        var ammo = new GameObject("AmmoDisplay");
        ammo.AddComponent<Animator>();
        var gunLevel = new GameObject("GunLevel");
        gunLevel.AddComponent<Animator>();
        var heart = new GameObject("Heart").AddComponent<Animator>();
        var damageImage = new GameObject("DamageImage").AddComponent<Image>();
        // The damage overlay starts fully transparent.
        damageImage.color = Color.clear;
        // One object carries the AudioSource from Sounding, the score Text and the ScoreManager.
        var score = Sounding("ScoreText");
        score.AddComponent<Text>();
        var scoreManager = score.AddComponent<ScoreManager>();
        scoreManager.lifesText = lives;
        scoreManager.extraLife = extraLife;
        scoreManager.scoreHolder = new GameObject("ScoreHolder");
        scoreManager.scoreHolder.AddComponent<ScoreHolder>();
        // Prefab takes ScoreHolder out of the scene's objects, so no step runs its scripts and
        // Load never wakes them. ScoreManager and PlayerHealth share this one prefab.
        Engine.Prefab(scoreManager.scoreHolder);
        var clock = Label("TimerText");
        // The Timer's field points back at the Text on its own object.
        clock.gameObject.AddComponent<Timer>().timer = clock;

        // NameToLayer gives each new name the next free layer number, so Floor and Shootable
        // differ however they are numbered.
        var floor = new GameObject("Floor") { tag = "Floor", layer = LayerMask.NameToLayer("Floor") };
        // The floor box has half size (50, 0.1, 50) about the origin. A downward ray from the
        // camera anywhere within ±50 in x and z meets it at y 0.1.
        floor.AddComponent<BoxCollider>().size = new Vector3(100f, 0.2f, 100f);

        var player = Sounding("Player");
        player.tag = "Player";
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        // With the default height 2 and radius 0.5, the capsule spans from the player's feet up to
        // 2 units above them.
        player.AddComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
        // The renderer and PowerUps.playerMain hold this same instance, so the normal look can be
        // put back after the ghost material.
        var playerMain = new Material { name = "PlayerMaterial" };
        player.AddComponent<SkinnedMeshRenderer>().material = playerMain;
        var gun = Sounding("Gun", player);
        gun.transform.position = new Vector3(0f, 1f, 0.5f);
        gun.AddComponent<ParticleSystem>();
        // Muzzle line and flash start switched off.
        gun.AddComponent<LineRenderer>().enabled = false;
        gun.AddComponent<Light>().enabled = false;
        var shooting = gun.AddComponent<PlayerShooting>();
        shooting.bullets = ammo;
        shooting.shootClip = new AudioClip { name = "ShotSound" };
        shooting.reloadClip = new AudioClip { name = "ReloadSound" };
        // PowerUps and PlayerHealth share this regeneration effect.
        var regen = Effect("RegenEffect", player);
        player.AddComponent<PlayerMovement>();

        var powerUps = player.AddComponent<PowerUps>();
        powerUps.ak47UI = gunLevel;
        powerUps.heartAnim = heart;
        powerUps.playerHero = new Material { name = "GhostMaterial" };
        powerUps.playerMain = playerMain;
        powerUps.player = player;
        powerUps.powerSlider = powerBar;
        powerUps.powerFill = powerFill;
        // The popup and both its text children become one prefab, because Prefab recurses into
        // children. Each copy goes 2 s after it is made.
        var popup = new GameObject("PowerUpPopup");
        popup.AddComponent<Animator>();
        popup.AddComponent<PUScroll>();
        popup.AddComponent<DestroyByTime>().lifeTime = 2f;
        powerUps.puParent = popup;
        // PopupText and PopupShadow are stored so a script can set both TextMesh strings on the
        // prefab.
        powerUps.puText1 = Child("PopupText", popup);
        powerUps.puText1.AddComponent<TextMesh>();
        powerUps.puText2 = Child("PopupShadow", popup);
        powerUps.puText2.AddComponent<TextMesh>();
        Engine.Prefab(popup);
        // The collect sound is a prefab too, removed 1 s after it is made.
        powerUps.collectSound = Sounding("CollectSound");
        powerUps.collectSound.AddComponent<CollectPowerUp>();
        powerUps.collectSound.AddComponent<DestroyByTime>().lifeTime = 1f;
        Engine.Prefab(powerUps.collectSound);
        powerUps.regenEffect = regen;
        // These effects stay in the scene as children of the player, unlike the prefabs above.
        powerUps.hasteEffect = Effect("HasteEffect", player);
        powerUps.mystEffect = Effect("MysteryEffect", player);
        powerUps.gunEffect = Effect("GunEffect", player);
        powerUps.slowEffect = Effect("SlowEffect", player);
        powerUps.ghostEffect = Effect("GhostEffect", player);
        powerUps.ghost = Effect("GhostTrail", player);

        var health = player.AddComponent<PlayerHealth>();
        health.healthSlider = healthBar;
        health.healthFill = healthFill;
        health.heart = heart;
        health.damageImage = damageImage;
        health.deathClip = new AudioClip { name = "PlayerDeathSound" };
        health.scoreHolder = scoreManager.scoreHolder;
        health.lifesText = lives;
        health.extraLife = extraLife;
        // PlayerHealth gets this scene's music object.
        health.musicController = music;
        health.regenEffect = regen;

        // The MainCamera tag lets Camera.main find it. Its height of 15 is where ScreenPointToRay
        // starts its downward ray.
        var camera = new GameObject("MainCamera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0f, 15f, -10f);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>().target = player.transform;

        // The enemy manager and the game-over manager watch the same PlayerHealth.
        var enemies = new GameObject("EnemyManager").AddComponent<EnemyManager>();
        enemies.playerHealth = health;
        enemies.spawnTime = 3f;
        // Spawn points sit at ground level, y 0.
        enemies.spawnPoints = new[] { Point("EnemySpawn1", -10f, 10f), Point("EnemySpawn2", 10f, 10f), Point("EnemySpawn3", 0f, -12f) };
        // Each call returns the number prefab and its text child. All three enemy kinds share both
        // pairs.
        var crit = Number("CritNumber", new Color(1f, 0.8f, 0f, 1f));
        var damage = Number("DamageNumber", new Color(1f, 1f, 1f, 1f));
        // The values are health, score, speed and damage range. For example, SpeedEnemy has 60
        // health, is worth 20, moves at 5 and hits for 5 to 10.
        enemies.enemy = Enemy("Enemy", "Enemy", 100, 10, 3.5f, 10, 15, crit, damage);
        enemies.speedEnemy = Enemy("SpeedEnemy", "SpeedEnemy", 60, 20, 5f, 5, 10, crit, damage);
        enemies.specialEnemy = Enemy("SpecialEnemy", "Special", 200, 50, 4f, 10, 15, crit, damage);

        var balls = new GameObject("BallSpawner");
        var ballSpawner = balls.AddComponent<SpawnBallScript>();
        // The two squash balls differ only in name and tag. The death ball gets DeathBallKill
        // instead and stays Untagged.
        ballSpawner.tennisball = Ball<BallSquash>("TennisBall", "Tennis");
        ballSpawner.baseball = Ball<BallSquash>("BaseBall", "Base");
        ballSpawner.deathball = Ball<DeathBallKill>("DeathBall", "Untagged");
        // PowerUps holds the spawner object, which is in the scene, not a prefab.
        powerUps.spawnBall = balls;

        var pickups = new GameObject("PowerUpSpawner").AddComponent<SpawnPowerUps>();
        // A power-up's name and tag are the same string.
        pickups.green = PowerUp("GreenPowerUp");
        pickups.blue = PowerUp("BluePowerUp");
        pickups.red = PowerUp("RedPowerUp");
        pickups.white = PowerUp("WhitePowerUp");
        pickups.orange = PowerUp("OrangePowerUp");
        pickups.black = PowerUp("BlackPowerUp");
        // Point returns a Transform, but these fields take GameObjects.
        pickups.spawnPoint1 = Point("PowerUpPoint1", -8f, -8f).gameObject;
        pickups.spawnPoint2 = Point("PowerUpPoint2", 8f, -8f).gameObject;
        pickups.spawnPoint3 = Point("PowerUpPoint3", 0f, 8f).gameObject;

        var gameOver = new GameObject("GameOver");
        gameOver.AddComponent<Animator>();
        var gameOverManager = gameOver.AddComponent<GameOverManager>();
        gameOverManager.playerHealth = health;
        gameOverManager.restartDelay = 5f;
        gameOverManager.gameOverText = Label("GameOverText");

        // PauseMenu and SetInteractive share one sound options button.
        var soundOptions = new GameObject("SoundOptionsButton").AddComponent<Button>();
        var pause = Sounding("PauseMenu");
        pause.AddComponent<Animator>();
        pause.AddComponent<PauseMenu>().soundButton = soundOptions;
        pause.AddComponent<SetInteractive>().soundButton = soundOptions;
        // These names recur in HighScores, which is a separate scene, so GameObject.Find only ever
        // sees one of each.
        Clickable("RestartButton").AddComponent<RestartButton>();
        Clickable("MainMenuButton").AddComponent<MainMenuButton>();
    }

    static void HighScores()
    {
        Music();
        // Clickable already added a Button, which the confirm script gets below.
        var restart = Clickable("RestartButton");
        restart.AddComponent<EndRestartButton>();
        var mainMenu = Clickable("MainMenuButton");
        mainMenu.AddComponent<EndMainMenuButton>();
        var name = Label("NameText");
        var entry = Sounding("NameEntry");
        var confirm = entry.AddComponent<EnableConfirmButton>();
        confirm.butText = name;
        confirm.nameBox = name;
        confirm.anim = entry.AddComponent<Animator>();
        confirm.resBut = restart.GetComponent<Button>();
        confirm.mainBut = mainMenu.GetComponent<Button>();
        confirm.texts = Rows();
    }

    static GameObject Enemy(string name, string tag, int health, int score, float speed, int dmgMin, int dmgMax,
                            (GameObject parent, GameObject text) crit, (GameObject parent, GameObject text) damage)
    {
        // Every enemy kind has an AudioSource and sits on the Shootable layer.
        var enemy = Sounding(name);
        enemy.tag = tag;
        enemy.layer = LayerMask.NameToLayer("Shootable");
        enemy.AddComponent<Animator>();
        enemy.AddComponent<Rigidbody>();
        // With radius 0.5, the collider's half size is (0.5, 0.8, 0.5), so it reaches from the
        // enemy's feet up to 1.6.
        var body = enemy.AddComponent<CapsuleCollider>();
        body.center = new Vector3(0f, 0.8f, 0f);
        body.height = 1.6f;
        enemy.AddComponent<NavMeshAgent>().speed = speed;
        Effect("HitParticles", enemy);
        var enemyHealth = enemy.AddComponent<EnemyHealth>();
        enemyHealth.startingHealth = health;
        enemyHealth.scoreValue = score;
        enemyHealth.deathClip = new AudioClip { name = "EnemyDeathSound" };
        enemyHealth.regenEffect = Effect("RegenParticles", enemy);
        (enemyHealth.critParent, enemyHealth.critText) = crit;
        (enemyHealth.dmgParent, enemyHealth.dmgTxt) = damage;
        enemy.AddComponent<EnemyMovement>();
        var attack = enemy.AddComponent<EnemyAttack>();
        attack.dmgMin = dmgMin;
        attack.dmgMax = dmgMax;
        enemy.AddComponent<EnemySpeed>();
        // Prefab also takes HitParticles and RegenParticles out of the scene.
        return Engine.Prefab(enemy);
    }

    /// <summary>
    /// The text child goes out of the scene with its parent, so the second value points into the
    /// prefab.
    /// </summary>
    static (GameObject, GameObject) Number(string name, Color colour)
    {
        var number = new GameObject(name);
        number.AddComponent<Animator>();
        number.AddComponent<DmgScroll>();
        number.AddComponent<DestroyByTime>().lifeTime = 1f;
        var text = Child(name + "Text", number);
        text.AddComponent<TextMesh>().color = colour;
        return (Engine.Prefab(number), text);
    }

    static GameObject Ball<T>(string name, string tag) where T : MonoBehaviour
    {
        var ball = new GameObject(name) { tag = tag };
        ball.AddComponent<Rigidbody>();
        // Balls are triggers whose tumble speed runs from 1 to 5.
        ball.AddComponent<BoxCollider>().isTrigger = true;
        var roll = ball.AddComponent<RollEffect>();
        roll.tumbleMin = 1f;
        roll.tumbleMax = 5f;
        ball.AddComponent<BallReactions>();
        // T adds the kind-specific script, the only difference between ball prefabs.
        ball.AddComponent<T>();
        return Engine.Prefab(ball);
    }

    static GameObject PowerUp(string tag)
    {
        // A trigger box of the default size 1.
        var pickup = new GameObject(tag) { tag = tag };
        pickup.AddComponent<BoxCollider>().isTrigger = true;
        return Engine.Prefab(pickup);
    }

    static GameObject Sounding(string name, GameObject parent = null)
    {
        // A null parent tests false here, so such an object is made at the root.
        var go = parent ? Child(name, parent) : new GameObject(name);
        go.AddComponent<AudioSource>();
        return go;
    }

    /// <summary>
    /// A button that can also play sounds.
    /// </summary>
    static GameObject Clickable(string name)
    {
        var go = Sounding(name);
        go.AddComponent<Button>();
        return go;
    }

    static GameObject Music()
    {
        var go = Sounding("BackgroundMusic");
        go.AddComponent<BackgroundMusic>();
        return go;
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        // Engine.Kept follows this parent chain, so a child of an object kept across loads
        // survives a load too.
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Effect(string name, GameObject parent)
    {
        var effect = Child(name, parent);
        effect.AddComponent<ParticleSystem>();
        return effect;
    }

    static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    /// <summary>
    /// Only the maximum is set, not the value.
    /// </summary>
    static Slider Bar(string name, float max)
    {
        var bar = new GameObject(name).AddComponent<Slider>();
        bar.maxValue = max;
        return bar;
    }

    /// <summary>
    /// i runs 0 to 19, i / 2 + 1 gives the row, and even i is the name. So 0 gives Row1Name, 1
    /// gives Row1Score and 19 gives Row10Score.
    /// </summary>
    static Text[] Rows() => Enumerable.Range(0, 20).Select(i => Label("Row" + (i / 2 + 1) + (i % 2 == 0 ? "Name" : "Score"))).ToArray();

    /// <summary>
    /// Points lie on the ground at the given x and z.
    /// </summary>
    static Transform Point(string name, float x, float z)
    {
        var point = new GameObject(name).transform;
        point.position = new Vector3(x, 0f, z);
        return point;
    }
}
