// "ThinkingStraight", the activities menu's plain activity: its home screen, and above it the activity screen with its
// ActivityManager (two task sets of data), "Start", help overlay and example button; the example's pages
// ("SummaryScreenExample"); and a healthy life planner sub-screen ("HealthyLifePlanner").
using System.Collections.Generic;
using UnityEngine;
using static Example.Kit;

namespace Example.Scenes
{
    public static class Activities
    {
        // The example's pages: saved answers as an activity leaves them.
        public static readonly string[] ExamplePages =
        {
            "{\"Activity\":[{\"Negative\":[{\"PageTitle\":\"Describe The Situation\",\"0\":\"Sam was late for work\"}," +
            "{\"PageTitle\":\"Describe Your Negative Thoughts\",\"0\":\"I am useless\",\"1\":\"Everyone noticed\"}," +
            "{\"PageTitle\":\"How Did You Feel\",\"0\":\"Ashamed\",\"Smiley\":[{\"SpriteId\":\"Sad\",\"SpriteCollectionName\":\"NegativeSmileys\"}]}]}]}",
            "{\"Activity\":[{\"Balanced\":[{\"PageTitle\":\"Your Balanced Thought\",\"0\":\"Being late once does not make me useless\"}]}]}"
        };

        public static void Register()
        {
            Host.RegisterScene("ThinkingStraight", ThinkingStraight);
            Host.RegisterScene("SummaryScreenExample", () => Screens.Summary<SummaryScreen>("SummaryScreenExample", "Example"));
            Host.RegisterScene("HealthyLifePlanner", LifePlanner);
        }

        static void ThinkingStraight()
        {
            // The home: below the activity on the screen stack; shown before the first screen and at the end.
            var home = Go("ThinkingStraight");
            Add<ScreenComponent>(home, "screenTitle", "Thinking Straight");
            Text(home, "Text", "Catch a thought and look at it again");
            var end = Go("End", home, false);
            Add<TFBMonkeyOverlay>(home, "tfbMonkeyOverlay", Sprite(home, "MonkeyOverlay", false).gameObject);
            Text(end, "Text", "Well done! Your answers are saved.");

            // The example pages cover the activity screen, so their manager stays outside it.
            var examples = Go("Examples").AddComponent<ExampleManager>();

            var root = Go("ThinkingStraightActivity");
            Add<ScreenComponent>(root, "screenTitle", "Thinking Straight");
            var manager = root.AddComponent<ActivityManager>();
            var start = Button(root, "Start", manager, "InitializeActivityManager");
            Text(start.gameObject, "Text", "Tap to start");
            Add<OverlayController>(start.gameObject, "overlay", start);
            var pages = new List<TextAsset>();
            foreach (string json in ExamplePages)
            {
                var page = new TextAsset();
                typeof(TextAsset).GetProperty("text").SetValue(page, json);
                pages.Add(page);
            }
            Add<ExampleDefinition>(Button(start.gameObject, "Example", examples, "OnExampleButtonClicked").gameObject, "textAssets", pages.ToArray(),
                "scenesToLoad", new[] { "SummaryScreenExample", "SummaryScreenExample" }, "screenTitles", new[] { "Sam's Answers", "Sam's Balanced Thought" });
            var help = Go("Help", root, false).AddComponent<tk2dUIItem>();
            Text(help.gameObject, "Text", "Write your answers, then tap Next");
            var helpController = Add<OverlayController>(Go("HelpController", root), "overlay", help);

            var pictures = Screens.Collection("Pictures", "Situation", "Feelings");
            var negative = Go("Negative", root);
            Task<TextInputActivityTask>(negative, "Situation", "TextEntryScreenWithImages", "Describe The Situation", ActivityScreenTypes.SITUATION,
                "spriteCollectionData", pictures, "spriteId", "Situation", "spriteScale", new Vector3(2, 2, 1), "spriteOffset", new Vector3(0, 10, 0));
            Task<UserInputActivityTask>(negative, "Thoughts", "TextEntryScreen", "Describe Your Negative Thoughts", ActivityScreenTypes.THOUGHTS);
            Task<TextInputActivityTask>(negative, "Feelings", "TextEntryWithSmileysScreen", "How Did You Feel", ActivityScreenTypes.FEELINGS,
                "spriteCollectionData", pictures, "spriteId", "Feelings", "spriteScale", new Vector3(2, 2, 1), "spriteOffset", new Vector3(0, 10, 0));
            Task<SummaryTask>(negative, "Summary", "SummaryScreenWithJar", "Your Answers", ActivityScreenTypes.NORMAL, "shouldSave", true);
            var balanced = Go("Balanced", root);
            Task<ImageAndTextTask>(balanced, "Advice", "TextWithImageScreen", "Thoughts Are Not Facts", ActivityScreenTypes.BEHAVIOUR,
                "text", "A thought is a guess: look for the evidence", "texture", new Texture2D(4, 4), "voiceOver", Clip("Advice", 3));
            // The project's class Example (named here through its subclass, as this namespace hides the name) pre-fills the screen.
            Set(Task<UserInputActivityTask>(balanced, "Example", "TextEntryScreen", "Sam's Balanced Thought", ActivityScreenTypes.THOUGHTS).gameObject
                .AddComponent(typeof(ExampleWithSmileys).BaseType), "textInTextFields", new[] { "Being late once does not make me useless" });
            Task<UserInputActivityTask>(balanced, "Balanced", "TextEntryScreen", "Your Balanced Thought", ActivityScreenTypes.THOUGHTS);

            Set(manager, "activityTitle", PlayerPrefKeys.ACTIVITY_ENUM.THINKING_STRAIGHT,
                "taskSets", new List<ActivityTaskSet> { TaskSet(negative, false), TaskSet(balanced, true) }, "homeScreen", home, "endScreen", end,
                "screenTransform", root.transform, "overlayControllers", new List<OverlayController> { helpController },
                "achievementCompletionTaskIDs", new[] { TaskID.THINKING_STRAIGHT_COMPLETE });
        }

        // An inactive task object under set, opening scene with title and that background.
        static T Task<T>(GameObject set, string name, string scene, string title, ActivityScreenTypes type, params object[] fields)
            where T : UserInputActivityTask
        {
            return Set(Add<T>(Go(name, set, false), "sceneNameToOpen", scene, "screenTitle", title, "activityScreenType", type), fields);
        }

        // The set named as its object, saving its answers, listing its tasks in order.
        static ActivityTaskSet TaskSet(GameObject set, bool positive)
        {
            return Add<ActivityTaskSet>(set, "taskSetName", set.name, "Tasks", new List<ActivityTask>(set.GetComponentsInChildren<ActivityTask>(true)),
                "shouldSave", true, "isPositive", positive);
        }

        // One sub-screen of the healthy life planner, "Fun": its answer and OK.
        static void LifePlanner()
        {
            var root = Go("Fun");
            Add<ScreenComponent>(root, "shouldDestroy", false, "screenTitle", "Fun");
            var screen = Add<HealthyLifePlannerSubScreen>(root, "textInput", Screens.Field(root, "Answer"), "titleTextMesh", Text(root, "Title", "Fun"),
                "taskId", TaskID.FUN);
            Button(root, "OK", screen, "OkButtonPressed");
        }
    }
}
