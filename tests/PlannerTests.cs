// The activity planner run from the hub (a plan made in a free slot, reviewed a screen an answer, removed);
// then the plan slots in make and review modes.
using UnityEngine;
using Xunit;
using static Harness;

public class PlannerTests
{
    [Fact]
    public void APlanMadeInAFreeSlotIsReviewedAScreenAnAnswerThenRemoved()
    {
        Start("Background");
        // The seed fills slot 1 with a two-page plan and leaves slots 2 and 3 as null, so only
        // Plan2 and Plan3 are free to make a plan in.
        PlayerPrefsManager.SaveKey(PlayerPrefKeys.ACTIVITY_MANAGER_KEY,
            "[{\"Activity\":[{\"Plan\":[{\"PageTitle\":\"What Will You Do?\",\"0\":\"Read a book\"},{\"PageTitle\":\"When Will You Do It?\",\"0\":\"Sunday\"}]}],\"TITLE\":\"Plan 1 01/12/2026\"},null,null]");
        Run("tap Planner\nwait 1\ntap MakeMyPlan");
        Assert.Equal("Select Plan To Edit", Text("SelectPlan/Title"));
        // Each answer is typed into Input1 and confirmed with Next, one page per question, and
        // after the last Next the done screen replaces the make screen.
        Run("tap Plan2\nwait 1\ntype Input1 Walk in the park\ntap Next\nwait 0.5\ntype Input1 Saturday morning\ntap Next\nwait 0.5");
        // The saved title is "Plan " plus the slot number plus today's date as dd/MM/yyyy, so it
        // is built at run time to match what the planner writes.
        string title = "Plan 2 " + System.DateTime.Now.ToString("dd/MM/yyyy");
        Assert.True(Shown("PlanDone") && !Shown("MakePlan"));
        Assert.Contains("\"TITLE\":\"" + title + "\"", PlayerPrefsManager.GetStringDataFromKey(PlayerPrefKeys.ACTIVITY_MANAGER_KEY));
        Run("tap Finish");
        // Finish returns to the planner's outro and plays the hub's finish sound as the current
        // audio clip.
        Assert.True(Shown("ActivityPlanner/Outro") && !Shown("SelectPlan") && AudioManager.sharedManager.audio.clip.name == Example.Scenes.Hub.FinishSound);

        Run("tap ReviewMyPlan");
        // In review mode the slot label shows the full saved title, date included.
        Assert.True(Text("SelectPlan/Title") == "Select Plan To View" && Text("Plan2/Label") == title);
        Run("tap Plan2\nwait 1");
        Assert.Equal("What Will You Do?", Text("TitleBar"));
        Assert.Contains("Box1 \"Walk in the park", Run("show"));
        Run("tap Next\nwait 0.5");
        Assert.Equal("When Will You Do It?", Text("TitleBar"));
        Run("tap Next\nwait 0.5\ntap Finish\ntap ReviewMyPlan");
        // Reviewing to the end removes the plan: the label falls back to the bare slot name and
        // the slot can no longer be tapped.
        Assert.True(Text("Plan2/Label") == "Plan 2" && !Get("Plan2").GetComponent<Collider>().enabled);
        // A second review in the run starts as the first did; the saved data keeps neither plan.
        Run("tap Plan1\nwait 1");
        Assert.True(Text("TitleBar") == "What Will You Do?" && Run("show").Contains("Box1 \"Read a book"));
        Run("tap Next\nwait 0.5");
        Assert.Equal("When Will You Do It?", Text("TitleBar"));
        Run("tap Next\nwait 0.5");
        // Finishing the seeded plan's review goes to the done screen without a summary, and
        // afterwards no slot in the saved data has a title left.
        Assert.True(Shown("PlanDone") && !Shown("SummaryScreen"));
        Assert.DoesNotContain("TITLE", PlayerPrefsManager.GetStringDataFromKey(PlayerPrefKeys.ACTIVITY_MANAGER_KEY));
    }

    [Fact]
    public void PlanSlotsAreFreeOnlyForMakingAndUsedOnlyForReviewing()
    {
        Start("Background");
        // Slot 1 holds a plan, slot 2 never had one, slot 3's plan was reviewed (removed).
        PlayerPrefsManager.SaveKey(PlayerPrefKeys.ACTIVITY_MANAGER_KEY, "[{\"Activity\":[],\"TITLE\":\"Plan 1 01/12/2026\"},null,{}]");
        Run("tap Planner\nwait 1\ntap MakeMyPlan");
        // In make mode a used slot is disabled and its label and image drop to half alpha, while
        // free slots, null or empty, stay tappable at full alpha.
        foreach (var (slot, open) in new[] { ("Plan1", false), ("Plan2", true), ("Plan3", true) })
            Assert.True(Get(slot).GetComponent<Collider>().enabled == open && Get(slot + "/Label").GetComponent<tk2dTextMesh>().color.a == (open ? 1f : 0.5f)
                && Get(slot + "/Image").GetComponent<tk2dSprite>().color.a == (open ? 1f : 0.5f), slot);
        // Tapping the used slot does nothing, so the selection screen stays up.
        Run("tap Plan1\nwait 1");
        Assert.True(Shown("SelectPlan") && !Shown("MakePlan"));

        Run("tap BackButton\ntap ReviewMyPlan");
        // An emptied slot shows only "Plan 3", since it has no saved title to show.
        Assert.True(Text("Plan1/Label") == "Plan 1 01/12/2026" && Text("Plan3/Label") == "Plan 3");
        // Review mode inverts the rule: only the slot with a titled plan is enabled, and
        // never-used or emptied slots are dimmed.
        foreach (var (slot, open) in new[] { ("Plan1", true), ("Plan2", false), ("Plan3", false) })
            Assert.True(Get(slot).GetComponent<Collider>().enabled == open && Get(slot + "/Label").GetComponent<tk2dTextMesh>().color.a == (open ? 1f : 0.5f), slot);
        Run("tap Plan3\nwait 1");
        Assert.True(Shown("SelectPlan") && !Shown("ReviewPlan"));
    }
}
