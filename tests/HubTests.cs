// The hub's main menu, screens and back, settings, sessions and the activities menu, run by typed commands
// from "Background"; then the session-progression gate of the activities menu's lockable buttons.
using System.IO;
using UnityEngine;
using Xunit;
using static Harness;

/// <summary>
/// Drives the hub scene "Background" through Harness: each test starts a fresh engine with
/// SESSIONPROGRESSION saved, sends typed commands through Run, and then checks which objects are
/// active, their text and the saved prefs. Hub is called again partway through a test to reset all
/// state, so each screen can be opened from a clean home. The "wait" steps give the loader and
/// screen transitions time to finish before the next check. The last test traces how the activity
/// buttons' label alpha and star follow the saved session number.
/// </summary>
public class HubTests
{
    /// <summary>
    /// Every call deletes the previous data folder and starts over, so nothing from earlier steps
    /// carries over; the session is saved as the int pref SESSIONPROGRESSION.
    /// </summary>
    static void Hub(int session)
    {
        Start("Background", new object[] { "SESSIONPROGRESSION", session });
    }

    [Fact]
    public void MainMenuLoadsThroughTheLoaderOpensItsScreensAndSoftClosesOnPause()
    {
        Hub(1);
        Run("tap Sessions");
        // Right after the tap, before any wait, the loader overlay is active; the 0.1 s wait on
        // the next line is enough for it to close and the sessions screen to appear.
        Assert.True(Shown("AppManager/Loading"));
        Run("wait 0.1");
        Assert.True(!Shown("AppManager/Loading") && Shown("SessionsScreen") && !Shown("SoftClose"));
        // Pausing in the hub brings up the soft-close PIN prompt under MainMenu, which the
        // previous check showed was absent before the pause.
        Run("pause");
        Assert.True(Shown("MainMenu/SoftClose/Pin"));
        Hub(1);
        Run("tap Settings");
        Assert.True(Shown("MainMenu/SettingsScreen") && Text("TitleBar") == "Settings");
        Hub(1);
        Run("tap About");
        Assert.True(Shown("AboutScreen") && !Shown("SettingsScreen") && Text("TitleBar") == "About");
    }

