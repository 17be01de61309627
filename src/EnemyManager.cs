using UnityEngine;

/// <summary>
/// Spawns enemies at random spawn points, with the interval shrinking on each spawn.
/// </summary>
public class EnemyManager : MonoBehaviour
{
	public static int spawnMax;
	
	public PlayerHealth playerHealth;       // Reference to the player's heatlh.
    public GameObject enemy;                // The enemy prefab to be spawned.
    public GameObject specialEnemy;         // Special speed and hp enemy.
    public GameObject speedEnemy;           // Special speed enemy.
    public float spawnTime;                 // How long between each spawn.
    public Transform[] spawnPoints;         // An array of the spawn points this enemy can spawn from.
	
    private int specialUnit;

    float timer;


    void Awake ()
    {
        // Static, so it must be reset here or the count would carry over between scene loads.
        spawnMax = 0;
    }


    void Update ()
    {
        // Add the time since Update was last called to the timer.
        timer += Time.deltaTime;

        // If the timer exceeds the time between each spawn...
        if(timer >= spawnTime)
        {
            // Each spawn cuts the interval by 0.25%, e.g. 3 s becomes 2.9925 s, until it is no
            // longer above 1 s.
            if (spawnTime > 1)
            {
                spawnTime -= spawnTime * 0.0025f;
            }

            // ... spawn an enemy.
            Spawn ();

            // Reset the timer.
            timer = 0f;
        }
    }


    /// <summary>
    /// Nothing spawns once the player is dead or 50 enemies have been spawned in this scene.
    /// </summary>
    void Spawn ()
    {
        // If the player has no health left...
        if (playerHealth.currentHealth <= 0f || spawnMax >= 50)
        {
            // ... exit the function.
            return;
        }

        // Find a random index between zero and one less than the number of spawn points.
        int spawnPointIndex = Random.Range(0, spawnPoints.Length);
        // Range gives 0 to 99: 99 is special (1%), 89 to 98 speed (10%), the rest normal (89%).
        specialUnit = Random.Range(0, 100);

        // Create an instance of the enemy prefab at the randomly selected spawn point's position and rotation.
        if (specialUnit >= 99)
        {
            Instantiate(specialEnemy, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
        }
        
        if (specialUnit >= 89 && specialUnit <= 98)
        {
            Instantiate(speedEnemy, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
        }
        
        if (specialUnit <= 88)
        {
            Instantiate(enemy, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
        }

        // Counts every spawn made, not enemies alive.
        spawnMax++;
    }
}
