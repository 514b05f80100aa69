// The hub's menu scenes: "Sessions" (a button a session), "SessionPage" (the chosen session) and "ActivitiesMenu"
// (activity buttons locked by session progression, the new-gnats overlay); and the hub's settings screen.
using UnityEngine;
using static Example.Kit;

namespace Example.Scenes
{
    /// <summary>
    /// The two tables drive the session buttons, the unlock buttons in settings and the activity
    /// buttons.
    /// </summary>
    public static class Menus
    {
        // Sessions by number (the button "SessionN"): name, description, the scene of its activity.
        public static readonly string[,] Sessions =
        {
            { "Getting Started", "How the app works, and a first chill-out", "ChillOut" },
            { "Spotting Gnats", "Find the thoughts that bug you", "GnatTrapping" },
            { "Swatting Gnats", "Answer back to the thoughts that bug you", "GnatSwatting" },
            { "Planning", "Plan things you enjoy into your week", "ActivityPlanner" }
        };

        // Activities menu buttons: object name (its new-star key), the scene it opens, the session progression it needs.
        public static readonly object[,] Activities =
        {
            { "GnatSwatting", "GnatSwatting", 2 }, { "HiveHunt", "HiveHunt", 3 }, { "SplatAHive", "SplatAHive", 3 },
            { "ActivityPlanner", "ActivityPlanner", 1 }, { "ThinkingStraight", "ThinkingStraight", 3 }
        };

        /// <summary>
        /// SessionPage is the only scene here that needs another scene's object: the hub's
        /// MainMenu.
        /// </summary>
        public static void Register()
        {
            Host.RegisterScene("Sessions", SessionsScene);
            Host.RegisterScene("SessionPage", SessionPageScene);
            Host.RegisterScene("ActivitiesMenu", ActivitiesScene);
        }

        // Fills the hub's settings screen: volume scrollbars, clear data, session unlock buttons and their pop-up.
        public static GameObject SettingsScreen(GameObject screen)
        {
            var settings = screen.AddComponent<Settings>();
            var popUp = Go("UnlockFeedback", screen, false);
            var text = Text(popUp, "Text", "Session unlocked");
            Button(popUp, "Close", settings, "CloseOverlay");
            // n starts at 1 against Sessions' 4 rows, so the buttons are Unlock1 to Unlock3 and no
            // Unlock0 is made. Each button's sessionToUnlock is n.
            for (int n = 1; n < Sessions.GetLength(0); n++)
                Add<Util.SessionsUnlockedButton>(Button(screen, "Unlock" + n, settings, "OnUnlockSessionButtonPressed").gameObject, "sessionToUnlock", n);
            Button(screen, "ClearData", settings, "OnClearDataButtonPressed");
            // Both volume scrollbars start at percent 1, the full end of the bar.
            Set(settings, "voiceOverVolume", Set(Scrollbar(screen, "VoiceOver", settings, "OnVoiceOverScrollbarScrolled"), "percent", 1f),
                "fxVolume", Set(Scrollbar(screen, "FX", settings, "OnFXScrollbarScrolled"), "percent", 1f), "unlockFeedbackPopUp", popUp);
            return screen;
        }

