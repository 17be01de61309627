/*
 * Keeps the running score on screen and grants an extra life every 5000 points. Awake makes sure a
 * score holder exists and resumes from ScoreHolder.savedScore. Update then compares the static
 * score with a threshold that moves up by 5000 at each award, adding to PlayerHealth.lifes and
 * refreshing its label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static int score;
    public int scoreMplier;
    public Text lifesText;
    public Text extraLife;

    public GameObject scoreHolder;

    AudioSource lifeAudio;
    Text text;
    Animator extraLifeAnim;

    void Awake()
    {
        if(!GameObject.Find("ScoreHolder(Clone)"))
        Instantiate(scoreHolder, Vector3.zero, Quaternion.identity);

        extraLifeAnim = extraLife.GetComponent<Animator>();
        lifeAudio = GetComponent<AudioSource>();
        text = GetComponent <Text> ();
        // Overwrites any inspector value of this public field.
        scoreMplier = 5000;

        if (ScoreHolder.savedScore <= 0)
        {
            score = 0;
        }
        else
        {
            score = ScoreHolder.savedScore;
            // A saved score of 12000 makes the next extra life due at 17000, so carried-over
            // points never award a life again.
            scoreMplier += score;
        }

        if (SoundRefs.muted == "true")
        {
            lifeAudio.volume = 0f;
        }
        if (SoundRefs.masterVolume <= 0f)
        {
            lifeAudio.volume = 0f;
        }
        if (SoundRefs.soundVolume <= 0f)
        {
            lifeAudio.volume = 0f;
        }

        if (SoundRefs.muted == "false" && SoundRefs.masterVolume > 0f && SoundRefs.soundVolume > 0f)
        {
            lifeAudio.volume = (SoundRefs.masterVolume + SoundRefs.soundVolume);
        }
    }
    
    void Update ()
    {
        if (SoundRefs.muted == "true")
        {
            lifeAudio.volume = 0f;
        }
        if (SoundRefs.masterVolume <= 0f)
        {
            lifeAudio.volume = 0f;
        }
        if (SoundRefs.soundVolume <= 0f)
        {
            lifeAudio.volume = 0f;
        }

        if (SoundRefs.muted == "false" && SoundRefs.masterVolume > 0f && SoundRefs.soundVolume > 0f)
        {
            lifeAudio.volume = (SoundRefs.masterVolume + SoundRefs.soundVolume);
        }

        text.text = "Score: " + score;

        // At most one life is awarded per frame: a jump from 4000 to 12000 with the threshold at
        // 5000 awards one life now (threshold 10000) and another on the next frame (threshold
        // 15000).
        if (score >= scoreMplier)
        {
            scoreMplier = scoreMplier + 5000;
            PlayerHealth.lifes += 1;

            lifeAudio.Play();
            
            extraLifeAnim.SetTrigger("ExtraLife");
            lifesText.text = "x  " + PlayerHealth.lifes;
        }

    }

    /// <summary>
    /// Lets PlayerHealth.SpecialAdd reuse this source's clip and volume for its extra life.
    /// </summary>
    public void PlaySound()
    {
        lifeAudio.Play();
    }

}
