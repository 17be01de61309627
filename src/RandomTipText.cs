/*
 * Shows one of 21 loading tips: Awake picks it at random and Start writes it into the attached
 * Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomTipText : MonoBehaviour
{
    private int random;

    void Awake()
    {
        // Integer Random.Range excludes the upper bound, so random is 0 to 20, one value per tip;
        // adding a tip means raising 21.
        random = Random.Range(0, 21);
    }

    void Start()
    {
        // Each branch compares the same fixed value, so exactly one runs, and tip N is shown for
        // random N - 1.
        if (random == 0)
        {
            GetComponent<Text>().text = "Tip 1 : You can move around by using the W, A, S, D keys.";
        }

        if (random == 1)
        {
            GetComponent<Text>().text = "Tip 2 : You will face the direction your mouse is currently pointing in.";
        }

        if (random == 2)
        {
            GetComponent<Text>().text = "Tip 3 : You can fire in the direction your mouse is facing by pressing or holding down the Left Mouse button.";
        }

        if (random == 3)
        {
            GetComponent<Text>().text = "Tip 4 : Collect the Red Power Up to gain a movement speed boost for a short time.";
        }

        if (random == 4)
        {
            // The blue pickup in PowerUps sets Time.timeScale to 0.5 for about 15 real seconds.
            GetComponent<Text>().text = "Tip 5 : Collect the Blue Power Up to slow down time around you for a short time.";
        }

        if (random == 5)
        {
            // The green pickup in PowerUps refills health to its starting value only when it is
            // below it.
            GetComponent<Text>().text = "Tip 6 : Collect the Green Power Up to instantly heal your hit points.";
        }

        if (random == 6)
        {
            GetComponent<Text>().text = "Tip 7 : Collect the White Power Up to become invulnerable to damage for a short time.";
        }

        if (random == 7)
        {
            // The cap of 5 matches the level counter in PowerUps, though the fire-rate and crit
            // gains there stop once the fire delay reaches 0.1.
            GetComponent<Text>().text = "Tip 8 : Collect the Orange Power Up to increase the potential of your gun. Each Power Up will increase the guns fire rate and critical chance. Stacks max 5 times.";
        }

        if (random == 8)
        {
            // PowerUps picks either outcome on a roughly even roll, and SpawnBall in
            // SpawnBallScript drops three death balls, one per real second.
            GetComponent<Text>().text = "Tip 9 : Collect the Black Power Up to gain unlimited ammo for a short time or to spawn 3 Nightmare Balls. Coming into contact with a Nithmare Ball will instantly kill you.";
        }

        if (random == 9)
        {
            GetComponent<Text>().text = "Tip 10 : Your gun can fire 30 bullets before needing to reload.";
        }

        if (random == 10)
        {
            GetComponent<Text>().text = "Tip 11 : You will automatically reload when your gun is empty. Otherwise you can manual reload by pressing the R key when you have less than 30 bullets remaining.";
        }

        if (random == 11)
        {
            GetComponent<Text>().text = "Tip 12 : Watch out for ghost enemies, they move faster than their normal counter parts, but has less hit points and do less damage.";
        }

        if (random == 12)
        {
            GetComponent<Text>().text = "Tip 13 : Watch out for special colored units, since they rarely ever spawn. When killed, you will gain an extra life.";
        }

        if (random == 13)
        {
            GetComponent<Text>().text = "Tip 14 : You will gain an extra life by scoring in multiple's of 5000 points in a single round.";
        }

        if (random == 14)
        {
            // In SpawnBallScript about 40 of 99 rolls drop a tennis ball and 59 drop a baseball.
            GetComponent<Text>().text = "Tip 15 : Watch out for falling Tennis Balls and Base Balls from the sky. If they directly fall on top of you or an enemy, the Tennis Balls will deal 50% of your max hit points in damage and the Base Ball will instantly kill you.";
        }

        if (random == 15)
        {
            GetComponent<Text>().text = "Tip 16 : Try using the Tennis Balls and Base Balls in your surroundings to your advantage.";
        }

        if (random == 16)
        {
            GetComponent<Text>().text = "Tip 17 : You can pause and unpause the game by pressing the Esc key.";
        }

        if (random == 17)
        {
            // SpawnBallScript shortens both spawn-wait bounds by 0.08 after each drop until they
            // pass 1, which is the speed-up described here.
            GetComponent<Text>().text = "Tip 18 : Tennis Balls and Base Balls will spawn faster overtime.";
        }

        if (random == 18)
        {
            GetComponent<Text>().text = "Tip 19 : Enemies will spawn faster overtime and will stop spawning once the spawned count reaches 50. Killing an enemy will reduce the spawn count and a new enemy will be able to spawn.";
        }

        if (random == 19)
        {
            GetComponent<Text>().text = "Tip 20 : Enemies will grow stronger overtime with increased movement speed and hit points.";
        }

        if (random == 20)
        {
            GetComponent<Text>().text = "Tip 21 : When damaged, your hit points will automatically start to regen after 3 seconds every 3 seconds. Same counts for the enemies.";
        }
    }
}
