// The activity planner scene "ActivityPlanner": make or review, three plan slots, the making activity (text
// entry screens) and the reviewing one (a summary screen per answer, from the saved plan), the finishing outro.
using UnityEngine;
using static Example.Kit;

namespace Example.Scenes
{
    public static class Planner
    {
        public static void Register()
        {
            Host.RegisterScene("ActivityPlanner", Build);
        }

        static void Build()
        {
            // The root carries the planner manager, whose Start children offer the two choices.
            // selectPlanScreen is set last, after the slot screen exists.
            var root = Go("ActivityPlanner");
            Add<ScreenComponent>(root, "screenTitle", "Activity Planner");
            var manager = root.AddComponent<ActivityPlannerManager>();
            var start = Go("Start", root);
            Button(start, "MakeMyPlan", manager, "OnMakeMyPlanButtonPressed");
            Button(start, "ReviewMyPlan", manager, "OnReviewMyPlanButtonPressed");
            var outro = Go("Outro", root, false);
            Text(outro, "Text", "Well done! Try your plan, then come back to review it.");

            // The shared done screen belongs to both activities. Finish goes back 2 layers, plays
            // FinishSound and uses the inactive Outro object.
            var done = Hub.Screen(null, "PlanDone", "Well Done");
            Text(done, "Text", "Well done!");
            Button(done, "Finish", Add<ActivityScheduleOutro>(done, "outroObject", outro, "soundToPlayWhenFinished", Hub.FinishSound,
                "layersToGoBack", 2), "OnFinishButtonPressed");

            var make = Hub.Screen(null, "MakePlan", "Make My Plan");
            // The making activity has one task set with two TextEntryScreen tasks, "What Will You
            // Do?" then "When Will You Do It?".
            Thoughts.Manager<ActivityPlannerCreationActivityManager>(make, PlayerPrefKeys.ACTIVITY_ENUM.ACTIVITY_PLANNER,
                Thoughts.TaskSet(make, "Plan", "TextEntryScreen", "What Will You Do?", "TextEntryScreen", "When Will You Do It?"), start, done);

            // The reviewing activity's one task, copied for each answer.
            var review = Hub.Screen(null, "ReviewPlan", "Review My Plan");
            // The review set has one SummaryScreen task with an empty title, and shouldSave is
            // turned off for it.
            var set = Thoughts.TaskSet(review, "Plan Review", "SummaryScreen", "");
            set.shouldSave = false;
            // That one task stays in the set and also becomes activityTaskPrefab under the name
            // PrefabTask.
            var prefabTask = set.Tasks[0];
            prefabTask.name = "PrefabTask";
            Thoughts.Manager<ActivityPlannerReviewActivityManager>(review, PlayerPrefKeys.ACTIVITY_ENUM.ACTIVITY_PLANNER, set, start, done,
                "activityTaskPrefab", prefabTask);

            // Kept active (found by SceneSingleton) while the planner's screens come and go.
            Go("PlanData").AddComponent<ActivityPlannerSaveDataManager>();
            var select = Hub.Screen(null, "SelectPlan", "Select Plan");
            var screen = select.AddComponent<SelectPlanScreen>();
            // Three slots, Plan1 to Plan3. Each is a button calling OnPlanClicked, with a
            // collider, a label and an image.
            var slots = new tk2dUIItem[3];
            for (int i = 0; i < slots.Length; i++)
            {
                slots[i] = Button(select, "Plan" + (i + 1), screen, "OnPlanClicked");
                slots[i].gameObject.AddComponent<Collider>();
                Text(slots[i].gameObject, "Label");
                Sprite(slots[i].gameObject, "Image");
            }
            // Each slot index maps to the same make and review screens, so Plan2 opens make or
            // review just as Plan1 does.
            Set(screen, "items", slots, "titleTextMesh", Text(select, "Title"), "createPlanActivities", new[] { make, make, make },
                "reviewPlanActivities", new[] { review, review, review });
            Set(manager, "selectPlanScreen", select);
        }
    }
}
