using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static settings shared by every scene; muted is held as the string "true" or "false", matching
/// what is saved.
/// </summary>
[System.Serializable]
public class SoundRefs
{
    public static float masterVolume;
    public static float soundVolume;
    public static float musicVolume;
    public static string muted;
}

public class SoundManager : MonoBehaviour
{
    public Slider masterSlider;
    public Slider soundSlider;
    public Slider musicSlider;
    public Toggle mutedToggle;
    private bool mutedBool;

    /// <summary>
    /// Loads saved settings, or writes defaults on the first run so later reads always find a key.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.HasKey("MasterVolume"))
        {
            SoundRefs.masterVolume = PlayerPrefs.GetFloat("MasterVolume"); //get saved variables stored this session
        }
        else
        {
            PlayerPrefs.SetFloat("MasterVolume", 0.4f);
            SoundRefs.masterVolume = 0.4f; //store new default data
        }

        if (PlayerPrefs.HasKey("SoundVolume"))
        {
            SoundRefs.soundVolume = PlayerPrefs.GetFloat("SoundVolume"); //get saved variables stored this session
        }
        else
        {
            PlayerPrefs.SetFloat("SoundVolume", 0.25f);
            SoundRefs.soundVolume = 0.25f; //store new default data
        }

        if (PlayerPrefs.HasKey("MusicVolume"))
        {
            SoundRefs.musicVolume = PlayerPrefs.GetFloat("MusicVolume"); //get saved variables stored this session
        }
        else
        {
            PlayerPrefs.SetFloat("MusicVolume", 0.15f);
            SoundRefs.musicVolume = 0.15f; //store new default data
        }

        if (PlayerPrefs.HasKey("Muted"))
        {
            SoundRefs.muted = PlayerPrefs.GetString("Muted");
        }
        else
        {
            PlayerPrefs.SetString("Muted", "false");
            SoundRefs.muted = "false";
        }
    }

    /// <summary>
    /// Pushes the stored values into the controls so the menu shows the current settings on return.
    /// </summary>
    void Start()
    {
        if (SoundRefs.muted == "true") //To keep the muted value the same when you return to the scene
        {
            mutedBool = true;
        }
        else
        {
            mutedBool = false;
        }

        masterSlider.value = SoundRefs.masterVolume; //make sure that the sliders value is kept when they return to the options were they left off in the current game session
        soundSlider.value = SoundRefs.soundVolume;
        musicSlider.value = SoundRefs.musicVolume;
        mutedToggle.isOn = mutedBool;
    }

    /// <summary>
    /// Each frame the controls are the source of truth, so this must run only where the sliders
    /// exist.
    /// </summary>
    void Update()
    {
        SoundRefs.masterVolume = masterSlider.value; //if slider moves change the static reference to keep it saved in the current game session
        SoundRefs.soundVolume = soundSlider.value;
        SoundRefs.musicVolume = musicSlider.value;
        mutedBool = mutedToggle.isOn;
        if (mutedBool) //Changes the variable to the specific value for blank and mute
        {
            SoundRefs.muted = "true";
        }
        else
        {
            SoundRefs.muted = "false";
        }
        // Writes to PlayerPrefs every frame.
        SaveSettings();
    }

    public void SaveSettings()//save the settings using the static
    {
        PlayerPrefs.SetFloat("MasterVolume", SoundRefs.masterVolume);
        PlayerPrefs.SetFloat("SoundVolume", SoundRefs.soundVolume);
        PlayerPrefs.SetFloat("MusicVolume", SoundRefs.musicVolume);
        PlayerPrefs.SetString("Muted", SoundRefs.muted);
    }
}
