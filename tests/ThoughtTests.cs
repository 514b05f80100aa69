// The slider screen (gnat swatting), the thought scroller and the core belief selection (hive hunt) and
// splat a hive, run by typed commands from the hub.
using UnityEngine;
using Xunit;
using static Harness;
using Activity = PlayerPrefKeys.ACTIVITY_ENUM;

public class ThoughtTests
{
    // The hub with these negative thoughts kept, then the activity loaded and started.
    static void Open(string scene, params string[] thoughts)
    {
        Start("Background");
        foreach (string thought in thoughts)
            ThoughtManager.Instance.AddThought(thought);
        Run("load " + scene + "\nwait 1\ntap Start\nwait 1");
    }

    /// <summary>
    /// Reads the stored string under the key of the activity's most recent entry, which is what a
    /// completed run writes to.
    /// </summary>
    static string Saved(Activity activity)
    {
        return PlayerPrefsManager.GetStringDataFromKey(PlayerPrefsManager.GetRecentEntryKey(activity));
    }

    [Fact]
    public void SlidersRateTheThoughtsBeforeAndAfter()
    {
        Open("GnatSwatting");
        // Previous goes back to the input page, and the thought typed into Input3 is added to the
        // one kept from Input1.
        Run("type Input1 I am useless\ntap Next\nwait 0.5\ntap Previous\ntype Input3 Nobody likes me\ntap Next\nwait 0.5");
        // Each typed thought becomes a slider header in order, and with two thoughts no third
        // slider is shown.
        Assert.True(Text("Slider1/Header") == "I am useless" && Text("Slider2/Header") == "Nobody likes me" && !Shown("Slider3"));
        // A scroll position from 0 to 1 is shown as a whole percent, so 0.8 reads "80%" and 0.25
        // reads "25%".
        Run("scroll Slider1 0.8\nscroll Slider2 0.25");
        Assert.True(Text("Slider1/Negative/Percent") == "80%" && Text("Slider2/Negative/Percent") == "25%");
        Run("tap Next\nwait 0.5\ntype Input1 One slip is not a life\ntap Next\nwait 0.5\nscroll Slider1 0.3");
        Assert.Equal("30%", Text("Slider1/Positive/Percent"));
        Run("tap Next\nwait 0.5");
        Assert.True(Shown("GnatSwattingDone"));
        string saved = Saved(Activity.GNAT_SWATTING);
        Assert.Contains("{\"ScrollbarHeader\":\"I am useless\",\"ScrollbarValue\":80}", saved);
        Assert.Contains("\"ScrollbarValue\":25},\"IsBeforeQuestions\":true", saved);
        // The after pass rates the new positive thought at 30, and "Nobody likes me", not moved
        // there, is saved with 0, marked as the after questions.
        Assert.Contains("\"ScrollbarValue\":30},\"1\":{\"ScrollbarHeader\":\"Nobody likes me\",\"ScrollbarValue\":0},\"IsBeforeQuestions\":false", saved);
    }

    [Fact]
    public void KeptThoughtsAreTogglesAndNextWaitsForOne()
    {
        // The empty thought is kept in the manager but gets no toggle, as the check below shows.
        Open("HiveHunt", "I am useless", "", "Nobody likes me");
        string shown = Run("show");
        Assert.True(shown.Contains("Thought(Clone) \"I am useless\"") && shown.Contains("Thought(Clone) \"Nobody likes me\"")
            && !shown.Contains("Thought(Clone) \"\""));
        Assert.False(Shown("ThoughtScrollerScreen/Next"));
        // Next appears only while a thought is toggled on, so toggling the same thought twice
        // hides it again.
        Run("toggle Thought(Clone)");
        Assert.True(Shown("ThoughtScrollerScreen/Next"));
        Run("toggle Thought(Clone)");
        Assert.False(Shown("ThoughtScrollerScreen/Next"));
        Run("toggle Thought(Clone)\ntap Next\nwait 0.5");
        // Only the toggled thought is recorded as chosen in the current data.
        Assert.Contains("\"ThoughtsChosen\":[\"I am useless\"]", PlayerPrefsManager.GetCurrentData());
    }

