/*
 * Main-menu tests for sound settings, volume levels, the high-score table and the menu buttons,
 * run from Game.Start and the scripted set and send steps. The settings are read back both from
 * PlayerPrefs and from the static SoundRefs values, and the tests check that every AudioSource
 * volume follows them in the menu, in the level and in a newly loaded scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Reads the volume of the AudioSource that Game.Get returns for that name.
    /// </summary>
    static float Volume(string name) => Game.Get<AudioSource>(name).volume;

    [Fact]
    public void Job01_SoundSettings()
    {
        Game.Start("wait 0.02");
        // On first start the defaults are saved: master 0.4, sound 0.25, music 0.15, and muted
        // written as the string "false".
        Assert.Equal(new object[] { 0.4f, 0.25f, 0.15f, "false" }, new object[] { PlayerPrefs.GetFloat("MasterVolume"),
            PlayerPrefs.GetFloat("SoundVolume"), PlayerPrefs.GetFloat("MusicVolume"), PlayerPrefs.GetString("Muted") });
        Assert.Equal(0.4f, Game.Get<Slider>("MasterSlider").value);

        Game.Run("set MusicSlider 0.3", "set MuteToggle on", "wait 0.02");
        Assert.Equal((0.3f, "true"), (SoundRefs.musicVolume, SoundRefs.muted));
        Assert.Equal((0.3f, "true"), (PlayerPrefs.GetFloat("MusicVolume"), PlayerPrefs.GetString("Muted")));

        // Back at the menu later, the saved values are loaded.
        Game.Run("send PlayButton PlayGame", "wait 0.02");
        // The preference is written behind the menu's back while the level is running, so the
        // slider value seen back at the menu can only have come from PlayerPrefs.
        PlayerPrefs.SetFloat("SoundVolume", 0.7f);
        Game.Run("send MainMenuButton MainMenu", "wait 0.2");
        Assert.Equal(0.7f, Game.Get<Slider>("SoundSlider").value);
        Assert.True(Game.Get<Toggle>("MuteToggle").isOn);
    }

    [Fact]
    public void Job02_VolumesFollowTheSettings()
    {
        Game.Start("wait 0.02");
        // Each source's volume is master plus its own level: 0.4 + 0.15 = 0.55 for music and 0.4 +
        // 0.25 = 0.65 for effects. Setting music to 0.3 gives 0.7, and mute drops both to 0.
        Assert.Equal(0.55f, Volume("BackgroundMusic"), 3);
        Assert.Equal(0.65f, Volume("PlayButton"), 3);
        Game.Run("set MusicSlider 0.3", "wait 0.02");
        Assert.Equal(0.7f, Volume("BackgroundMusic"), 3);
        Game.Run("set MuteToggle on", "wait 0.02");
        Assert.Equal((0f, 0f), (Volume("BackgroundMusic"), Volume("PlayButton")));
    }

    static void AssertVolumes(float music, float effects)
    {
        // Where(s => s) relies on Unity's bool conversion to drop objects without an AudioSource.
        // Sources that also carry BackgroundMusic are held to the music level and all others to
        // the effects level.
        foreach (var source in Engine.Objects.Select(o => o.GetComponent<AudioSource>()).Where(s => s))
            Assert.Equal(source.GetComponent<BackgroundMusic>() ? music : effects, source.volume, 3);
    }

    [Fact]
    public void EveryVolumeIsMasterPlusItsOwnLevelAndZeroWhenEitherIs()
    {
        Game.Start("wait 0.02", "set MasterSlider 0.5", "set SoundSlider 0.2", "set MusicSlider 0.1", "wait 0.02");
        // Master 0.5 plus music 0.1 is 0.6, and master 0.5 plus sound 0.2 is 0.7.
        AssertVolumes(0.6f, 0.7f);
        Game.Run("send PlayButton PlayGame", "wait 3.2");
        Game.Touch(Game.Player, Game.Spawn(Game.Pickups.green, 2f, 2f));
        Game.Run("wait 0.02");
        Assert.Single(Game.Named("CollectSound(Clone)"));
        AssertVolumes(0.6f, 0.7f);
        // Changing SoundRefs directly, with no slider involved, must still reach the sources that
        // are already playing, including the collect sound.
        SoundRefs.soundVolume = 0f;
        Game.Run("wait 0.02");
        AssertVolumes(0.6f, 0f);
        SoundRefs.masterVolume = 0f;
        Game.Run("wait 0.02");
        AssertVolumes(0f, 0f);
        SoundRefs.masterVolume = 0.5f;
        SoundRefs.soundVolume = 0.2f;
        // Sources in a freshly loaded scene take their volumes from the current SoundRefs values
        // as well.
        Application.LoadLevel("HighScores");
        Game.Run("wait 0.02");
        AssertVolumes(0.6f, 0.7f);
    }

    [Fact]
    public void Job03_HighScoreTableOnTheMainMenu()
    {
        Game.Start("wait 0.02");
        // The seeded table has ten rows, each written as rank, Name and 0, all joined by colons.
        Assert.Equal(string.Join(":", Enumerable.Range(1, 10).Select(i => i + ":Name:0")), PlayerPrefs.GetString("HighScore"));
        Assert.Equal(("Name", "0"), (Game.Get<Text>("Row1Name").text, Game.Get<Text>("Row10Score").text));

        var menu = Game.Get<Animator>("Menu");
        // Each send toggles its panel, so the first pair opens both panels and the second pair
        // closes them again.
        Game.Run("send Menu SoundOptionsOn", "send Menu HighScoresOn");
        Assert.True(menu.GetBool("Enabled") && menu.GetBool("Score"));
        Game.Run("send Menu SoundOptionsOn", "send Menu HighScoresOn");
        Assert.False(menu.GetBool("Enabled") || menu.GetBool("Score"));
    }

    [Fact]
    public void TheTableShowsTheSavedRowsWhichAreNotSeededAgain()
    {
        Game.Start();
        // Saved rows run from P1 with 100 down to P10 with 10, and loading the menu again must
        // neither reseed nor reorder them.
        var saved = string.Join(":", Enumerable.Range(1, 10).Select(i => i + ":P" + i + ":" + (110 - 10 * i)));
        PlayerPrefs.SetString("HighScore", saved);
        Application.LoadLevel("MainMenu");
        Game.Run("wait 0.02");
        Assert.Equal(saved, PlayerPrefs.GetString("HighScore"));
        Assert.Equal(("P1", "100", "P10", "10"), (Game.Get<Text>("Row1Name").text, Game.Get<Text>("Row1Score").text,
            Game.Get<Text>("Row10Name").text, Game.Get<Text>("Row10Score").text));
    }

    [Fact]
    public void Job04_MainMenuButtonsAndTip()
    {
        Game.Start("wait 0.02");
        // The tip number must be between 1 and 21.
        Assert.Matches(@"^Tip ([1-9]|1\d|2[01]) : ", Game.Get<Text>("TipText").text);
        Game.Run("send QuitButton Quit", "wait 0.02");
        Assert.True(Game.Get<AudioSource>("QuitButton").isPlaying);
        // Quitting first plays the button sound; the application only quits once a longer wait has
        // passed.
        Assert.False(Engine.HasQuit);
        Game.Run("wait 0.1");
        Assert.True(Engine.HasQuit);

        Game.Play();
        Assert.Equal("Level 01", Engine.SceneName);
    }
}
