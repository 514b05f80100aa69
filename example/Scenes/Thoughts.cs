// The thought activities, loaded from the activities menu: "GnatSwatting" (thoughts, then how much they are
// believed before and after answering back), "HiveHunt" (kept thoughts chosen, a core belief picked from the
// table) and "SplatAHive" (a core belief chosen before, evidence for and against, the hive splatted).
using System.Collections.Generic;
using UnityEngine;
using static Example.Kit;
using Activity = PlayerPrefKeys.ACTIVITY_ENUM;

namespace Example.Scenes
{
    public static class Thoughts
    {
        public static void Register()
        {
            // The sliders' headers come from the thoughts' title (SliderScreen's); the after-slider's task is positive.
            Host.RegisterScene("GnatSwatting", () => ((UserInputActivityTask)Build("GnatSwatting", "Gnat Swatting", Activity.GNAT_SWATTING, TaskID.GNAT_SWATTING_COMPLETE,
                "TextEntryScreen", "Describe Your Negative Thoughts", "SliderScreen", "How Much Do You Believe Them?",
                "TextEntryScreen", "What Would You Tell A Friend?", "SliderScreen", "How Much Do You Believe Them Now?").Tasks[3]).isPositive = true);
            Host.RegisterScene("HiveHunt", () => Build("HiveHunt", "Hive Hunt", Activity.HIVE_HUNT, TaskID.HIVE_HUNT_COMPLETE,
                "ThoughtScrollerScreen", "Choose Your Thoughts", "ThoughtScrollerAndCoreBeliefSelectionScreen", "Find The Core Belief",
                "ThoughtsScrollerAndCoreBeliefPreviousEntryScreen", "Your Core Belief In Your Own Words"));
            Host.RegisterScene("SplatAHive", () =>
            {
                var tasks = Build("SplatAHive", "Splat A Hive", Activity.SPLAT_A_HIVE, TaskID.SPLAT_A_HIVE_COMPLETE,
                    "SplatAHiveChooseACoreBeliefScreen", "Choose A Core Belief", "TextEntryScreen", "Evidence For",
                    "TextEntryScreen", "Evidence Against", "SplatThatHiveEvidenceScreen", "Splat That Hive").Tasks;
                tasks[1].completedId = TaskID.EVIDENCE_FOR;
                tasks[2].completedId = TaskID.EVIDENCE_AGAINST;
                var root = tasks[0].transform.parent.parent.gameObject;
                Add<SplatMonkeyOverlay>(root, "splatMonkeyOverlay", Sprite(root, "MonkeyOverlay", false).gameObject);
            });
        }

        // The activity's screen (above the menu that loaded it) with its manager, a Start button that closes as it
        // starts the activity, and its task set; the end screen is a root of its own.
        static ActivityTaskSet Build(string name, string title, Activity activity, TaskID completed, params string[] steps)
        {
            var root = Go(name + "Activity");
            Add<ScreenComponent>(root, "screenTitle", title);
            var start = Button(root, "Start", root, "InitializeActivityManager");
            Text(start.gameObject, "Text", "Tap to start");
            Add<OverlayController>(start.gameObject, "overlay", start);
            var done = Hub.Screen(null, name + "Done", "Well Done");
            Text(done, "Text", "Well done! You finished " + title + ".");
            var set = TaskSet(root, title, steps);
            Manager<ActivityManager>(root, activity, set, start.gameObject, done, "achievementCompletionTaskIDs", new[] { completed });
            return set;
        }

        // A saved task set under parent with an input task (inactive, named by its title) for each scene and title pair.
        public static ActivityTaskSet TaskSet(GameObject parent, string name, params string[] steps)
        {
            var set = Go(name, parent);
            var tasks = new List<ActivityTask>();
            for (int i = 0; i < steps.Length; i += 2)
                tasks.Add(Add<UserInputActivityTask>(Go(steps[i + 1], set, false), "sceneNameToOpen", steps[i], "screenTitle", steps[i + 1],
                    "activityScreenType", ActivityScreenTypes.THOUGHTS));
            return Add<ActivityTaskSet>(set, "taskSetName", name, "Tasks", tasks, "shouldSave", true);
        }

        // An activity manager on go, running set, its screens placed under go (and more fields).
        public static T Manager<T>(GameObject go, Activity activity, ActivityTaskSet set, GameObject home, GameObject end, params object[] more)
            where T : ActivityManager
        {
            return Set(Add<T>(go, "activityTitle", activity, "taskSets", new List<ActivityTaskSet> { set }, "homeScreen", home, "endScreen", end,
                "screenTransform", go.transform, "overlayControllers", new List<OverlayController>(), "achievementCompletionTaskIDs", new TaskID[0]), more);
        }
    }
}