        static void SessionsScene()
        {
            var root = Go("SessionsScreen");
            Add<ScreenComponent>(root, "screenTitle", "Sessions");
            var page = root.AddComponent<SessionsHomePage>();
            // One button and one SessionPageInfo are built per Sessions row, so button i
            // ("Session" + i, from Session0 to Session3) pairs with page info i.
            var buttons = new tk2dUIItem[Sessions.GetLength(0)];
            var pages = new SessionPageInfo[buttons.Length];
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i] = Button(root, "Session" + i, page, "OnSessionButtonSelected");
                Text(buttons[i].gameObject, "Label", Sessions[i, 0]);
                pages[i] = new SessionPageInfo { sessionName = Sessions[i, 0], sessionDescription = Sessions[i, 1], sessionActivitySceneName = Sessions[i, 2] };
            }
            // sessionInfoHolder is an asset made by Host.AsPrefab, not an object in the scene.
            Set(page, "sessionPages", pages, "sessionButtons", buttons,
                "sessionInfoHolder", Host.AsPrefab(new GameObject("SessionSelection")).AddComponent<SessionSelection>());
        }

        // The activity button loads its scene through the hub's main menu.
        static void SessionPageScene()
        {
            var root = Go("SessionPage");
            Add<ScreenComponent>(root, "screenTitle", "Session");
            // FindObjectOfType returns null when no active MainMenu is loaded, so the button
            // reaches the hub's loader only while the hub scene is present.
            var activity = Button(root, "Activity", Object.FindObjectOfType<MainMenu>(), "OnSceneButtonPressedUseLoader");
            // The SceneToLoad is added with no scene. SessionPage receives it as
            // activityButtonSceneToLoad.
            Add<SessionPage>(root, "sessionNumberTitle", Text(root, "Number"), "titleTextMesh", Text(root, "Title"),
                "descriptionTextMesh", Text(root, "Description"), "activityButtonSceneToLoad", activity.gameObject.AddComponent<SceneToLoad>());
        }

        // The locked prompt is the menu's overlay window; the unlock-code input and enter button are reset when an overlay closes.
        static void ActivitiesScene()
        {
            var root = Go("ActivitiesMenu");
            Add<ScreenComponent>(root, "screenTitle", "Activities");
            var menu = root.AddComponent<ActivitiesMenu>();
            // One prompt window and its text mesh are shared by every locked button, and the menu
            // also gets the prompt as its overlayWindow.
            var prompt = Go("LockedPrompt", root, false);
            var promptText = Text(prompt, "Text");
            Button(prompt, "Close", menu, "OnCloseWindow");
            // The casts unbox the table's column types: column 0 and 1 as string and column 2 as
            // int. For example, the row for HiveHunt makes a button that loads "HiveHunt" from
            // session 3.
            for (int i = 0; i < Activities.GetLength(0); i++)
                Lockable<ActivityMenuLockableButton>(root, (string)Activities[i, 0], (string)Activities[i, 1], (int)Activities[i, 2], menu, prompt, promptText);
            // The gnat trapping button is added outside the table. It needs session 1, and its
            // otherSessionToCheck is 2. Set returns the component, and a name changer is then
            // added to its object.
            Set(Lockable<GnatTrappingActivityMenuLockableButton>(root, "GnatTrappingActivityButton", "GnatTrapping", 1, menu, prompt, promptText),
                "otherSessionToCheck", 2).gameObject.AddComponent<GnatTrappingActivityMenuNameChanger>();
            var overlay = Go("NewGnats", root, false);
            Text(overlay, "Text", "New gnats to spot! Look in Gnat Trapping.");
            // The new-gnats overlay starts inactive, and a click on it calls CloseOverlay.
            Click(overlay, menu, "CloseOverlay");
            var enter = Button(root, "Enter", menu, "OnSessionUnlockCodeEntered");
            Set(menu, "newGnatsOverlay", overlay, "unlockText", Text(root, "UnlockText"), "codeTextInput", Input(root, "Code"),
                "buttonText", Text(enter.gameObject, "Label", "Enter"), "enterButton", enter, "overlayWindow", prompt);
        }

        static T Lockable<T>(GameObject root, string name, string scene, int session, ActivitiesMenu menu, GameObject prompt, tk2dTextMesh promptText)
            where T : ActivityMenuLockableButton
        {
            // The button has no click target of its own. Its SceneToLoad names the scene, and the
            // lock component gets the button as its item.
            var button = Button(root, name, null, "");
            Text(button.gameObject, "Label", name);
            Add<SceneToLoad>(button.gameObject, "sceneToLoad", scene);
            // The locked text is built from the session number, so session 3 reads "Opens in
            // session 3".
            return Add<T>(button.gameObject, "item", button, "starUnlock", Sprite(button.gameObject, "Star").gameObject,
                "minimumSessionNumberRequired", session, "lockedButtonText", "Opens in session " + session,
                "lockedButtonPrompt", prompt, "lockedButtonTextMesh", promptText, "activitiesMenu", menu);
        }
    }
}