    [Fact]
    public void BackSavesHidesItselfAtHomeAndShowsTheScreenBelow()
    {
        Hub(1);
        Run("tap Sessions\nwait 0.2\ntap Session1\nwait 0.2");
        Assert.True(!Shown("MainMenu/Home") && Text("TitleBar") == "Session");
        PlayerPrefs.SetInt("unsaved", 7);
        Run("tap BackButton");
        Assert.True(Shown("SessionsScreen") && !Shown("SessionPage") && Text("TitleBar") == "Sessions");
        // After the first back press the sessions screen is showing, so the second press reaches
        // home and the third is pressed at home, where it leaves home in place.
        Run("tap BackButton\ntap BackButton");
        Assert.True(Shown("MainMenu/Home") && !Shown("SessionsScreen") && Text("TitleBar") == "Home");
        // At home the back button object still exists, so Get finds it, but its collider and image
        // renderer are switched off and it can't be tapped or seen.
        var back = Get("BackButton");
        Assert.True(!back.collider.enabled && !Get("BackButton/Image").renderer.enabled);
        // Leaving gnat trapping forgets only its own screen
        Run("tap GnatTrapping\nwait 1\ntap BackButton\ntap Activities\nwait 0.2\ntap BackButton");
        Assert.True(Shown("MainMenu/Home") && !Shown("ActivitiesMenu") && !back.collider.enabled && Text("TitleBar") == "Home");
        // The file is read from disk, so the 7 appears only if the back presses saved the prefs.
        Assert.Contains("\"unsaved\": 7", File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json")));
    }

    [Fact]
    public void SettingsSetTheVolumesClearDataAndUnlockASession()
    {
        Hub(1);
        Run("tap Settings\nscroll FX 0.3\nscroll VoiceOver 0.6");
        // The FX slider's value is checked on AudioManager's source after a sound plays, and the
        // voice-over slider's value is checked on tk2dUIAudioManager's source.
        AudioManager.sharedManager.playFX(Example.Scenes.Hub.FinishSound);
        Assert.Equal(0.3f, AudioManager.sharedManager.GetComponent<AudioSource>().volume);
        Assert.Equal(0.6f, tk2dUIAudioManager.Instance.audio.volume);
        // ClearData removes the SESSIONPROGRESSION that Hub(1) saved, and Unlock3 writes it back
        // as 3.
        Run("tap ClearData");
        Assert.False(PlayerPrefs.HasKey("SESSIONPROGRESSION"));
        Run("tap Unlock3");
        Assert.True(Shown("UnlockFeedback") && PlayerPrefs.GetInt("SESSIONPROGRESSION") == 3);
        Run("tap UnlockFeedback/Close");
        Assert.True(!Shown("UnlockFeedback") && Shown("SettingsScreen"));
    }

    [Fact]
    public void ASessionButtonOpensItsPageAndActivity()
    {
        Hub(1);
        Run("tap Sessions\nwait 0.2\ntap Session1\nwait 0.2");
        Assert.True(Text("Number") == "Session 1" && Text("SessionPage/Title") == "Spotting Gnats" && Text("TitleBar") == "Session");
        Assert.Equal("Find the thoughts that bug you", Text("SessionPage/Description"));
        // Opening the page removes the sessions screen and leaves no SessionSelection in the
        // scene.
        Assert.True(!Shown("SessionsScreen") && Object.FindObjectOfType<SessionSelection>() == null);
        Run("tap Activity\nwait 0.5");
        Assert.True(Shown("GnatTrappingScreen"));
    }

    [Fact]
    public void ActivitiesMenuShowsNewGnatsOnceLocksAndOpensButtons()
    {
        Hub(2);
        Run("tap Activities\nwait 0.2");
        Assert.True(Shown("NewGnats") && PlayerPrefs.HasKey("newGnatsOverlay"));
        // HiveHunt is locked at session 2: tapping it opens the locked prompt, which names the
        // session it opens in, instead of its screen.
        Run("tap NewGnats\ntap HiveHunt");
        Assert.True(!Shown("NewGnats") && Text("LockedPrompt/Text") == "Opens in session 3" && !Shown("HiveHuntScreen"));
        Run("tap LockedPrompt/Close\ntap BackButton\ntap Activities\nwait 0.2");
        Assert.True(!Shown("NewGnats") && !Shown("LockedPrompt") && Shown("GnatTrappingActivityButton10/Star"));
        Run("tap GnatTrappingActivityButton10\nwait 0.5");
        // Opening the button's activity hides its star and saves a pref under the button's own
        // name.
        Assert.True(Shown("GnatTrappingScreen") && !Shown("GnatTrappingActivityButton10/Star") && PlayerPrefs.HasKey("GnatTrappingActivityButton10"));
        // The same key saved with an empty value keeps the star hidden after a fresh start.
        Start("Background", new object[] { "SESSIONPROGRESSION", 2, "GnatTrappingActivityButton10", "" });
        Run("tap Activities\nwait 0.2");
        Assert.True(Shown("GnatTrappingActivityButton10") && !Shown("GnatTrappingActivityButton10/Star"));
    }

    [Fact]
    public void LockableActivityButtonsOpenAtTheirMinimumSession()
    {
        string gnats = "GnatTrappingActivityButton";
        Hub(0);
        Run("tap Activities\nwait 0.2");
        // At session 0 the gnat-trapping label is dimmed to alpha 0.5 with no star or overlay; at
        // session 1 it is at full alpha with a star, while HiveHunt stays dimmed until session 3.
        Assert.True(Get(gnats + "/Label").GetComponent<tk2dTextMesh>().color.a == 0.5f && !Shown(gnats + "/Star") && !Shown("NewGnats"));
        Hub(1);
        Run("tap Activities\nwait 0.2");
        Assert.True(Get(gnats + "/Label").GetComponent<tk2dTextMesh>().color.a == 1f && Shown(gnats + "/Star"));
        Assert.True(Get("HiveHunt/Label").GetComponent<tk2dTextMesh>().color.a == 0.5f && !Shown("HiveHunt/Star"));
        Hub(3);
        Run("tap Activities\nwait 0.2");
        Assert.True(Get("HiveHunt/Label").GetComponent<tk2dTextMesh>().color.a == 1f && Shown("HiveHunt/Star"));
    }
}
