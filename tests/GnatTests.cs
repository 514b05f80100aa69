// The gallery, the gnat trapping home page and its lockable buttons, run by typed commands from the hub;
// then the gnat progress gates of the gallery and of the lockable buttons.
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;
using Progress = PlayerPrefsManager.gnatTrappingProgress;

/// <summary>
/// Opens the gallery and the gnat trapping home with a chosen gnat trapping progress and session.
/// It then checks which gnats, buttons, stars and padlocks open, what is dimmed to half alpha, and
/// how spotting raises the saved progress. Open hands Start the progress and the session as key and
/// value pairs, so each case fixes its state before the hub button is tapped.
/// </summary>
public class GnatTests
{
    // The hub with that gnat trapping progress and session progression, then the hub button's scene.
    static void Open(string button, Progress progress, int session = 1)
    {
        // Session defaults to 1; from session 2 the home page shows its 10-gnat buttons.
        Start("Background", new object[] { PlayerPrefKeys.GNAT_TRAPPING_SAVEKEY, (int)progress, "SESSIONPROGRESSION", session });
        Run("tap " + button + "\nwait 1");
    }

    static float Alpha(string path)
    {
        // Locked labels are expected at alpha 0.5 and open ones at 1.
        return Get(path).GetComponent<tk2dTextMesh>().color.a;
    }

    [Fact]
    public void GalleryOpensAGnatAndSwipesAround()
    {
        Open("Gallery", Progress.SPOT_A_GNAT_COMPLETED_5_GNATS);
        Run("tap Gnat2\ntap Listen");
        AudioSource help = tk2dUIAudioManager.Instance.audio;
        Assert.True(Text("TitleBar") == "Gnat2" && help.isPlaying && help.clip.name == "Gnat2");
        Assert.Contains("Long \"Gnat2 at length\"", Run("show"));
        Run("swipe 1 3\nswipe 1 0");
        Assert.True(Text("TitleBar") == "Gnat1" && !help.isPlaying);
        Run("swipe 1 0");
        // A further swipe of 1 from Gnat1 wraps to Gnat5, the last of the open set.
        Assert.Equal("Gnat5", Text("TitleBar"));
        Run("swipe -1 0");
        // A swipe of -1 from Gnat5 wraps back to Gnat1, and the animation slot holds one child,
        // not one per gnat visited.
        Assert.True(Text("TitleBar") == "Gnat1" && Get("GnatInfo/Animation").transform.childCount == 1);
    }

    [Fact]
    public void SpottingRaisesTheProgressThatTheHomePageFollows()
    {
        Open("GnatTrapping", Progress.NO_PROGRESS);
        Run("tap SpotAGnat\nwait 1");
        Assert.True(Shown("SpotAGnat5/GnatTrappingGnatInfoScreen") && !Shown("GnatTrappingScreen"));
        for (int i = 0; i < 5; i++)
            Run("tap Next\nwait 0.5");
        Assert.Equal(Progress.SPOT_A_GNAT_COMPLETED_5_GNATS, PlayerPrefsManager.GetGnatTrappingCurrentProgress());
        Assert.True(Shown("SpottingDone") && Shown("TrapHelp") && Shown("GnatTrappingScreen/Home") && !Shown("SpotAGnat5"));
        Run("tap TrapHelp\ntap TrapAGnat\nwait 2");
        // At this progress trapping stays locked: its menu does not open and its label stays
        // dimmed.
        Assert.True(!Shown("TrapHelp") && !Shown("TrapMenu") && Alpha("TrapAGnat/Label") == 0.5f);

        // The 5-gnat run done again later only raises the progress, never lowers it.
        Open("GnatTrapping", Progress.TRAP_A_GNAT_COMPLETED_5_GNATS);
        Run("tap SpotAGnat\nwait 1" + string.Concat(Enumerable.Repeat("\ntap Next\nwait 0.5", 5)));
        Assert.True(Shown("SpottingDone") && PlayerPrefsManager.GetGnatTrappingCurrentProgress() == Progress.TRAP_A_GNAT_COMPLETED_5_GNATS);

        Open("GnatTrapping", Progress.TRAP_A_GNAT_COMPLETED_5_GNATS, 2);
        PlayerPrefsManager.CreateSave(PlayerPrefKeys.ACTIVITY_ENUM.TRAP_A_GNAT);
        // The entry is made in order: a save is opened, its JSON written, then it is added to the
        // list of entries.
        PlayerPrefsManager.SaveProgress("{\"Activity\":[{\"Trap\":[{\"Gnat\":\"Gnat3\"}]}]}");
        PlayerPrefsManager.AddNewEntry(PlayerPrefKeys.ACTIVITY_ENUM.TRAP_A_GNAT, true);
        Run("tap PreviousEntries10Gnats");
        Assert.Contains("Text \"Gnat3", Run("show"));
        Run("tap BackButton\ntap SpotAGnat10Gnats\nwait 1");
        Assert.True(Shown("SpotAGnat10/GnatTrappingGnatInfoScreen"));
    }