    [Fact]
    public void ABeliefFromTheTableUnderTheChosenThoughts()
    {
        Open("HiveHunt", "I am useless");
        Run("toggle Thought(Clone)\ntap Next\nwait 0.5");
        Assert.True(Text("ThoughtScrollerAndCoreBeliefSelectionScreen/Content/Thought(Clone)") == "I am useless"
            && !Shown("ThoughtScrollerAndCoreBeliefSelectionScreen/Next"));
        Run("tap ChooseBelief");
        Assert.True(Shown("CoreBeliefTable") && !Shown("HiveHuntActivity"));
        // Picking a belief, reopening the table and picking another must not raise an exception,
        // and the later pick replaces the earlier one.
        Assert.DoesNotContain("Exception", Run("tap Useless\ntap ChooseBelief\ntap Unlovable"));
        Assert.True(!Shown("CoreBeliefTable") && Shown("ThoughtScrollerAndCoreBeliefSelectionScreen/Next"));
        Run("tap Next\nwait 0.5");
        Assert.True(Text("ChosenBelief") == "Unlovable" && Text("ThoughtsScrollerAndCoreBeliefPreviousEntryScreen/Content/Thought(Clone)") == "I am useless");
        // The typed core belief is saved as a second entry after the one holding the table choice,
        // as the two checks below show.
        Run("type CoreBelief Nobody could love me\ntap Next\nwait 0.5");
        Assert.True(Shown("HiveHuntDone") && PlayerPrefs.GetInt("ACHIEVEMENT_HIVE_HUNT_COMPLETE") == 1);
        Assert.Contains("\"CoreBeliefChosenName\":\"Unlovable\"},{", Saved(Activity.HIVE_HUNT));
        Assert.Contains("\"CoreBeliefChosenName\":\"Nobody could love me\"}", Saved(Activity.HIVE_HUNT));
    }

    [Fact]
    public void SplatAHiveWeighsTheEvidenceAndLeavesEarlyForTheTherapist()
    {
        // The hub starts with SESSIONPROGRESSION set to 3, and a Hive Hunt entry is then saved
        // whose core belief Splat A Hive lists.
        Start("Background", new object[] { "SESSIONPROGRESSION", 3 });
        PlayerPrefsManager.CreateSave(Activity.HIVE_HUNT);
        PlayerPrefsManager.SaveProgress("{\"Activity\":[{\"Hive Hunt\":[{\"PageTitle\":\"Find The Core Belief\",\"CoreBeliefChosenName\":\"I am a failure\"}]}]}");
        PlayerPrefsManager.AddNewEntry(Activity.HIVE_HUNT, true);
        Run("tap Activities\nwait 1\ntap SplatAHive\nwait 1\ntap Start\nwait 1");
        Assert.Equal("I am a failure", Text("CoreBelief(Clone)"));
        Run("tap CoreBelief(Clone)\nwait 0.5\ntype Input1 I passed my exams\ntap Next\nwait 0.5\ntype Input1 I failed my test\ntap Next\nwait 0.5");
        string shown = Run("show");
        // The first answer is listed as evidence For and the second as Against.
        Assert.True(shown.Contains(" For \"I passed my exams\"") && shown.Contains(" Against \"I failed my test\""));
        Run("tap StillTrue");
        Assert.True(Shown("StillTrueResponse") && !Shown("Evidence"));
        // OK closes the still-true response and brings back the evidence screen.
        Run("tap StillTrueResponse/OK");
        Assert.True(Shown("Evidence") && !Shown("StillTrueResponse"));
        Run("tap StillTrue\ntap Therapist");
        Assert.True(Shown("TherapistResponse") && !Shown("SplatAHiveActivity"));
        // Leaving for the therapist already stores the belief together with its chosen date in the
        // current data.
        Assert.Contains("\"CoreBeliefChosenName\":\"I am a failure\",\"CoreBeliefChosenDate\":\"", PlayerPrefsManager.GetCurrentData());
        Run("tap BackToActivities\nwait 0.5");
        Assert.True(Shown("ActivitiesMenu") && !Shown("SplatAHiveActivity") && !Shown("SplatAHiveDone") && !Shown("TherapistResponse"));
        // The early exit still grants the evidence-against achievement, but it writes no recent
        // Splat A Hive entry.
        Assert.True(PlayerPrefs.GetInt("ACHIEVEMENT_EVIDENCE_AGAINST") == 1 && !PlayerPrefsManager.HasRecentEntryKey(Activity.SPLAT_A_HIVE));
        // A finished run saves the belief with its chosen date: not listed again as a new choice.
        Run("tap SplatAHive\nwait 1\ntap Start\nwait 1\ntap CoreBelief(Clone)\nwait 0.5\ntype Input1 a\ntap Next\nwait 0.5\ntype Input1 b\ntap Next\nwait 0.5\ntap Splat\nwait 1");
        Run("load SplatAHive\nwait 1\ntap Start\nwait 1");
        // Splitting on the clone name gives 2 pieces when it appears exactly once, so the dated
        // belief is shown once rather than twice.
        Assert.True(PlayerPrefsManager.HasRecentEntryKey(Activity.SPLAT_A_HIVE) && Run("show").Split("CoreBelief(Clone)").Length == 2);
    }
}
