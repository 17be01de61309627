/*
 * Spawns one power-up at a time at one of three points. A coroutine checks the static spawned flag
 * every frame. When the flag is clear it picks a type, a point and a wait, spawns the pickup and
 * sets the flag, which PowerUps clears on pickup or when a timed effect ends.
 */
using UnityEngine;
using System.Collections;

public class SpawnPowerUps : MonoBehaviour
{
    public static bool spawned = false;

    public GameObject    green, blue, red, white, orange, black,
                         spawnPoint1, spawnPoint2, spawnPoint3;

    private int spawn;
    private int spawnPoint;
    private float spawnWait;
    private Vector3 spawnPointVect;

    void Start()
    {
        // The static flag survives scene reloads, so it is cleared before the loop starts.
        spawned = false;
        StartCoroutine(SpawnPU());
    }

    IEnumerator SpawnPU()
    {
        while (true)
        {
            if (!spawned)
            {
                // Integer ranges exclude the top. The type is 0–88, which gives each colour 15
                // values except black, which gets 14. The point is 1–98, split 33, 33 and 32, and
                // the wait is 5 to 14 whole scaled seconds.
                spawn = Random.Range(0, 89);
                spawnPoint = Random.Range(1, 99);
                spawnWait = Random.Range(5, 15);

                // Height is fixed at 0.8 whichever point is chosen.
                if (spawnPoint >= 1 && spawnPoint <= 33) { spawnPointVect = spawnPoint1.transform.position; spawnPointVect.y = 0.8f; }
                if (spawnPoint >= 34 && spawnPoint <= 66) { spawnPointVect = spawnPoint2.transform.position; spawnPointVect.y = 0.8f; }
                if (spawnPoint >= 67 && spawnPoint <= 99) { spawnPointVect = spawnPoint3.transform.position; spawnPointVect.y = 0.8f; }

                yield return new WaitForSeconds(spawnWait);

                if (spawn >= 0 && spawn <= 14) { Instantiate(green, spawnPointVect, Quaternion.identity); }
                if (spawn >= 15 && spawn <= 29) { Instantiate(blue, spawnPointVect, Quaternion.identity); }
                if (spawn >= 30 && spawn <= 44) { Instantiate(red, spawnPointVect, Quaternion.identity); }
                if (spawn >= 45 && spawn <= 59) { Instantiate(white, spawnPointVect, Quaternion.identity); }
                if (spawn >= 60 && spawn <= 74) { Instantiate(orange, spawnPointVect, Quaternion.identity); }
                if (spawn >= 75 && spawn <= 89) { Instantiate(black, spawnPointVect, Quaternion.identity); }

                spawned = true;
            }

            yield return null;
        }
    }
}