    [Fact]
    public void LockableButtonsLockClearTheirNewStarAndRenameFromSessionTwo()
    {
        Open("GnatTrapping", Progress.NO_PROGRESS);
        Run("tap PreviousEntries");
        // With no progress Previous Entries is locked, so the tap leaves the home page up.
        Assert.True(Shown("GnatTrappingScreen") && !Shown("EntriesScreen"));

        Open("GnatTrapping", Progress.TRAP_A_GNAT_COMPLETED_5_GNATS);
        Run("tap TrapAGnat");
        Assert.True(Shown("Trap/Star"));
        Run("tap Trap\ntap BackButton\ntap TrapAGnat");
        // Opening Trap once stores its key, and the star is gone on the next visit.
        Assert.True(PlayerPrefs.HasKey("Trap") && Shown("TrapMenu") && !Shown("Trap/Star"));

        Open("GnatTrapping", Progress.SPOT_A_GNAT_COMPLETED_10_GNATS, 2);
        Assert.True(Shown("SpotAGnat10Gnats/Star") && !Shown("SpotAGnat"));
        Run("tap TrapAGnat");
        Assert.True(Shown("Trap10Gnats/Star"));
    }

    [Fact]
    public void GalleryOpensEachSetFromItsSpottingActivity()
    {
        Open("Gallery", Progress.NO_PROGRESS);
        Run("tap Gnat1");
        // Both sets start padlocked, and a locked gnat does not open, its sprite at half alpha.
        Assert.True(Shown("Padlock1") && Shown("Padlock2") && !Shown("GnatInfo"));
        Assert.Equal(0.5f, Get("Gnat1").GetComponent<tk2dSprite>().color.a);

        Open("Gallery", Progress.TRAP_A_GNAT_COMPLETED_5_GNATS);
        Run("tap Gnat6");
        Assert.True(!Shown("Padlock1") && Shown("Padlock2") && !Shown("GnatInfo"));
        Run("tap Gnat5\nswipe -1 0");
        // Only the first set is open, so a swipe of -1 from Gnat5 wraps to Gnat1.
        Assert.Equal("Gnat1", Text("TitleBar"));

        Open("Gallery", Progress.SPOT_A_GNAT_COMPLETED_10_GNATS);
        Run("tap Gnat5\nswipe -1 0");
        // With both sets open the same swipe goes on to Gnat6.
        Assert.True(!Shown("Padlock1") && !Shown("Padlock2") && Text("TitleBar") == "Gnat6");
    }

    [Fact]
    public void LockableButtonsOpenFromTheirMinimumProgress()
    {
        Open("GnatTrapping", Progress.NO_PROGRESS);
        Assert.True(Shown("SpotAGnat/Star") && !Shown("PreviousEntries/Star") && Alpha("PreviousEntries/Label") == 0.5f);
        Run("tap TrapAGnat");
        // Trap is locked at no progress: it has no star and a dimmed label.
        Assert.True(!Shown("Trap/Star") && Alpha("Trap/Label") == 0.5f);

        Open("GnatTrapping", Progress.TRAP_A_GNAT_COMPLETED_5_GNATS, 2);
        Assert.True(Shown("PreviousEntries10Gnats/Star") && Alpha("PreviousEntries10Gnats/Label") == 1f);
        Run("tap TrapAGnat");
        // From session 2 at this progress, the 10-gnat entries and Trap are open with their stars.
        Assert.True(Shown("TrapMenu/Trap/Star") && Alpha("Trap/Label") == 1f);
    }
}
