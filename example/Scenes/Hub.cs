// The hub scene "Background": app manager (title bar, loading screen), background, back button, main menu
// with its screens, and the soft close that a pause shows.
using UnityEngine;
using static Example.Kit;

namespace Example.Scenes
{
    /// <summary>
    /// Besides the hub scene, Hub supplies Screen, which the gnat, planner and task-screen builders
    /// use for their kept screens.
    /// </summary>
    public static class Hub
    {
        // Main menu buttons: object name and the scene it loads.
        public static readonly string[,] SceneButtons =
        {
            { "Sessions", "Sessions" }, { "Activities", "ActivitiesMenu" }, { "ChillOut", "ChillOut" },
            { "Gallery", "Gallery" }, { "GnatTrapping", "GnatTrapping" }, { "Planner", "ActivityPlanner" }
        };

        // The one sound effect, for the scenes' soundToPlayWhenFinished.
        public const string FinishSound = "Finish";

        public static void Register()
        {
            Host.RegisterScene("Background", Build);
        }

        static void Build()
        {
            var app = Go("AppManager");
            // This one title bar text mesh is shared by the AppManager and the BackButton.
            var titleBar = Text(app, "TitleBar");
            Add<AppManager>(app, "titleBar", titleBar, "loadingScreen", Text(app, "Loading", "Loading", false).gameObject);

            // The effects list holds a single 2-second clip named FinishSound, the name the
            // planner passes as its soundToPlayWhenFinished.
            Add<AudioManager>(Go("AudioManager"), "fxClips", new[] { Clip(FinishSound, 2) });

            var background = Go("Background");
            // There are five background sprites, one per ActivityScreenTypes value from 0 to 4,
            // each named by casting its index to the enum. Only the sprite whose index equals
            // ActivityScreenTypes.NORMAL starts active.
            var backgrounds = new GameObject[5];
            for (int i = 0; i < backgrounds.Length; i++)
                backgrounds[i] = Sprite(background, ((ActivityScreenTypes)i).ToString(), i == (int)ActivityScreenTypes.NORMAL).gameObject;
            Add<Background>(background, "backgrounds", backgrounds);

            var back = Go("BackButton");
            // The back object gets a collider for taps, an image sprite and an empty monkeyOverlay
            // list, and its click goes to OnBackPressed.
            back.AddComponent<Collider>();
            var backButton = Add<BackButton>(back, "titleBar", titleBar, "childImage", Sprite(back, "Image"),
                "monkeyOverlay", new System.Collections.Generic.List<GameObject>());
            Click(back, backButton, "OnBackPressed");

            var menuObject = Go("MainMenu");
            var menu = menuObject.AddComponent<MainMenu>();
            var home = Go("Home", menuObject);
            // The home screen is kept (shouldDestroy false), like every Screen made by the helper
            // below.
            Add<ScreenComponent>(home, "shouldDestroy", false, "screenTitle", "Home");
            // GetLength(0) counts the table's 6 rows. Each row makes a button named from column 0
            // that loads the scene in column 1, so "Activities" loads "ActivitiesMenu" and
            // "Planner" loads "ActivityPlanner".
            for (int i = 0; i < SceneButtons.GetLength(0); i++)
                Add<SceneToLoad>(Button(home, SceneButtons[i, 0], menu, "OnSceneButtonPressedUseLoader").gameObject,
                    "sceneToLoad", SceneButtons[i, 1]);
            Button(home, "Settings", menu, "SettingsButtonPressed");
            Button(home, "About", menu, "AboutButtonPressed");

            // SettingsScreen fills the screen it is given and returns that same object.
            var settings = Menus.SettingsScreen(Screen(menuObject, "SettingsScreen", "Settings"));
            var about = Screen(menuObject, "AboutScreen", "About");
            Text(about, "Text", "About this app");

            // The soft close and its failure child are both created inactive. Unlike the login
            // scene's failure screen, this LoginFailedScreen is given no accessScreen.
            var softClose = Go("SoftClose", menuObject, false);
            var soft = softClose.AddComponent<LoginScreenSoftClose>();
            var fail = Go("SoftLoginFail", softClose, false);
            Text(fail, "Message", "Your PIN could not be confirmed; log in again");
            Button(fail, "OK", Add<LoginFailedScreen>(fail), "OnOkPressed");
            Set(soft, "pinTextInput", Input(softClose, "Pin", soft, "OnTextChangePin"), "parentObject", softClose,
                "descriptionText", Text(softClose, "Description", "Enter your PIN to continue").gameObject,
                "enterButton", Button(softClose, "Enter", soft, "OnEnterButton").gameObject,
                "incorrectCodeRetry", Text(softClose, "Retry", "Wrong PIN, please try again", false).gameObject,
                "failedScreenToLoad", fail);

            // The menu gets its screens only after all three are built.
            Set(menu, "settingsScreen", settings, "aboutScreen", about, "loginSoftClose", softClose);
        }

        // An inactive screen kept in the hub (hidden, not destroyed, on back).
        public static GameObject Screen(GameObject parent, string name, string title)
        {
            // Callers pass a null parent for top-level screens or an existing object for nested
            // ones. The screen always starts inactive.
            var screen = Go(name, parent, false);
            Add<ScreenComponent>(screen, "shouldDestroy", false, "screenTitle", title);
            return screen;
        }
    }
}
