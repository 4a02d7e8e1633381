/*
 * Exercises the menu scene from Host.Start onward: the network and energy checks at launch, moves
 * between panels by click and Escape, the level list, the sound and rating settings, the energy
 * count and the scheduled notifications. Each test feeds commands through Run and reads either the
 * printed "show" dump, where indentation marks nesting, or the values saved in PlayerPrefs and the
 * profile. Most scripts begin with a short wait so that start-up runs before the first click.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene 0 "Menu", through the example's scene and commands.</summary>
public class MenuTests : Play
{
    /// <summary>The panels under the canvas that a show prints.</summary>
    static string[] Panels(string screen)
    {
        // Keeps the lines indented by exactly two spaces, which are the canvas's direct children
        // in a show dump. "  MainPanel" stays, while "    Play" and lines with no indent are
        // dropped, and the kept lines are trimmed.
        return screen.Split('\n').Where(l => l.StartsWith("  ") && !l.StartsWith("   ")).Select(l => l.Trim()).ToArray();
    }

    [Fact]
    public void WithoutNetworkTheStartAsksForItThenOkOpensTheMainMenu()
    {
        Host.Start();
        // The offline command comes before the first wait, so the start-up check already sees no
        // network.
        string screen = Run("offline", "wait 0.1", "show");
        Assert.Equal(new[] { "InitPanel", "EnergyBar" }, Panels(screen));
        Assert.Contains("Notify \"For full functionality need internet connection.\"\n    OK\n", screen);
        Assert.Equal(new[] { "MainPanel", "EnergyBar" }, Panels(Run("click OK", "show")));
    }

    [Fact]
    public void WithoutEnergyTheStartWaits()
    {
        // Zero energy with a last launch of now leaves no time in which to restore any. Start-up
        // therefore stops on the low-energy notice, which has no button under it.
        PlayerPrefs.SetInt("energy", 0);
        PlayerPrefs.SetString("lastTimeLaunch", DateTime.Now.Ticks.ToString());
        Host.Start();
        string screen = Run("wait 0.1", "show");
        Assert.Contains("Notify \"Low energy. Please wait...\"\n  EnergyBar", screen);
    }

    [Fact]
    public void ButtonsAndEscapeFollowTheBackButtonStates()
    {
        Host.Start();
        Assert.Equal(new[] { "SettingsPanel", "EnergyBar" }, Panels(Run("wait 0.1", "click Settings", "show")));
        // Escape on Settings goes back to MainPanel, and Escape on MainPanel opens ExitPanel
        // rather than quitting.
        Assert.Equal(new[] { "MainPanel", "EnergyBar" }, Panels(Run("key Escape", "show")));
        Assert.Equal(new[] { "ExitPanel", "EnergyBar" }, Panels(Run("key Escape", "show")));
        Assert.Equal(new[] { "MainPanel", "EnergyBar" }, Panels(Run("click No", "show")));
        Assert.Equal(new[] { "LevelsPanel", "EnergyBar" }, Panels(Run("click Levels", "show")));
        Assert.Equal(new[] { "MainPanel", "EnergyBar" }, Panels(Run("click Back", "show")));
        // Yes only prints the quit marker, so the test carries on: No then closes the prompt.
        Assert.Contains("[quit]", Run("click Exit", "click Yes"));

        // Play opens the level list and spends one energy, which leaves 29 from empty prefs. With
        // hasLevels off, Play skips the list and loads Level1 with level 1 as the current level.
        Assert.Equal(new[] { "LevelsPanel", "EnergyBar" }, Panels(Run("click No", "click Play", "show")));
        Assert.Equal(29, PlayerPrefs.GetInt("energy"));
        MainMenu.Instance.hasLevels = false;
        Run("click Back", "click Play");
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(1, LevelsInfo.GetCurrentLevel());
    }

    [Fact]
    public void LevelListShowsLocksAndStarsAndLoadsOnlyUnlockedLevels()
    {
        // Level 3 is unlocked by status, and level 1 holds progress 2, shown as two filled stars
        // of three. Level 1 shows as unlocked with no status set, and level 2 stays locked even
        // though a later level is open.
        LevelsInfo.SetStatus(3, true);
        LevelsInfo.SetProgress(1, 2);
        Host.Start();
        string screen = Run("wait 0.1", "click Levels", "show");
        Assert.Contains("level1 [unlock]\n        Label \"1\"\n        Star1 [star_fill]\n        Star2 [star_fill]\n        Star3 [star_empty]\n", screen);
        Assert.Contains("level2 [lock]\n        Label \"2\"\n      level3 [unlock]\n", screen);
        Assert.Contains("level5 [lock]\n        Label \"5\"\n    Back", screen);

        // A locked button loads nothing. An unlocked one loads the Level1 scene and makes its own
        // number the current level.
        Run("click level2", "wait 0.1");
        Assert.Equal("Menu", Application.loadedLevelName);
        Run("click level3", "wait 0.1");
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(3, LevelsInfo.GetCurrentLevel());
    }

    [Fact]
    public void SoundSettingsShowAndSaveTheVolumesThatTheMusicFollows()
    {
        // With sound volume saved as 0 and music volume unset, the settings show music at 1, sound
        // at 0 and the matching icons.
        PlayerPrefs.SetFloat("soundVolume", 0);
        Host.Start();
        string screen = Run("wait 0.1", "click Settings", "show");
        Assert.Contains("[sound] menu 1 loop", screen);
        Assert.Contains("MusicVolume = 1\n    SoundVolume = 0\n    SoundOff [sound_off]\n    MusicOn [music_on]\n", screen);

        // Sliding changes the slider, and the change reaches the music at once and is stored in
        // the profile.
        Assert.Contains("[sound] menu volume 0.4", Run("slide MusicVolume 0.4"));
        Assert.Equal(0.4f, MApplication.instance.profile.musicVolume);
        // SoundOff switches sound back to full: the slider reads 1, the icon flips and
        // MSound.volume is 1.
        Assert.Contains("SoundVolume = 1\n    SoundOn [sound_on]\n", Run("click SoundOff", "show"));
        Assert.Equal(1, MSound.volume);
        // MusicOn mutes the music whatever the slider held, and volume 0 is printed and saved.
        Assert.Contains("[sound] menu volume 0", Run("slide MusicVolume 0.2", "click MusicOn"));
        Assert.Equal(0, MApplication.instance.profile.musicVolume);
    }

    [Fact]
    public void RatingFillsItsStarsAndTheTopOneOpensTheStore()
    {
        Host.Start();
        // Star3 fills stars one to three and stores rating 3. Star5 opens the store address, and
        // the star row still reads filled from Star1.
        string screen = Run("wait 0.1", "click Settings", "click Star3", "show");
        Assert.Contains("Star3 [star_fill]\n      Star4 [star_empty]", screen);
        Assert.Equal(3, MApplication.instance.profile.rating);
        screen = Run("click Star5", "show");
        Assert.Contains("[url] https://store.example/app/hop-road\n", screen);
        Assert.Contains("RateLabel \"Your Rating:\"\n      Star1 [star_fill]", screen);
    }

    [Fact]
    public void FollowUsOpensItsAddress()
    {
        Host.Start();
        Assert.Contains("[url] https://social.example/studio", Run("wait 0.1", "click FollowUs"));
    }

    [Fact]
    public void EnergyRestoresWithTimeAndIsSpentAndSaved()
    {
        PlayerPrefs.SetInt("energy", 5);
        // Five energy and a last launch 65 minutes back give 7 / 30 at start, two units restored.
        PlayerPrefs.SetString("lastTimeLaunch", DateTime.Now.AddMinutes(-65).Ticks.ToString());
        Host.Start();
        Assert.Contains("EnergyLabel \"7 / 30\"", Run("wait 0.1", "show"));
        // Two W keys and one S leave the count one higher. Play then spends one, and entering
        // level 1 saves 7 both in PlayerPrefs and in Energy.Instance. Coming back through the menu
        // and pressing Play again spends another, leaving 6.
        Assert.Contains("EnergyLabel \"8 / 30\"", Run("key W", "key W", "key S", "show"));
        Assert.Contains("EnergyLabel \"7 / 30\"", Run("click Play", "show"));
        Run("click level1", "wait 0.1");
        Assert.Equal(7, PlayerPrefs.GetInt("energy"));
        Assert.Equal(7, Energy.Instance.count);
        Assert.Contains("EnergyLabel \"6 / 30\"", Run("click Pause", "click Menu", "wait 0.1", "click Play", "show"));
    }

    [Fact]
    public void NotificationsHandTheirMessagesToThePluginOnAndroidOnly()
    {
        Host.Start();
        string printed = Run("wait 0.1");
        string[] messages = Resources.Load<TextAsset>("notification").text.Split('\n');
        // Exactly one line of the notification resource must appear, scheduled 43200 s (12 hours)
        // ahead. Single throws if none or several lines match.
        string message = messages.Single(m => printed.Contains("[notification] in 43200 s: " + m + "\n"));

        // Off Android, a new PushNotification prints nothing from its own list and reports getSend
        // true. Its currentMessage returns the message scheduled at start, not its own entry.
        Application.platform = RuntimePlatform.WindowsEditor;
        var elsewhere = new PushNotification(new[] { "elsewhere" }, 5);
        Assert.DoesNotContain("elsewhere", Printed);
        Assert.True(elsewhere.getSend());
        Assert.Equal(message, elsewhere.currentMessage());
    }

    [Fact]
    public void ATestNotificationIsDueInMinutes()
    {
        Host.Start();
        // Set after Host.Start but before the first wait, the test flag is already in place when
        // scheduling runs, and scheduling then uses 180 s.
        GameObject.Find("PushNotifications").GetComponent<PushNotifications>().test = true;
        Assert.Contains("[notification] in 180 s: ", Run("wait 0.1"));
    }
}
