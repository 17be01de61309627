/*
 * Shows elapsed play time as "MM : SS". It counts real seconds while the player is alive and the
 * game is not paused, and stops updating once the game is over.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text timer;

    private float seconds;
    private float minutes;

    private int secondsInt;
    private int minutesInt;

    private string secondsString;
    private string minutesString;

    void Update()
    {
        if (!GameOverManager.gameOver)
        {
            if (!PlayerHealth.dead && !PauseMenu.paused)
            {
                // Dividing by timeScale keeps slow motion from slowing the clock.
                seconds += Time.deltaTime / Time.timeScale;
            }

            // Rolls over once seconds pass 59, which CeilToInt shows as 60; the excess is kept.
            if (seconds > 59)
            {
                seconds -= 60f;
                minutes++;
            }

            // CeilToInt rounds up, so 0.2 s shows as 1.
            secondsInt = Mathf.CeilToInt(seconds);
            secondsString = secondsInt.ToString();
            minutesInt = Mathf.CeilToInt(minutes);
            minutesString = minutesInt.ToString();
        }

        // Pads to two digits, e.g. 7 becomes "07"; this still runs after the game is over.
        if (secondsInt < 10)
        {
            secondsString = "0" + secondsInt;
        }
        if (minutesInt < 10)
        {
            minutesString = "0" + minutesInt;
        }

        timer.text = minutesString + " : " + secondsString;
    }
}
