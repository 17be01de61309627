/*
 * Endlessly drops tennis balls and baseballs from height 20 at random points, more often over
 * time, and on request drops three death balls.
 */
using UnityEngine;
using System.Collections;

public class SpawnBallScript : MonoBehaviour
{
    public GameObject tennisball, baseball, deathball;

    private Vector3 spawnPoint;

    private int spawn;
    private float spawnWait;
    private float spawnMin = 5f;
    private float spawnMax = 15f;

    void Start()
    {
        StartCoroutine(SpawnBalls());
    }

    IEnumerator SpawnBalls()
    {
        while (true)
        {
            // Integer Random.Range excludes the top, so x and z are whole numbers from -20 to 19.
            spawnPoint.x = Random.Range(-20, 20);
            spawnPoint.y = 20f;
            spawnPoint.z = Random.Range(-20, 20);
            spawn = Random.Range(0, 99);
            spawnWait = Random.Range(spawnMin, spawnMax);

            yield return new WaitForSeconds(spawnWait);

            // spawn is 0 to 98: 59–98 (40 values) gives a tennis ball and 0–58 (59 values) a
            // baseball.
            if (spawn >= 59)
            {
                Instantiate(tennisball, spawnPoint, Quaternion.identity);
            }
            
            else
            {
                Instantiate(baseball, spawnPoint, Quaternion.identity);
            }

            // Both bounds shrink by 0.08 per drop while above 1: spawnMin gets there after about
            // 50 drops and spawnMax after about 175.
            if (spawnMin > 1)
            {
                spawnMin -= 0.08f;
            }

            if (spawnMax > 1)
            {
                spawnMax -= 0.08f;
            }
        }
    }

    public void SpawnDeathBall()
    {
        StartCoroutine(SpawnBall());
    }

    IEnumerator SpawnBall()
    {
        for (int i = 0; i < 3; i++)
        {
            spawnPoint.x = Random.Range(-20, 20);
            spawnPoint.y = 20f;
            spawnPoint.z = Random.Range(-20, 20);
            Instantiate(deathball, spawnPoint, Quaternion.identity);
            // Balls come one real second apart, since WaitForSeconds counts scaled time.
            yield return new WaitForSeconds(1f * Time.timeScale);
        }
    }
}
